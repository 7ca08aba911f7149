<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body><table>{each}
<tr><td><a href="RentView.aspx?rentid={id}">{title}</a></td><td>{time}</td><td><a href="RentHouse.aspx?rentid={id}&amp;act=edit">修改</a></td></tr>{/each}
</table></body></html>
