<!-- Stand-in page of fz.china-house.com (ChinaHousePost) -->
<html><head><meta charset="gbk"></head><body>论坛首页</body></html>
