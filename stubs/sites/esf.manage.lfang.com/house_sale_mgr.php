<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body><a href="http://esf.lfang.com/shop/88.html">我的店铺</a>
<table>{each}<tr><td><a href="http://esf.lfang.com/sale/{id}.html">{title}</a></td></tr>{/each}</table></body></html>
