session fz.china-house.com/bbs/logging.php@action=login
post rent estate fz.china-house.com/command/incomplete.html price
