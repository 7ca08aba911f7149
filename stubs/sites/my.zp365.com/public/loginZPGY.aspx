<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"><title>会员登录</title></head><body>
<form name="aspnetForm" method="post" action="loginZPGY.aspx" id="aspnetForm">
<input type="hidden" name="__VIEWSTATE" value="/wEPDwUKLTk1MzA">
<ul><li>用户名：<input name="ctl00$ContentPage$txtUserName" type="text"></li>
<li>密　码：<input name="ctl00$ContentPage$txtPassword" type="password"></li>
<li><input type="image" name="ctl00$ContentPage$ImageButtonOwner1" src="/images/login.gif"></li></ul>
</form></body></html>
