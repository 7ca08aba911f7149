<!-- Stand-in page of letfind.com.cn (LetFindPost) -->
<html><head><meta charset="gb2312"></head><body>
<form method="post" action="login.asp"><input type="hidden" name="Action" value="Login">
账号：<input name="Account"> 密码：<input type="password" name="Password">
验证码：<input name="CheckCode"><img src="/extend/checkcode.asp"><input type="submit" value="登录"></form>
</body></html>
