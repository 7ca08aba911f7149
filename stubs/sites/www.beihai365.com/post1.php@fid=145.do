session www.beihai365.com/login.php
