session www.tiboo.cn/login.php
kind t_id 2 rent
post sale m_title www.tiboo.cn/tiboo/incomplete.html m_price
