session www.ffw.com.cn/passport/login.php
estates f10 2s.ffw.com.cn/none.json
