session api.baixing.com.cn/v1/login.json
kind categoryId zhengzu rent
kind categoryId changfang rent
kind categoryId jingyingzhuanrang rent
kind categoryId shangpu rent
post sale title api.baixing.com.cn/v1/incomplete.json sale:价格 rent:租金
