session j.esf.sina.com.cn/login/index.html
estates key j.esf.sina.com.cn/ajax/nomatch
