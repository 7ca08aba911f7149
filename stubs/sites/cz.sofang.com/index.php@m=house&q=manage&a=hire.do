session www.sofang.com/login.php
list rent
