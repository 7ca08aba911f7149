session wz.fccs.com/userv2/login.jhtml
# the photo step ends the listing that the first step issued
refresh saleID wz.fccs.com/userAgency/unknown.html
