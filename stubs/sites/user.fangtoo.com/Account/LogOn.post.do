captcha ValidateCode user.fangtoo.com/Account/captcha.json
login UserName Password user.fangtoo.com/Account/refused.json
cookie .ASPXAUTH
