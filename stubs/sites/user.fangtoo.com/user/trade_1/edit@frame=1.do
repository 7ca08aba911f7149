session user.fangtoo.com/index.html
