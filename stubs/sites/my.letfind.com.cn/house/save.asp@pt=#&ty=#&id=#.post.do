session user.letfind.com.cn/login.asp
kind ty 3 sale
kind ty 1 rent
delete id my.letfind.com.cn/house/unknown.html
