session passport.fangke.cc/login@flag=4
delete ids[] zs.fangke.cc/member/unknown.html
