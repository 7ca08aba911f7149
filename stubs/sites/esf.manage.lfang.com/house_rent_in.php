<!-- Stand-in page of esf.manage.lfang.com (LFangPost) -->
<html><body><h3>发布出租房源</h3>
<input type="hidden" id="esfImgUploadKey" value="k0521"><input type="hidden" id="pubtype" value="pubRentImg">
<table>
<tr><td>物业类型：</td><td><select name="esfBuildType"><option value="1">普通住宅</option><option value="2">公寓</option></select></td></tr>
<tr><td>详细地址：</td><td><input name="addr"></td></tr>
<tr><td>装修程度：</td><td><input type="radio" name="esfDecoration" value="1">毛坯<input type="radio" name="esfDecoration" value="2">简装<input type="radio" name="esfDecoration" value="3">精装</td></tr>
<tr><td>朝向：</td><td><select name="esfHouseToward"><option value="1">东</option><option value="2">南</option><option value="3">南北</option></select></td></tr>
<tr><td>看房时间：</td><td><select name="esfVisitTime"><option value="1">随时</option><option value="2">电话预约</option></select></td></tr>
<tr><td>房屋设施：</td><td><input type="checkbox" name="esfHouseFacility[]" value="1">暖气<input type="checkbox" name="esfHouseFacility[]" value="2">宽带</td></tr>
<tr><td>配套设施：</td><td><input type="checkbox" name="esfHouseAncillayFacility[]" value="1">电梯<input type="checkbox" name="esfHouseAncillayFacility[]" value="2">车位</td></tr>
</table></body></html>
