session www.beihaidc.com/index.html
post sale info[xqmc] www.beihaidc.com/incomplete.html info[price]
