session www.beihaidc.com/index.html
