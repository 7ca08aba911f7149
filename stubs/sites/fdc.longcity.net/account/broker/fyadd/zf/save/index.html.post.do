session fdc.longcity.net/login
captcha verify fdc.longcity.net/account/broker/badcode.html
post rent fy_title fdc.longcity.net/account/broker/incomplete.html fy_jg
