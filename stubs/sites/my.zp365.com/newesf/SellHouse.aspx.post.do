session my.zp365.com/public/loginZPGY.aspx
when __EVENTTARGET ctl00$ContentPage$HouseType my.zp365.com/newesf/SellHouse.aspx
post sale ctl00$ContentPage$Title my.zp365.com/newesf/incomplete.html ctl00$ContentPage$Price
