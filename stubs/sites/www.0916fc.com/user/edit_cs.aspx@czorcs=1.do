session www.0916fc.com/user/login.aspx
