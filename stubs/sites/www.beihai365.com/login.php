<!-- Stand-in page of beihai365.com (Beihai365Post) -->
<html><head><meta charset="gb2312"><title>登录</title></head><body>
<form action="search.php"><input name="keyword"></form>
<form action="login.php" method="post"><input type="hidden" name="forward" value=""><input type="hidden" name="step" value="2">
用户名：<input name="pwuser"> 密码：<input type="password" name="pwpwd"> <input type="submit" value="登录"></form>
</body></html>
