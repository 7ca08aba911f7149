session bh.yes515.com/login.html
list rent
