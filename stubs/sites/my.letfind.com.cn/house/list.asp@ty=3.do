session user.letfind.com.cn/login.asp
list sale
