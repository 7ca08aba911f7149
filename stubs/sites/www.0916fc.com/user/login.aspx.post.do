captcha TextBox3 www.0916fc.com/user/badcode.html
login TextBox1 TextBox2 www.0916fc.com/user/refused.html
cookie fc_auth
