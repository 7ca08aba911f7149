session user.fangtoo.com/index.html
post rent Title user.fangtoo.com/user/incomplete.json Price
