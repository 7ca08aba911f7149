session my.zp365.com/public/loginZPGY.aspx
