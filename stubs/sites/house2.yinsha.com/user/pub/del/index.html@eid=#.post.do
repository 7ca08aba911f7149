session house2.yinsha.com/login/index.html
delete eid house2.yinsha.com/user/pub/del/unknown.html
