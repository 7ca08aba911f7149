<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body><form action="login.php" method="post"><input name="userName"><input type="password" name="passWord"><input type="hidden" name="ac" value="login"></form></body></html>
