<a href="http://zu.cz.soufun.com/">ГЃжн</a>
