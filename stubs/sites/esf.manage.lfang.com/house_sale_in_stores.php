<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body><script>alert('您的账号没有发布商铺的权限');history.back();</script></body></html>
