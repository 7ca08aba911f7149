login userName userPass bh.yes515.com/refused.html
state 未激活 bh.yes515.com/inactive.html
cookie yes_auth
