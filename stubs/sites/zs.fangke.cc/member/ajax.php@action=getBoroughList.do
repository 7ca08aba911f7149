session passport.fangke.cc/login@flag=4
estates q zs.fangke.cc/member/none.txt
