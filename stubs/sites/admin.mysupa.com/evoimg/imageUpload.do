<html><head><meta charset="utf-8"></head><body><h3>上传房源图片</h3>
<form id="form1" name="form1" method="post" action="saveImageUpload.do">
<input type="hidden" id="coverImage" name="coverImage" value="">
<input type="hidden" id="photoId" name="photoId" value="">
<input type="hidden" id="textValue" name="textValue" value="">
</form>
</body></html>
