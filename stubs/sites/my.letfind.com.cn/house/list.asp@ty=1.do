session user.letfind.com.cn/login.asp
list rent
