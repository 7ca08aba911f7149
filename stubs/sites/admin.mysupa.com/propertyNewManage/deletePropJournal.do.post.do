session u.mysupa.com/login.jsp
delete journalId admin.mysupa.com/propertyNewManage/unknown.html
