login data[user][username] data[user][password] www.guifun.com/user/refused.json
cookie gf_auth
