<!-- Stand-in page of beihai365.com (Beihai365Post) -->
<html><head><meta charset="gb2312"><title>南宁365房地产信息网</title></head><body><a href="post1.php?fid=77">发帖</a></body></html>
