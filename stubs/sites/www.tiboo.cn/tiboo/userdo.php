<?xml version="1.0" encoding="utf-8"?><ajax><![CDATA[photo/1305/55_1.jpg,photo/1305/55_2.jpg,success]]></ajax>
