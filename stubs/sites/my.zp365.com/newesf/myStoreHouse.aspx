<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><table><tr><td><a href="SaleView.aspx?saleid=30001">银海花园三房出售</a></td><td><a href="SellHouse.aspx?saleid=30001&amp;act=edit">修改</a></td></tr></table></body></html>
