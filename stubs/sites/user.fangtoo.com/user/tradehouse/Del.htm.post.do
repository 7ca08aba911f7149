session user.fangtoo.com/index.html
delete ids user.fangtoo.com/user/unknown.json
