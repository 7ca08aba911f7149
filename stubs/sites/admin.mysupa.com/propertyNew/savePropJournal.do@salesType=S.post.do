session u.mysupa.com/login.jsp
post sale propJournal.title admin.mysupa.com/propertyNew/incomplete.html propJournal.salePrice
