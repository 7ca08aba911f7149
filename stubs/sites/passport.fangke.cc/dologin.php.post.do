login username passwd passport.fangke.cc/refused.html
cookie fk_user
