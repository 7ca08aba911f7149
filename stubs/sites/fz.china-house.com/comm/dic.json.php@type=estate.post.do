session fz.china-house.com/bbs/logging.php@action=login
estates kw fz.china-house.com/comm/none.json
