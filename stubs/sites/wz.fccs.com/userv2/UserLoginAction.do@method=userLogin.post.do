login username password wz.fccs.com/userv2/refused
state inactive wz.fccs.com/userv2/inactive.html
cookie fccs_user
