session house.nhaidu.com/index.html@action-login
post rent subject house.nhaidu.com/incomplete.html price
