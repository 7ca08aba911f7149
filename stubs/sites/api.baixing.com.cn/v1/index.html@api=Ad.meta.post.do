session api.baixing.com.cn/v1/login.json
