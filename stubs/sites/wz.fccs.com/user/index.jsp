<!-- Stand-in page of fccs.com (FccsPost) -->
<html><head><meta charset="gb2312"><title>经纪人管理中心</title></head><body><h2>经纪人管理中心</h2><a href="/userAgency/saleQuery.ftl">发布出售</a> <a href="/userAgency/leaseQuery.ftl">发布出租</a></body></html>
