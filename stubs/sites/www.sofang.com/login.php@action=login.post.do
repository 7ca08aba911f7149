login pwuser pwpwd www.sofang.com/refused.html
cookie winduser;domain=.sofang.com
