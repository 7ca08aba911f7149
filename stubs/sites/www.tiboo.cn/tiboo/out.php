<?xml version="1.0" encoding="utf-8"?><rows><row value="76">银滩</row><row value="77">北部湾</row></rows>
