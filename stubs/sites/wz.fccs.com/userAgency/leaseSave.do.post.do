session wz.fccs.com/userv2/login.jhtml
post rent title wz.fccs.com/userAgency/incomplete.html price
