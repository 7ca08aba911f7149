<!-- Stand-in page of www.tiboo.cn (TibooPost) -->
<html><body><form action="login.php" method="post"><input type="hidden" name="step" value="2"><input type="hidden" name="forward" value=""><input name="pwuser"><input type="password" name="pwpwd"></form></body></html>
