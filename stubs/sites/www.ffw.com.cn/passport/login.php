<!-- Stand-in page of ffw.com.cn (FuFangWang) -->
<html><head><meta charset="gb2312"></head><body>
<form method="post" action="login.php"><input type="hidden" name="forward" value="/home/">
账号：<input name="account"> 密码：<input type="password" name="pwd"><input type="submit" value="登录"></form>
</body></html>
