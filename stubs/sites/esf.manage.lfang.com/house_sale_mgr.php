<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body><a href="http://esf.lfang.com/shop/88.html">我的店铺</a>
<table><tr><td><a href="http://esf.lfang.com/sale/30001.html">银海花园三房出售</a></td></tr></table></body></html>
