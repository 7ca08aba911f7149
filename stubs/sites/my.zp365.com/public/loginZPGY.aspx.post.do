login ctl00$ContentPage$txtUserName ctl00$ContentPage$txtPassword my.zp365.com/public/refused.html
cookie .ASPXAUTH;domain=.zp365.com
