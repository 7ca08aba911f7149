session esf.wangjing.cn/person/login.html
post rent estate esf.wangjing.cn/person/incomplete.html price
