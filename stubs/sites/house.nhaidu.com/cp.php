<!-- Stand-in page of house.nhaidu.com (NhaiduPost) -->
<html><head><meta charset="utf-8"></head><body><ul>
<li><a href="cp.php?ac=house&amp;op=add&amp;type=sale">发布出售信息</a></li><li><a href="cp.php?ac=house&amp;op=add&amp;type=rent">发布出租信息</a></li>
<li><a href="cp.php?ac=house&amp;op=list&amp;type=sale">二手房管理</a></li><li><a href="cp.php?ac=house&amp;op=list&amp;type=rent">租房管理</a></li>
</ul></body></html>
