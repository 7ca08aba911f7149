captcha captcha www.19lou.com/wrongcode.html
login userName userPass www.19lou.com/refused.html
cookie lou_auth;domain=.19lou.com
