session esf.wangjing.cn/person/login.html
list rent
