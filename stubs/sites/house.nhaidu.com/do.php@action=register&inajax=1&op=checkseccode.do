captcha seccode house.nhaidu.com/badcode.xml
