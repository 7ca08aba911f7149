session j.esf.sina.com.cn/login/index.html
kind tradetype 2 rent
post sale title j.esf.sina.com.cn/housereal/incomplete.html price
