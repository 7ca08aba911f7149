session www.ffw.com.cn/passport/login.php
