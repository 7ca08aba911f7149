session fz.china-house.com/bbs/logging.php@action=login
