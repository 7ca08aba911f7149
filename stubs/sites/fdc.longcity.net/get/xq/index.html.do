estates text fdc.longcity.net/get/xq/none.html
