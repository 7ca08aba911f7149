login userName passWord esf.manage.lfang.com/refused.html
cookie lfsid
