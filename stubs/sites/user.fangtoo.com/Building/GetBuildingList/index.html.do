session user.fangtoo.com/index.html
estates query user.fangtoo.com/Building/GetBuildingList/nomatch.json
