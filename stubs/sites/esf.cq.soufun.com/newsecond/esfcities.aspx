<html><head><meta http-equiv="Content-Type" content="text/html; charset=gb2312"><title></title></head><body>
<a href="http://esf.cz.soufun.com/">常州</a>
</body></html>
