captcha /\?(.*)/ fdc.longcity.net/verifycheck/wrong
