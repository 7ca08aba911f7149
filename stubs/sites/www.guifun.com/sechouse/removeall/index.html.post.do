session www.guifun.com/user/relogin.html
delete boxvalue www.guifun.com/sechouse/unknown.html
