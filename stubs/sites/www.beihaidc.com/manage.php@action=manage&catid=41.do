session www.beihaidc.com/index.html
list rent
