<html><head><meta charset="utf-8"><title>会员登录</title></head><body>
<form name="search" action="search.php"><input name="keyword"></form>
<form name="login" action="login.php?action=login" method="post">
<input type="hidden" name="forward" value="">
用户名：<input name="pwuser"> 密码：<input type="password" name="pwpwd">
<input type="submit" value="登录">
</form>
</body></html>
