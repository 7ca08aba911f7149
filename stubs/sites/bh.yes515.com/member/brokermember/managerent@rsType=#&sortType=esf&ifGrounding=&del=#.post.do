session bh.yes515.com/login.html
delete del bh.yes515.com/member/brokermember/unknown.html
