<html><head><meta charset="utf-8"><title>会员登录</title></head><body>
<form id="loginForm" action="/loginOrOut" method="post">
<ul>
<li>用户名：<input name="userName"></li>
<li>密　码：<input type="password" name="passWord"></li>
</ul>
</form>
</body></html>
