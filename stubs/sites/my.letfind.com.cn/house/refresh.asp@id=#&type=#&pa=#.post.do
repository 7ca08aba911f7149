session user.letfind.com.cn/login.asp
kind type 3 sale
kind type 1 rent
refresh id my.letfind.com.cn/house/unknown.html
