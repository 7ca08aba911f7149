session user.fangtoo.com/index.html
post sale Title user.fangtoo.com/user/incomplete.json Price
