session u.mysupa.com/login.jsp
refresh journalId admin.mysupa.com/propertyNewManage/unknown.html
