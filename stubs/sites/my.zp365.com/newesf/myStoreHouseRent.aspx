<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><table><tr><td><a href="RentView.aspx?rentid=40001">银海花园三房出租</a></td></tr></table></body></html>
