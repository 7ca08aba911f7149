captcha verify fdc.longcity.net/badcode.html
login username password fdc.longcity.net/refused.html
state 个人 fdc.longcity.net/personal.html
cookie lc_auth
