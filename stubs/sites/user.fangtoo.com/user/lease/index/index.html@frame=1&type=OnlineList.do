session user.fangtoo.com/index.html
list rent
