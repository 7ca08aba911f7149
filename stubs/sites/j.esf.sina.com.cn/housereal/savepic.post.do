session j.esf.sina.com.cn/login/index.html
refresh houseid j.esf.sina.com.cn/housereal/unknown.html
