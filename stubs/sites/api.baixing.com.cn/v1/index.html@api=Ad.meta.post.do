session api.baixing.com.cn/v1/login.json
when categoryId zhengzu api.baixing.com.cn/v1/rent-meta.json
when categoryId changfang api.baixing.com.cn/v1/rent-meta.json
when categoryId jingyingzhuanrang api.baixing.com.cn/v1/rent-meta.json
when categoryId shangpu api.baixing.com.cn/v1/rent-meta.json
