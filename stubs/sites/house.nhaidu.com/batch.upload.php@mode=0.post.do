session house.nhaidu.com/index.html@action-login
