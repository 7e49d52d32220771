-- Stand-in for SQL Server on this machine: seed of every company catalog (EVSA01, EVSA02, EvsaVelERPDemo36, IBIZERPDemo36).
-- Dates are stored as ISO text 'yyyy-MM-dd HH:mm:ss'; text is compared without case (COLLATE NOCASE) as SQL Server's CI collation does.
CREATE TABLE tblCompanyMaster(CompanyName TEXT COLLATE NOCASE, Address TEXT, City TEXT, StateOrProvince TEXT, PostalCode TEXT,
 Country TEXT, PhoneNumber TEXT, FaxNumber TEXT, kgst TEXT);
INSERT INTO tblCompanyMaster VALUES ('EVSAVEL ERP COMPANY','12/345 MG ROAD','KOCHI','KERALA','682011','INDIA','0484-2345678','','32AABCE1234F1Z5');
CREATE TABLE tblAppSettings(ID INT, KeyName TEXT COLLATE NOCASE, ValueName TEXT COLLATE NOCASE);
INSERT INTO tblAppSettings VALUES (1,'INTIMPLEMENTINGSTATECODE','32'),(2,'BLNBATCHCODE','1');
-- pwd: each character's code in decimal, run together (ADMIN/123, SALES/1234).
CREATE TABLE tblUserMaster(UserID INT, UserName TEXT COLLATE NOCASE, pwd TEXT, GroupID INT, SalesVchTypeIDs TEXT, ActiveStatus INT DEFAULT 1);
INSERT INTO tblUserMaster(UserID,UserName,pwd,GroupID,SalesVchTypeIDs) VALUES (1,'ADMIN','495051',1,'1,2'),(2,'SALES','49505152',1,'1');
CREATE TABLE tblCostCentre(CCID INT, CCName TEXT COLLATE NOCASE);
INSERT INTO tblCostCentre VALUES (1,'MAIN SHOP'),(2,'GODOWN');
CREATE TABLE tblVchType(VchTypeID INT, VchType TEXT COLLATE NOCASE, ParentID INT, PrimaryCCIDS TEXT, Prefix TEXT COLLATE NOCASE);
INSERT INTO tblVchType VALUES (1,'SALES',1,'1','S'),(2,'SALES B2B',1,'2','SB'),(3,'PURCHASE',2,'1','P'),(4,'SALES RETURN',3,'1','SR'),
 (5,'PURCHASE RETURN',4,'1','PR'),(7,'RECEIPT',7,'1','R'),(8,'PAYMENT',8,'1','PY'),(14,'SALES ORDER',14,'1','SO');
CREATE TABLE tblLedger(LID INT, LName TEXT COLLATE NOCASE, lAliasName TEXT COLLATE NOCASE, Address TEXT, Phone TEXT, MobileNo TEXT,
 Fax TEXT, GroupName TEXT COLLATE NOCASE, ActiveStatus INT, AccountgroupID INT);
INSERT INTO tblLedger VALUES (3,'CASH','CASH','','','','','CASH-IN-HAND',1,3),
 (101,'ANIL KUMAR','C101','KALOOR, KOCHI','0484-2401010','9847000101','','CUSTOMER',1,10),
 (102,'BINDU STORES','C102','MARKET ROAD, THRISSUR','0487-2420202','9847000102','32AAGFB1234K1Z2','CUSTOMER',1,10),
 (103,'CITY STATIONERS','C103','MG ROAD, BENGALURU','080-25550303','9845000103','29AACFC5678L1Z8','CUSTOMER',1,10),
 (201,'KERALA WHOLESALE','S201','ERNAKULAM','0484-2600201','9847000201','32AAKFK4321M1Z3','SUPPLIER',1,11);
CREATE TABLE tblCategories(CategoryID INT, Category TEXT COLLATE NOCASE);
INSERT INTO tblCategories VALUES (1,'GROCERY'),(2,'STATIONERY');
CREATE TABLE tblItemMaster(ItemID INT, ItemCode TEXT COLLATE NOCASE, ItemName TEXT COLLATE NOCASE, CategoryID INT, Unit TEXT COLLATE NOCASE,
 Srate NUMERIC(18,2), Prate NUMERIC(18,2), Mrp NUMERIC(18,2), TaxClassID INT);
INSERT INTO tblItemMaster VALUES (1,'G001','SUGAR 1KG',1,'KG',48,42,50,1),(2,'G002','TEA POWDER 250G',1,'PKT',120,100,125,1),
 (3,'S001','NOTEBOOK 200 PAGES',2,'NOS',60,48,65,2),(4,'S002','BALL PEN BLUE',2,'NOS',10,7,10,3);
-- Stock by item, cost centre and batch (a table here; a view on the real server).
CREATE TABLE vwStockQty(itemid INT, itemname TEXT COLLATE NOCASE, itemcode TEXT COLLATE NOCASE, categoryid INT, taxclassid INT, ccid INT,
 batchcode TEXT COLLATE NOCASE, expiry DATETIME, blnexpiryitem INT, activestatus INT, itemmrp NUMERIC(18,2), srate NUMERIC(18,2),
 prate NUMERIC(18,2), mrp NUMERIC(18,2), crate NUMERIC(18,2), qoh NUMERIC(18,2), RateInclusive INT, gstper INT, cstper INT, blncessontax INT);
INSERT INTO vwStockQty VALUES
 (1,'SUGAR 1KG','G001',1,1,1,'SG2611','2027-06-30 00:00:00',1,1,50,48,42,50,42,50,0,5,0,0),
 (1,'SUGAR 1KG','G001',1,1,2,'SG2612','2027-07-31 00:00:00',1,1,50,48,42,50,42,20,0,5,0,0),
 (2,'TEA POWDER 250G','G002',1,1,1,'TP2610','2027-10-31 00:00:00',1,1,125,120,100,125,100,30,1,5,0,0),
 (3,'NOTEBOOK 200 PAGES','S001',2,2,1,'NB2601',NULL,0,1,65,60,48,65,48,40,0,12,0,0),
 (3,'NOTEBOOK 200 PAGES','S001',2,2,2,'NB2601',NULL,0,1,65,60,48,65,48,15,0,12,0,0),
 (4,'BALL PEN BLUE','S002',2,3,1,'BP2609',NULL,0,1,10,10,7,10,7,100,1,18,0,0),
 (4,'BALL PEN BLUE','S002',2,3,2,'BP2609',NULL,0,1,10,10,7,10,7,0,1,18,0,0);
CREATE VIEW Stock AS SELECT c.Category AS Category, cc.CCName AS CCName, s.itemcode AS ItemCode, s.itemname AS ItemName, i.Unit AS Unit,
 s.prate AS Prate, s.srate AS SRate, s.mrp AS Mrp, s.qoh AS QOH FROM vwStockQty s JOIN tblItemMaster i ON i.ItemID=s.itemid
 JOIN tblCategories c ON c.CategoryID=s.categoryid JOIN tblCostCentre cc ON cc.CCID=s.ccid;
-- Uploads from the phones (InvId is given by the app, not IDENTITY); the GST split columns are computed, never NULL.
CREATE TABLE tblAndroidSales(InvId INTEGER, InvNo TEXT COLLATE NOCASE, AutoNum INTEGER, InvDate DATETIME, VchType INTEGER, LedgerID INTEGER,
 TaxAmt NUMERIC(18,2), BillAmt NUMERIC(18,2), PartyGSTIN TEXT, MOP TEXT COLLATE NOCASE, TaxType TEXT COLLATE NOCASE, GrossAmt NUMERIC(18,2),
 COMPUTERNAME TEXT, SalesMan TEXT, UserName TEXT COLLATE NOCASE, VchTypeID INTEGER, SaleAmount NUMERIC(18,2), Amount NUMERIC(18,2),
 NetAmount NUMERIC(18,2), CashDiscount NUMERIC(18,2), CCID INTEGER);
CREATE TABLE tblAndroidSalesItem(InvID INTEGER, ItemId INTEGER, Qty INT, Rate NUMERIC(18,2), TaxPer INT, TaxAmount NUMERIC(18,2),
 Amount NUMERIC(18,2), BatchCode TEXT COLLATE NOCASE, OriginalRate NUMERIC(18,2), ItemDiscountPer INT, IRateDiscount NUMERIC(18,2),
 RateInclusive INT, ITaxableAmount NUMERIC(18,2), INetAmount NUMERIC(18,2), TaxClassID INT,
 Discount NUMERIC(18,2) GENERATED ALWAYS AS (ifnull(IRateDiscount,0)),
 CGSTTaxPer NUMERIC(18,2) GENERATED ALWAYS AS (ifnull(TaxPer,0)/2.0), CGSTTaxAmt NUMERIC(18,2) GENERATED ALWAYS AS (round(ifnull(TaxAmount,0)/2.0,2)),
 SGSTTaxPer NUMERIC(18,2) GENERATED ALWAYS AS (ifnull(TaxPer,0)/2.0), SGSTTaxAmt NUMERIC(18,2) GENERATED ALWAYS AS (round(ifnull(TaxAmount,0)/2.0,2)),
 IGSTTaxPer NUMERIC(18,2) GENERATED ALWAYS AS (0), IGSTTaxAmt NUMERIC(18,2) GENERATED ALWAYS AS (0));
CREATE TABLE tblOrderAndtest(orderno INTEGER, ItemID INTEGER, rate NUMERIC(18,2), qty INT, status INT, date DATETIME, LID INTEGER,
 username TEXT COLLATE NOCASE);
-- Books for the reports: sales, purchases (with returns) and vouchers of December 2026.
CREATE TABLE tblSales(InvId INTEGER, InvNo TEXT COLLATE NOCASE, InvDate DATETIME, VchTypeID INT, LedgerID INT, CCID INT, TaxMode TEXT COLLATE NOCASE,
 ServiceAmount NUMERIC(18,2), SaleAmount NUMERIC(18,2), BillAmt NUMERIC(18,2), QuickcashReceipt NUMERIC(18,2), Cancelled INT);
INSERT INTO tblSales VALUES (1,'S-1','2026-12-01 00:00:00',1,101,1,'CASH',0,840,840,0,0),(2,'S-2','2026-12-05 00:00:00',1,102,1,'CREDIT',0,1700,1700,200,0),
 (3,'SB-1','2026-12-08 00:00:00',2,103,2,'CREDIT',0,1344,1344,0,0),(4,'S-3','2026-12-12 00:00:00',1,101,1,'CASH',50,252,302,0,0),
 (5,'SR-1','2026-12-10 00:00:00',4,101,1,'CASH',0,100.8,100.8,0,0),(6,'S-4','2026-12-11 00:00:00',1,101,1,'CASH',0,500,500,0,1);
CREATE TABLE tblSalesItem(InvId INTEGER, ItemID INT, BatchCode TEXT COLLATE NOCASE, Qty NUMERIC(18,2), Rate NUMERIC(18,2), MRP NUMERIC(18,2),
 TaxPer INT, TaxAmount NUMERIC(18,2), INetAmount NUMERIC(18,2));
INSERT INTO tblSalesItem VALUES (1,1,'SG2611',10,48,50,5,24,504),(1,3,'NB2601',5,60,65,12,36,336),(2,2,'TP2610',10,114.29,125,5,57.14,1200),
 (2,4,'BP2609',50,8.47,10,18,76.27,500),(3,3,'NB2601',20,60,65,12,144,1344),(4,1,'SG2611',5,48,50,5,12,252),(5,1,'SG2611',2,48,50,5,4.8,100.8);
CREATE TABLE tblPurchase(InvId INTEGER, InvNo TEXT COLLATE NOCASE, InvDate DATETIME, VchTypeID INT, LedgerID INT, CCID INT, TaxMode TEXT COLLATE NOCASE,
 BillAmt NUMERIC(18,2), Cancelled INT);
INSERT INTO tblPurchase VALUES (1,'P-1','2026-12-02 00:00:00',3,201,1,'CREDIT',4410,0),(2,'P-2','2026-12-09 00:00:00',3,201,2,'CASH',1344,0),
 (3,'PR-1','2026-12-11 00:00:00',5,201,1,'CASH',220.5,0);
CREATE TABLE tblPurchaseItem(InvId INTEGER, ItemID INT, BatchCode TEXT COLLATE NOCASE, Qty NUMERIC(18,2), Rate NUMERIC(18,2), MRP NUMERIC(18,2),
 TaxPer INT, TaxAmount NUMERIC(18,2), INetAmount NUMERIC(18,2));
INSERT INTO tblPurchaseItem VALUES (1,1,'SG2611',100,42,50,5,210,4410),(2,3,'NB2601',25,48,65,12,144,1344),(3,1,'SG2611',5,42,50,5,10.5,220.5);
CREATE TABLE tblVoucher(VoucherID INTEGER, VchTypeID INT, TrDate DATETIME, CCID INT, DrLID INT, AmountD NUMERIC(18,2), AmountC NUMERIC(18,2),
 Optional INT, Narration TEXT);
INSERT INTO tblVoucher VALUES (1,1,'2026-12-05 00:00:00',1,102,1700,0,0,'S-2'),(2,2,'2026-12-08 00:00:00',2,103,1344,0,0,'SB-1'),
 (3,7,'2026-12-06 00:00:00',1,3,1000,0,0,'R-1 BINDU STORES'),(4,7,'2026-12-06 00:00:00',1,102,0,1000,0,'R-1 BINDU STORES'),
 (5,8,'2026-12-07 00:00:00',1,3,0,500,0,'PY-1 KERALA WHOLESALE'),(6,8,'2026-12-07 00:00:00',1,201,500,0,0,'PY-1 KERALA WHOLESALE');
CREATE VIEW Sales AS SELECT t.VchType AS VchType, s.InvDate AS VchDate, cc.CCName AS CCName, s.InvId AS InvId, s.ServiceAmount AS SERVICEAMOUNT,
 s.SaleAmount AS SALEAMOUNT, s.BillAmt AS BILLAMT FROM tblSales s JOIN tblVchType t ON t.VchTypeID=s.VchTypeID JOIN tblCostCentre cc ON cc.CCID=s.CCID
 WHERE s.Cancelled=0;
CREATE VIEW SalesItem AS SELECT d.InvId AS InvId, c.Category AS Category, i.ItemCode AS ItemCode, i.ItemName AS ItemName, d.MRP AS MRP, d.Rate AS Rate,
 d.INetAmount AS INetAmount FROM tblSalesItem d JOIN tblItemMaster i ON i.ItemID=d.ItemID JOIN tblCategories c ON c.CategoryID=i.CategoryID;
CREATE VIEW Purchase AS SELECT t.VchType AS VchType, p.InvDate AS VchDate, cc.CCName AS CCName, p.InvId AS InvId, 0 AS SERVICEAMOUNT,
 p.BillAmt AS SALEAMOUNT, p.BillAmt AS BILLAMT FROM tblPurchase p JOIN tblVchType t ON t.VchTypeID=p.VchTypeID JOIN tblCostCentre cc ON cc.CCID=p.CCID
 WHERE p.Cancelled=0;
CREATE VIEW PurchaseItem AS SELECT d.InvId AS InvId, c.Category AS Category, i.ItemCode AS ItemCode, i.ItemName AS ItemName, d.MRP AS MRP, d.Rate AS Rate,
 d.INetAmount AS INetAmount FROM tblPurchaseItem d JOIN tblItemMaster i ON i.ItemID=d.ItemID JOIN tblCategories c ON c.CategoryID=i.CategoryID;
-- Stored procedures: the server runs the body with the call's parameters (names without case); ExecuteScalar reads the first result set.
CREATE TABLE _procedures(name TEXT COLLATE NOCASE PRIMARY KEY, body TEXT);
INSERT INTO _procedures VALUES ('sp_sync','
INSERT INTO tblOrderAndtest(orderno,ItemID,rate,qty,status,LID,date,username) VALUES(@orderno,@itemid,@rate,@qty,@status,@LID,@date,@username);');
