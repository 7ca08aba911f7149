session passport.fangke.cc/login@flag=4
