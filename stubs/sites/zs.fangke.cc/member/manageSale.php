<!-- Stand-in page of fangke.cc (FzFangkePost) -->
<html><head><meta charset="gb2312"></head><body><table>{each}<tr><td><a href="/sale/zs-{id}.html" title="查看详细信息">{title}</a></td><td><a href="/sale/zs-{id}.html">预览</a></td></tr>{/each}</table></body></html>
