session passport.fangke.cc/login@flag=4
post rent house_title zs.fangke.cc/member/incomplete.html house_price
