<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><h3>经纪人会员中心</h3></body></html>
