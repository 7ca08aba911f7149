<!-- Stand-in page of beihaidc.com (BeihaiDcPost) -->
<html><head><meta charset="gb2312"></head><body>
<a href="manage.php?action=add&catid=38">发布出售信息</a> <a href="manage.php?action=add&catid=41">发布出租信息</a>
</body></html>