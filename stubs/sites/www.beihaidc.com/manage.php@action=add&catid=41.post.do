session www.beihaidc.com/index.html
post rent info[xqmc] www.beihaidc.com/incomplete.html info[zujin]
