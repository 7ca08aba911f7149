session fdc.longcity.net/login
