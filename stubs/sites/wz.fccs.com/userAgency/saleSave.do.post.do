session wz.fccs.com/userv2/login.jhtml
post sale title wz.fccs.com/userAgency/incomplete.html price
