login identity password api.baixing.com.cn/v1/refused.json
