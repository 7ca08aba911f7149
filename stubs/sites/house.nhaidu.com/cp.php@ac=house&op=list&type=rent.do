session house.nhaidu.com/index.html@action-login
list rent
