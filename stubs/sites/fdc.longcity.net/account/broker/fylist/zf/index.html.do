session fdc.longcity.net/login
list rent
