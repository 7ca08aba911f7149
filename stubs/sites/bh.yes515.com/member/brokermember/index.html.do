session bh.yes515.com/login.html
