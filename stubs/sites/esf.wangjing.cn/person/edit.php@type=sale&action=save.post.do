session esf.wangjing.cn/person/login.html
post sale estate esf.wangjing.cn/person/incomplete.html price
