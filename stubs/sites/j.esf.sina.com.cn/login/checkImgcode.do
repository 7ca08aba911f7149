captcha code j.esf.sina.com.cn/login/wrongcode
