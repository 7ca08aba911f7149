session house.nhaidu.com/index.html@action-login
post sale subject house.nhaidu.com/incomplete.html price
