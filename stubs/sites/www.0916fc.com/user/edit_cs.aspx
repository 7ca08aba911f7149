<!-- Stand-in page of 0916fc.com (Fc0916Post) -->
<html><body><form><table><tr><td>标题：</td><td><input name="title"></td></tr></table></form></body></html>