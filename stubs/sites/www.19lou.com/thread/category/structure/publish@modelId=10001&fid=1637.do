session www.19lou.com/login
