captcha seccode house.nhaidu.com/refused.html
login username password house.nhaidu.com/refused.html
cookie supe_auth
