login pwuser pwpwd www.tiboo.cn/refused.xml
cookie tb_auth
