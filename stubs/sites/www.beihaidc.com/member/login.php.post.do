login username password www.beihaidc.com/member/refused.txt
cookie auth
