session user.fangtoo.com/index.html
post building BuildingName user.fangtoo.com/user/house/CreateBuilding/incomplete.json
