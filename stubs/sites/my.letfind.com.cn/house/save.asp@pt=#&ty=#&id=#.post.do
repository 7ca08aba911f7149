session user.letfind.com.cn/login.asp
delete id my.letfind.com.cn/house/unknown.html
