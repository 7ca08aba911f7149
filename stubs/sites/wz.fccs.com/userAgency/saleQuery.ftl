<!-- Stand-in page of fccs.com (FccsPost) -->
<html><head><meta charset="gb2312"></head><body>
<form name="houseForm" action="/userAgency/saleSave.do" method="post"><table>
<tr><td>小区名称：</td><td><input name="floor-input"><input type="hidden" name="floorId"><input type="hidden" name="floor"><input type="hidden" name="areaID"><input type="hidden" name="address"><input type="hidden" name="mapX"><input type="hidden" name="mapY"><input type="hidden" name="mapZ"><input type="hidden" name="loopline"><input type="hidden" name="special"></td></tr>
<tr><td>房屋类型：</td><td><input type="radio" name="houseTypeID" value="1">普通住宅<input type="radio" name="houseTypeID" value="2">别墅<input type="radio" name="houseTypeID" value="3">商铺<input type="hidden" name="houseUse"></td></tr>
<tr><td>建筑面积：</td><td><input name="buildArea">平方米</td></tr>
<tr><td>户型结构：</td><td><select name="room"><option>1</option><option>2</option><option>3</option></select>室<select name="hall"><option>1</option><option>2</option></select>厅<select name="toilet"><option>1</option><option>2</option></select>卫</td></tr>
<tr><td>总价：</td><td><input name="totalPrice">万元</td></tr>
<tr><td>楼层：</td><td>第<input name="floorStart">至<input name="floorEnd">层 共<input name="floorAll">层</td></tr>
<tr><td>装修程度：</td><td><input type="radio" name="decoration" value="1" title="毛坯">毛坯<input type="radio" name="decoration" value="2" title="简装">简装<input type="radio" name="decoration" value="3" title="精装">精装<input type="hidden" name="decorationDegree"></td></tr>
<tr><td>建筑年代：</td><td><select name="buildYear"><option>1980</option><option>1981</option><option>1982</option><option>1983</option><option>1984</option><option>1985</option><option>1986</option><option>1987</option><option>1988</option><option>1989</option><option>1990</option><option>1991</option><option>1992</option><option>1993</option><option>1994</option><option>1995</option><option>1996</option><option>1997</option><option>1998</option><option>1999</option><option>2000</option><option>2001</option><option>2002</option><option>2003</option><option>2004</option><option>2005</option><option>2006</option><option>2007</option><option>2008</option><option>2009</option><option>2010</option><option>2011</option><option>2012</option><option>2013</option><option>2014</option><option>2015</option><option>2016</option><option>2017</option><option>2018</option><option>2019</option><option>2020</option><option>2021</option><option>2022</option><option>2023</option><option>2024</option><option>2025</option><option>2026</option></select></td></tr>
<tr><td>朝向：</td><td><input type="radio" name="toward" value="1">东<input type="radio" name="toward" value="2">南<input type="radio" name="toward" value="5">南北</td></tr>
<tr><td>房源标题：</td><td><input name="title"></td></tr>
<tr><td>房源描述：</td><td><textarea name="explain"></textarea><input type="hidden" name="price"></td></tr>
<tr><td colspan="2"><input type="submit" value="下一步，上传图片"></td></tr>
</table></form></body></html>
