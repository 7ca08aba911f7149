<!-- Stand-in page of 0916fc.com (Fc0916Post) -->
<html><body><form action="login.aspx" method="post"><input type="hidden" name="__VIEWSTATE" value="x1">
<input name="TextBox1"><input type="password" name="TextBox2"><input name="TextBox3"><img src="../zujian/code.aspx"></form></body></html>