<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><a href="/newesf/HouseManage.aspx">房源信息管理</a> <a href="/public/logout.aspx">退出</a></body></html>
