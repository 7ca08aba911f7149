session my.zp365.com/public/loginZPGY.aspx
when __EVENTTARGET ctl00$ContentPage$HouseType my.zp365.com/newesf/RentHouse.aspx
post rent ctl00$ContentPage$Title my.zp365.com/newesf/incomplete.html ctl00$ContentPage$Rent
