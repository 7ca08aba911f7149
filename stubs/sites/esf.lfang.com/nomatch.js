jsonp1369136362506({"ctBusData":[],"ctData":[]})
