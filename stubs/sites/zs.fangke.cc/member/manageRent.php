<!-- Stand-in page of fangke.cc (FzFangkePost) -->
<html><head><meta charset="gb2312"></head><body><table><tr><td><a href="/rent/zs-3302.html" title="查看详细信息">银海花园三房</a></td><td><a href="/rent/zs-3302.html">预览</a></td></tr></table></body></html>
