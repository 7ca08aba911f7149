session bh.yes515.com/login.html
refresh pt bh.yes515.com/member/brokermember/unknown.html
