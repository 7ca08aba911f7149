<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><table>{each}
<tr><td><a href="SaleView.aspx?saleid={id}">{title}</a></td><td>{time}</td><td><a href="SellHouse.aspx?saleid={id}&amp;act=edit">修改</a></td></tr>{/each}
</table></body></html>
