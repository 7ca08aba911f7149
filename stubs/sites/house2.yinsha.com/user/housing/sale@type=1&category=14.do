session house2.yinsha.com/login/index.html
