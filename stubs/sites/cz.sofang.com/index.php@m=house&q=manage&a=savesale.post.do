session www.sofang.com/login.php
post sale info[title] cz.sofang.com/incomplete.html info[price]
