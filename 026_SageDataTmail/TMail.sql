-- The TMail database (<data>/TMail/TMail.mdb) as a SQLite file: the tables and record-number
-- columns Sage.Data.Tmail reads. Make it with: sqlite3 <data>/TMail/TMail.mdb < TMail.sql
CREATE TABLE Message (MsgID INTEGER PRIMARY KEY);
CREATE TABLE MessageEvents (EventMsgID INTEGER PRIMARY KEY);
CREATE TABLE CustomerMapping (MapID INTEGER PRIMARY KEY);
CREATE TABLE SupplierMapping (MapID INTEGER PRIMARY KEY);
CREATE TABLE SuppProdMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE CustProdMapping (ID INTEGER PRIMARY KEY);
CREATE TABLE Status (Value INTEGER PRIMARY KEY);
CREATE TABLE EventID (EventTypeID INTEGER PRIMARY KEY);
CREATE TABLE MsgType (Value INTEGER PRIMARY KEY);
