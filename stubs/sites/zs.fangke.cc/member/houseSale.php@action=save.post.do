session passport.fangke.cc/login@flag=4
post sale house_title zs.fangke.cc/member/incomplete.html house_price
