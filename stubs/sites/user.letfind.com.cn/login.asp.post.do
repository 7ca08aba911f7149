captcha CheckCode user.letfind.com.cn/badcode.html
login Account Password user.letfind.com.cn/refused.html
