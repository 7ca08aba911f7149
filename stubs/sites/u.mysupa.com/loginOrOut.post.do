login userName passWord u.mysupa.com/refused.html
cookie JSESSIONID;domain=.mysupa.com
