session www.beihai365.com/login.php
kind p_sub_type 0 rent
post sale atc_title www.beihai365.com/incomplete.html
