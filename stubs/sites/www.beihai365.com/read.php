<!-- Stand-in page of beihai365.com (Beihai365Post) -->
<html><head><meta charset="gb2312"></head><body><h1>帖子</h1></body></html>
