<!-- Stand-in page of ffw.com.cn (FuFangWang) -->
<html><head><meta charset="gb2312"></head><body>
<a href="member.php?do=house&amp;job=post&amp;cat=2">发布出售</a> <a href="member.php?do=house&amp;job=post&amp;cat=1">发布出租</a>
</body></html>
