login name passwd house2.yinsha.com/login/refused.html
cookie ys_auth
