session www.sofang.com/login.php
