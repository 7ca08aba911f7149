{"ac":"ok","imgId":"7001","msg":"/upimg/2013/7001.jpg"}
