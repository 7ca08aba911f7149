session www.guifun.com/user/relogin.html
post sale data[title] www.guifun.com/sechouse/incomplete.html data[price]
