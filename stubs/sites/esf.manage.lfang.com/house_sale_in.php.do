session esf.manage.lfang.com/index.php
