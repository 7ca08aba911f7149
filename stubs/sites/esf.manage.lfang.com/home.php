<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body>经纪人管理中心 <a href="house_sale_in.php">发布出售</a></body></html>
