session user.letfind.com.cn/login.asp
post sale Title my.letfind.com.cn/house/incomplete.html Price
