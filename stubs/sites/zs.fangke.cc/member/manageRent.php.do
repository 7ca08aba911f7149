session passport.fangke.cc/login@flag=4
list rent
