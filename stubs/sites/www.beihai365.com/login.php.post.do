login pwuser pwpwd www.beihai365.com/refused.html
cookie winduser
