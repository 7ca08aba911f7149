session www.sofang.com/login.php
post rent info[title] cz.sofang.com/incomplete.html info[price]
