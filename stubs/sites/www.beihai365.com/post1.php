<!-- Stand-in page of beihai365.com (Beihai365Post): the post form of a house board -->
<html><head><meta charset="gb2312"><title>发表帖子</title></head><body>
<form action="search.php"><input name="keyword"></form><form action="login.php"><input name="pwuser"></form>
<form name="FORM" action="post.php" method="post" enctype="multipart/form-data">
<input type="hidden" name="action" value="new"><input type="hidden" name="_hexie" value=""><input type="hidden" name="p_type" value="0"><input type="hidden" name="p_sub_type" value="0">
标题：<input name="atc_title"> 内容：<textarea name="atc_content"></textarea> <input type="submit" value="发表帖子"></form>
<script>document.FORM._hexie.value='hx7731';</script>
</body></html>
