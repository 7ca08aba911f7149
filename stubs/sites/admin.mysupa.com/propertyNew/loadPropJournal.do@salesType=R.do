session u.mysupa.com/login.jsp
