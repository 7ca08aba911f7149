session house2.yinsha.com/login/index.html
kind type 2 rent
post sale title house2.yinsha.com/user/housing/incomplete.html price
