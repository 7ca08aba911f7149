session wz.fccs.com/userv2/login.jhtml
estates floor wz.fccs.com/newhouse/noFloor.json
