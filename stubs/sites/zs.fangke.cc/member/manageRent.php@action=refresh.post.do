session passport.fangke.cc/login@flag=4
refresh ids[] zs.fangke.cc/member/unknown.html
