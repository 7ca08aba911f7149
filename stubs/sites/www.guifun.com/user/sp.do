session www.guifun.com/user/relogin.html
