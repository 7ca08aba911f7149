session www.guifun.com/user/relogin.html
refresh boxvalue www.guifun.com/sechouse/unknown.html
