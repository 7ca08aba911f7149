login username password bbs.wangjing.cn/refused.xml
cookie wj_auth
