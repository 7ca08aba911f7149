<!-- Stand-in page of www.tiboo.cn (TibooPost) -->
<html><body><script>var tt = '1369136362';</script>
<object><param name="FlashVars" value="url=http%3A%2F%2Fwww.tiboo.cn%2Ftiboo%2Fuserdo.php%3Ff%3Dswfupload%26uid%3D55"></object></body></html>
