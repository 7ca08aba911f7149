captcha authcode j.esf.sina.com.cn/login/badcode.html
login username password j.esf.sina.com.cn/login/refused.html
cookie esf_auth
