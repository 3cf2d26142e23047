CREATE TABLE nb (
	Person TEXT,
	Poul TEXT,
	making DATETIME,
	DateOfBirth DATETIME,
	Foto TEXT,
	value0 TEXT, value1 TEXT, value2 TEXT, value3 TEXT, value4 TEXT, value5 TEXT, value6 TEXT,
	value7 TEXT, value8 TEXT, value9 TEXT, value10 TEXT, value11 TEXT, value12 TEXT
);
