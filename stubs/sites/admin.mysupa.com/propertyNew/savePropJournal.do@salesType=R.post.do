session u.mysupa.com/login.jsp
post rent propJournal.title admin.mysupa.com/propertyNew/incomplete.html propJournal.rentPrice
