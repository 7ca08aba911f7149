session www.19lou.com/login
kind fid 1637 rent
post sale subject www.19lou.com/thread/category/structure/incomplete.json price
