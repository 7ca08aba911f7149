session www.ffw.com.cn/passport/login.php
post rent f1 2s.ffw.com.cn/incomplete.html f27
