session user.letfind.com.cn/login.asp
post rent Title my.letfind.com.cn/house/incomplete.html Price
