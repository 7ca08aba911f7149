<!-- Stand-in page of zp365.com (ZupengPost) -->
<html><head><meta charset="utf-8"></head><body>
<form name="aspnetForm" method="post" action="RentHouse.aspx" id="aspnetForm" enctype="multipart/form-data">
<input type="hidden" name="__VIEWSTATE" value="/wEPDwUKMTI3"><input type="hidden" name="__EVENTTARGET" value="">
<input type="hidden" name="ctl00$ContentPage$Hidden_ImgUrl" id="ctl00_ContentPage_Hidden_ImgUrl" value="">
<table>
<tr><td>房源类型：</td><td><select name="ctl00$ContentPage$HouseType"><option value="1">普通住宅</option><option value="2">别墅</option><option value="3">商铺</option><option value="4">写字楼</option></select></td></tr>
<tr><td>小区名称：</td><td><input name="ctl00$ContentPage$CommName"></td></tr>
<tr><td>区域：</td><td><select id="sel_area"></select><select id="sel_xq"></select><input type="hidden" name="ctl00$ContentPage$HidArea"></td></tr>
<tr><td>地址：</td><td><input name="ctl00$ContentPage$Address"></td></tr>
<tr><td>户型：</td><td><input name="ctl00$ContentPage$Room">室<input name="ctl00$ContentPage$Parlor">厅<input name="ctl00$ContentPage$Toilet">卫<input name="ctl00$ContentPage$Kitchen">厨<input name="ctl00$ContentPage$Balcony">阳台</td></tr>
<tr><td>建筑面积：</td><td><input name="ctl00$ContentPage$BuildArea">平方米</td></tr>
<tr><td>租金：</td><td><input name="ctl00$ContentPage$Rent">元/月 <input type="checkbox" name="ctl00$ContentPage$Negotiable" checked>面议 <select name="ctl00$ContentPage$PayType"><option>面议</option><option>付1押0</option><option>付1押1</option><option>付1押2</option><option>付1押3</option><option>付2押0</option><option>付2押1</option><option>付2押2</option><option>付2押3</option><option>付3押0</option><option>付3押1</option><option>付3押2</option><option>付3押3</option><option>付6押0</option><option>付6押1</option><option>付6押2</option><option>付6押3</option><option>付12押0</option><option>付12押1</option><option>付12押2</option><option>付12押3</option></select></td></tr>
<tr><td>楼层：</td><td>第<input name="ctl00$ContentPage$Floor">层 共<input name="ctl00$ContentPage$TotalFloor">层</td></tr>
<tr><td>房屋情况：</td><td><select name="ctl00$ContentPage$Toward"><option>东</option><option>南</option><option>南北</option></select><select name="ctl00$ContentPage$Fitment"><option>毛坯</option><option>简装</option><option>精装</option></select><select name="ctl00$ContentPage$Property"><option>商品房</option><option>房改房</option></select><select name="ctl00$ContentPage$TaxType"><option>收前</option><option>收后</option></select></td></tr>
<tr><td>建筑年代：</td><td><input name="ctl00$ContentPage$BuildYear"></td></tr>
<tr><td>房源标题：</td><td><input name="ctl00$ContentPage$Title"></td></tr>
<tr><td>房源描述：</td><td><textarea name="ctl00$ContentPage$Description"></textarea></td></tr>
<tr><td colspan="2"><input type="checkbox" name="protocol" value="1">我已阅读并同意发布协议 <input type="image" name="ctl00$ContentPage$bt_issue" src="/images/issue.gif"></td></tr>
</table></form>
<script type="text/javascript">document.getElementById("ctl00_ContentPage_Title").maxLength = 20;</script>
<script type="text/javascript">var upcfg = { "WebsiteID": '1', "SaleID": '-1', "fileKey": 'Filedata', "DataTable": '1', "UID": '5566', "ToTable": '0' };</script>
</body></html>
