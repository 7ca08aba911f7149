session www.guifun.com/user/relogin.html
post rent data[title] www.guifun.com/sechouse/incomplete.html data[price]
