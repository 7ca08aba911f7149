estates key esf.lfang.com/nomatch.js
