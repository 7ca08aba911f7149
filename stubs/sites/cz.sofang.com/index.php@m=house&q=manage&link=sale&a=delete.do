session www.sofang.com/login.php
delete houses cz.sofang.com/unknown.html
