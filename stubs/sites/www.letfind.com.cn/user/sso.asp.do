session user.letfind.com.cn/login.asp
cookie LF_User
