session u.mysupa.com/login.jsp
estates /c0-param1=string:(\S+)/ admin.mysupa.com/dwr/nomatch.dwr
