session user.letfind.com.cn/login.asp
estates b my.letfind.com.cn/house/none.xml
