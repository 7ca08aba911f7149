session wz.fccs.com/userv2/login.jhtml
