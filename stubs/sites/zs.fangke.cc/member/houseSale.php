<!-- Stand-in page of fangke.cc (FzFangkePost) -->
<html><head><meta charset="gb2312"></head><body>
<form method="post" action="?action=save"><table>
<tr><td>房屋类型：</td><td><input type="radio" name="house_type" value="1">普通住宅<input type="radio" name="house_type" value="2">别墅<input type="radio" name="house_type" value="3">商铺</td></tr>
<tr><td>小区名称：</td><td><input type="hidden" name="borough_id"><input name="borough_name"></td></tr>
<tr><td>小区地址：</td><td><input name="borough_address"></td></tr>
<tr><td>售价：</td><td><input name="house_price">万元</td></tr>
<tr><td>使用面积：</td><td><input name="house_usearea"></td></tr>
<tr><td>建筑面积：</td><td><input name="house_totalarea"></td></tr>
<tr><td>户型：</td><td><select name="house_room"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select>室<select name="house_hall"><option value="1">1</option><option value="2">2</option></select>厅<select name="house_toilet"><option value="1">1</option><option value="2">2</option></select>卫<select name="house_veranda"><option value="0">0</option><option value="1">1</option></select>阳台</td></tr>
<tr><td>楼层：</td><td>第<input name="house_floor">层 共<input name="house_topfloor">层</td></tr>
<tr><td>房龄：</td><td><select name="house_age"><option value="2026">2026年</option><option value="2025">2025年</option><option value="2024">2024年</option><option value="2023">2023年</option><option value="2022">2022年</option><option value="2021">2021年</option><option value="2020">2020年</option><option value="2019">2019年</option><option value="2018">2018年</option><option value="2017">2017年</option><option value="2016">2016年</option><option value="2015">2015年</option><option value="2014">2014年</option><option value="2013">2013年</option><option value="2012">2012年</option><option value="2011">2011年</option><option value="2010">2010年</option><option value="2009">2009年</option><option value="2008">2008年</option><option value="2007">2007年</option><option value="2006">2006年</option><option value="2005">2005年</option><option value="2004">2004年</option><option value="2003">2003年</option><option value="2002">2002年</option><option value="2001">2001年</option><option value="2000">2000年</option><option value="1999">1999年</option><option value="1998">1998年</option><option value="1997">1997年</option><option value="1996">1996年</option><option value="1995">1995年</option><option value="1994">1994年</option><option value="1993">1993年</option><option value="1992">1992年</option><option value="1991">1991年</option><option value="1990">1990年</option></select></td></tr>
<tr><td>朝向：</td><td><input type="radio" name="house_toward" value="1">东<input type="radio" name="house_toward" value="2">南<input type="radio" name="house_toward" value="3">南北</td></tr>
<tr><td>房源配套：</td><td><input type="checkbox" name="house_installation[]" value="1">车库<input type="checkbox" name="house_installation[]" value="2">电梯<input type="checkbox" name="house_installation[]" value="3">宽带</td></tr>
<tr><td>装修情况：</td><td><input type="radio" name="house_fitment" value="1">毛坯<input type="radio" name="house_fitment" value="2">简装<input type="radio" name="house_fitment" value="3">精装</td></tr>
<tr><td>房源特色：</td><td><input type="checkbox" name="house_feature[]" value="1">交通便利<input type="checkbox" name="house_feature[]" value="2">高尚社区<input type="checkbox" name="house_feature[]" value="3">繁华商圈<input type="checkbox" name="house_feature[]" value="4">学区房</td></tr>
<tr><td>房源标题：</td><td><input name="house_title"></td></tr>
<tr><td>房源描述：</td><td><textarea name="house_desc"></textarea></td></tr>
</table><input type="submit" value="发布"></form></body></html>
