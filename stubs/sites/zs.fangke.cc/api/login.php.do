session passport.fangke.cc/login@flag=4
cookie fk_auth;domain=.fangke.cc
