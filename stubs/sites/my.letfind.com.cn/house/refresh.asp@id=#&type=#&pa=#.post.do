session user.letfind.com.cn/login.asp
refresh id my.letfind.com.cn/house/unknown.html
