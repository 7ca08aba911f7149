session house2.yinsha.com/login/index.html
refresh eid house2.yinsha.com/user/ajax/free/reflesh/unknown.html
