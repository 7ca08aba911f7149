session bh.yes515.com/login.html
post sale esf.title bh.yes515.com/member/brokermember/refused.html esf.price
