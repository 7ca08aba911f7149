session j.esf.sina.com.cn/login/index.html
