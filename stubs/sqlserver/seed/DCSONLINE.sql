-- Stand-in for SQL Server on this machine: seed of the DCSONLINE catalog (phone registrations), empty until sp_inserterpconnect runs.
CREATE TABLE tblErpConnectRegn(CLIENTID TEXT COLLATE NOCASE, IMEI TEXT COLLATE NOCASE, date DATETIME, mobile TEXT COLLATE NOCASE,
 email TEXT COLLATE NOCASE, status TEXT COLLATE NOCASE, BLNBlocked INT NOT NULL DEFAULT 0);
-- Stored procedures: the server runs the body with the call's parameters; the first result set is what ExecuteScalar reads.
CREATE TABLE _procedures(name TEXT COLLATE NOCASE PRIMARY KEY, body TEXT);
INSERT INTO _procedures VALUES ('sp_inserterpconnect','
UPDATE tblErpConnectRegn SET date=@date, mobile=@mobile, email=@email, status=@status
 WHERE CLIENTID=@clientid AND IMEI=@imei AND lower(@status) IN (''insert'',''update'');
INSERT INTO tblErpConnectRegn(CLIENTID,IMEI,date,mobile,email,status,BLNBlocked)
 SELECT @clientid,@imei,@date,@mobile,@email,@status,0 WHERE lower(@status)=''insert''
 AND NOT EXISTS(SELECT 1 FROM tblErpConnectRegn WHERE CLIENTID=@clientid AND IMEI=@imei);');
