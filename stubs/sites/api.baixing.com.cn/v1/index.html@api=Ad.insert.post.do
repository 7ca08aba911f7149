session api.baixing.com.cn/v1/login.json
kind categoryId zhengzu rent
kind categoryId changfang rent
post sale title api.baixing.com.cn/v1/incomplete.json 价格
