session fdc.longcity.net/login
list sale
