session fz.china-house.com/bbs/logging.php@action=login
post sale estate fz.china-house.com/command/incomplete.html price
