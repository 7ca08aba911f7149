session bh.yes515.com/login.html
post rent zf.title bh.yes515.com/member/brokermember/refused.html zf.price
