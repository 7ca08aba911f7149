login account pwd www.ffw.com.cn/passport/refused.json
cookie ffw_auth;domain=.ffw.com.cn
