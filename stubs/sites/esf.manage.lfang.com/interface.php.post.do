session esf.manage.lfang.com/index.php
kind esfHirePriceType 0 rent
post sale esfHouseTitle esf.manage.lfang.com/incomplete.json
