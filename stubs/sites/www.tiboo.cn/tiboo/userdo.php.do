session www.tiboo.cn/login.php
