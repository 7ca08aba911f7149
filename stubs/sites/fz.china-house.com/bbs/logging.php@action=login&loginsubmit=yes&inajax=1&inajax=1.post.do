login username password fz.china-house.com/bbs/refused.xml
cookie cdb_auth
