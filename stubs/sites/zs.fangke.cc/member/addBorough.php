<!-- Stand-in page of fangke.cc (FzFangkePost) -->
<html><head><meta charset="gb2312"></head><body><form>
小区名称：<input name="borough_name"> 区域：<select name="addBoroughCityarea"><option>请选择</option><option value="12">海城区</option><option value="13">银海区</option></select>
类型：<select name="addBoroughType"><option value="1">普通住宅</option><option value="2">别墅</option></select>
<input type="hidden" name="cityarea_id"><input type="hidden" name="borough_address"><input type="hidden" name="borough_type">
</form></body></html>
