/*
 * Builds SQL for company, login, ledger, item, stock and sales lookups and reports, and hands it
 * to the inherited data-access helpers, returning their readers, tables or row counts. Caller
 * values are spliced into the query text after one of four guards: escape doubles single quotes
 * for values inside quoted literals, idList and nameList reject text not shaped like a
 * comma-separated list of integers or quoted names, and tableName brackets each dotted part of an
 * identifier. insertimei and the three sync methods instead pass parallel arrays of parameter
 * names and values with a stored procedure name. Report methods that take ccid treat the exact
 * string "0" as "no cost-centre filter". Most methods forward cloud and a database or code
 * argument unchanged to the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;

namespace EVSAVEL
{
    /// <summary>
    /// Query building lives here; executing the text is left to the inherited read, read1, read3,
    /// dataread, insert, insert1 and insert3 helpers.
    /// </summary>
    class bll:dll
    {
        /// <summary>
        /// Doubles every single quote so the value, placed between quotes in the SQL text, stays
        /// one literal; for example O'Neil becomes O''Neil. Null comes back as null, and C#
        /// concatenation turns a null string into empty text, so the literal becomes ''.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts null, empty or blank text, or integers (a leading minus allowed) separated by
        /// commas with optional spaces, such as "3, -4,5"; anything else throws ArgumentException.
        /// The text is returned unchanged so callers can splice it into IN(...) or after an equals
        /// sign.
        /// </summary>
        private static string idList(string value)
        {
            if (value != null && !Regex.IsMatch(value, @"^\s*(-?\d+\s*(,\s*-?\d+\s*)*)?$"))
                throw new ArgumentException("Invalid id list.", "value");
            return value;
        }

        /// <summary>
        /// Accepts null, blank text, or comma-separated quoted strings, each optionally prefixed by
        /// N, where any quote inside a name must already be doubled; for example "'ann',
        /// N'o''neil'" passes, while 'ann or ann' alone throws ArgumentException.
        /// </summary>
        private static string nameList(string value)
        {
            if (value != null && !Regex.IsMatch(value, @"^\s*(N?'([^']|'')*'\s*(,\s*N?'([^']|'')*'\s*)*)?$"))
                throw new ArgumentException("Invalid name list.", "value");
            return value;
        }

        /// <summary>
        /// Appends suffix to the last dotted part, then wraps every part in square brackets,
        /// doubling any closing bracket inside; ("dbo.Sales", "Item") gives [dbo].[SalesItem]. A
        /// null name throws at Split.
        /// </summary>
        private static string tableName(string name, string suffix)
        {
            string[] parts = name.Split('.');
            // The suffix is added before bracketing so it lands inside the last bracket pair
            // instead of after it.
            parts[parts.Length - 1] += suffix;
            return string.Join(".", parts.Select(p => "[" + p.Replace("]", "]]") + "]"));
        }

        /// <summary>
        /// Lists a client's companies with applicationid fixed at 33, ordered by name; only cloud
        /// is forwarded, with no database argument.
        /// </summary>
        public SqlDataReader viewcompany(string id,string cloud)
        {
            return read("SELECT distinct companyid,C.COMPANYCODE,C.COMPANYNAME FROM TBLCOMPANY C WHERE  C.CLIENTId='" + escape(id) + "' and applicationid=33 order by companyname",cloud);
        }

        /// <summary>
        /// Joining TBLCLIENTREGN means a client without a registration row yields no companies;
        /// unlike viewcompany, this has no application filter or ordering and returns a DataTable
        /// via read1.
        /// </summary>
        public DataTable viewcompany1(string id,string cloud)
        {
            DataTable s = read1("SELECT distinct companyid,C.COMPANYCODE,C.COMPANYNAME FROM TBLCLIENTREGN R,TBLCOMPANY C WHERE C.CLIENTID=R.CLIENTID AND R.CLIENTId='" + escape(id) + "'",cloud);
            return s;
        }

        /// <summary>
        /// A row comes back only when both UserName and pwd match the stored text exactly; both
        /// values go through escape first.
        /// </summary>
        public SqlDataReader readlogin(string cloud,string database,string uname, string pwd)
        {
            return read3("select * from tblUserMaster where UserName='" + escape(uname) + "' and pwd='" + escape(pwd) + "'",cloud,database);
        }

        

        /// <summary>
        /// Totals service, sale and bill amounts per voucher type from the Sales source; BETWEEN
        /// includes both dates, which reach SQL Server as text for it to convert.
        /// </summary>
        public SqlDataReader viewsale(string cloud, string database, string fdate, string todate)
        {
            return read3("SELECT  MASTERTABLE.VCHTYPE AS VCHTYPE,SUM(MASTERTABLE.SERVICEAMOUNT) AS SERVICEAMOUNT,SUM(MASTERTABLE.SALEAMOUNT) AS SALEAMOUNT,SUM(MASTERTABLE.BILLAMT) AS BILLAMT from Sales as MasterTable    Where  MasterTable.VchDate between '" + escape(fdate) + "' and '" + escape(todate) + "'  GROUP BY MASTERTABLE.VCHTYPE",cloud,database);
        }

        /// <summary>
        /// Looks up a company code by exact company name; duplicate names return several rows.
        /// </summary>
        public SqlDataReader getcompanycode(string name,string cloud)
        {
            return read("select companycode from tblcompany where companyname='" + escape(name) + "'",cloud);
        }

        /// <summary>
        /// Returns one row whose column named id holds the number of companies for the client, 0
        /// when there are none.
        /// </summary>
        public SqlDataReader countcompany(string id,string cloud)
        {
            return read("SELECT count(companyid) as id FROM TBLCOMPANY  WHERE CLIENTID='" + escape(id) + "'", cloud);
        }

        /// <summary>
        /// The two arrays are paired by index, so para[i] names value[i]; a new parameter needs an
        /// entry at the same position in both. Unlike sync, no cloud or database is forwarded to
        /// insert1.
        /// </summary>
        public int insertimei(string CLIENTID,string IMEI,string DATE,string MOBILE, string EMAIL, string status)
        {
            string[] para = { "@clientid", "@imei", "@date", "@mobile", "@email", "@status" };
            string[] value = { CLIENTID, IMEI, DATE, MOBILE, EMAIL, status };
         int r = insert1("sp_inserterpconnect", para, value);

                return r;
        }

        /// <summary>
        /// Uses dataread, which receives no cloud or database argument, to find the registration
        /// row for one client and IMEI pair.
        /// </summary>
        public SqlDataReader getclientwithimei(string imei, string clientid)
        {
            return dataread("select * from tblErpConnectRegn where CLIENTID='" + escape(clientid) + "' and IMEI='"+escape(imei)+"'");
        }


        /// <summary>
        /// Returns voucher types whose ParentID is 1 or 14, each with orderno set to the highest
        /// AutoNum already used in tblAndroidSales for that type, or 0 when that type has no sales
        /// yet.
        /// </summary>
        public SqlDataReader viewvouchertype(string cloud,string code)
        {
            return read3("select VchTypeID,VchType,ParentID,PrimaryCCIDS,Prefix,(select isnull(max(AutoNum),0) from tblAndroidSales s where s.VchType=v.VchTypeID  ) as orderno from tblVchType as v where ParentID in(1,14)", cloud, code);
        }

        public SqlDataReader viewcostcentre(string cloud, string code)
        {
            return read3("select CCName from tblCostCentre", cloud, code);
        }

        public SqlDataReader viewcostcentrename(string cloud, string code,string costname)
        {
            return read3("select CCID from tblCostCentre where CCName='" + escape(costname) + "'", cloud, code);
        }

        /// <summary>
        /// An empty name returns active customers, excluding four fixed LIDs, with address and
        /// phone. Any other name returns a substring LIKE match without those filters. escape
        /// leaves % and _ untouched, so they act as wildcards, and a null name gives LIKE '%%',
        /// which matches every customer name.
        /// </summary>
        public SqlDataReader viewcustomer(string cloud,string code,string name)
        {
            
                if (name == "")
                {

                    return read3("select LID,LName,Address,Phone,Fax from tblLedger where GroupName='CUSTOMER' and  LID not in(45,46,47,48) and ActiveStatus=1 order by LName", cloud, code);
                }
                else
                {
                    return read3("select LID,LName,Fax from tblLedger where GroupName='CUSTOMER' and LName like '%" + escape(name) + "%'  order by LName", cloud, code);
                }
            
        }

        /// <summary>
        /// Returns customers whose LID is not in lid, which must be an integer list as accepted by
        /// idList, such as "5,9".
        /// </summary>
        public SqlDataReader viewcustomerupdate(string cloud, string code,string lid)
        {
            return read3("select LID,LName,Address,Phone from tblLedger where GroupName='CUSTOMER' and Lid not in(" + idList(lid) + ")  order by LName", cloud, code);
        }



        public SqlDataReader viewcompanymaster(string cloud, string code)
        {
            return read3("select * from tblCompanyMaster", cloud, code);
        }

        /// <summary>
        /// Same pattern as viewcustomerupdate, returning categories whose ids are not in cid.
        /// </summary>
        public SqlDataReader viewcategoryupdate(string cloud, string code, string cid)
        {
            return read3("select CategoryID,Category from tblCategories where CategoryID not in(" + idList(cid) + ")  order by Category",cloud,code);
        }

        /// <summary>
        /// Returns items whose ItemID is not in itemid, with no ordering.
        /// </summary>
        public SqlDataReader viewitemupdate(string cloud, string code, string itemid)
        {
            return read3("select ItemID,ItemName,ItemCode,CategoryID,Srate from tblItemMaster where ItemID not in(" + idList(itemid) + ") ", cloud, code);
        }

        /// <summary>
        /// uname must be a list of quoted names such as "'admin','sam'"; bare names fail nameList.
        /// </summary>
        public SqlDataReader viewuserupdate(string cloud, string code, string uname)
        {
            return read3("select UserName,pwd,GroupID from tblUserMaster where UserName not in(" + nameList(uname) + ")", cloud, code);
        }


        public SqlDataReader viewcategory(string cloud, string code)
        {
            return read3("select CategoryID,Category from tblCategories", cloud, code);
        }

        /// <summary>
        /// Only reads user rows, including the SalesVchTypeIDs column, despite the method name.
        /// </summary>
        public SqlDataReader insertusermaster(string cloud, string code)
        {
            return read3("select UserName,pwd,GroupID,SalesVchTypeIDs from tblUserMaster", cloud, code);
        }
        /// <summary>
        /// Only reads CompanyName and CompanyCode from tblUserMaster; nothing is inserted.
        /// </summary>
        public SqlDataReader insertcompany(string cloud, string code)
        {
            return read3("select CompanyName,CompanyCode from tblUserMaster", cloud, code);
        }

        

        /// <summary>
        /// Returns the stock view rows with a positive quantity on hand; zero and negative stock
        /// are left out.
        /// </summary>
        public SqlDataReader vwstockqty(string cloud, string code)
        {
            return read3("select taxclassid,categoryid,itemmrp,blnexpiryitem,ccid,itemid,activestatus,batchcode,expiry,srate,prate,mrp,qoh,itemname,itemcode,RateInclusive,gstper,cstper,blncessontax,crate,GSTPER from vwStockQty where qoh>0", cloud, code);
        }

        public SqlDataReader insertitem(string cloud, string code)
        {
            return read3("select ItemID,ItemName,ItemCode,CategoryID,Srate from tblItemMaster", cloud, code);
        }

        /// <summary>
        /// Looks up one customer by LID; the id is checked by idList before it is spliced after the
        /// equals sign.
        /// </summary>
        public SqlDataReader viewcustomerdetails(string cloud, string code,string lid)
        {
            return read3("select LName,Address,Phone from tblLedger where GroupName='CUSTOMER' and LID="+idList(lid)+" order by LName",cloud,code);
        }

        
        

        /// <summary>
        /// A search value of exactly "0" lists every item in the category; any other value also
        /// filters by an ItemName substring. Both branches validate id with idList.
        /// </summary>
        public SqlDataReader viewitem(string cloud, string code,string id, string search,string name)
        {
            SqlDataReader s;
            if (search == "0")
            {
                
                s = read3("select ItemID,ItemCode,ItemName,Srate from tblItemMaster where CategoryID=" + idList(id) + "", cloud, code);
                
            }
            else
            {
                s = read3("select ItemID,ItemCode,ItemName,Srate from tblItemMaster where CategoryID=" + idList(id) + " and ItemName like '%" + escape(name) + "%'", cloud, code);
            }
            return s;
        }

        /// <summary>
        /// Returns the sale rate of a single item by id.
        /// </summary>
        public SqlDataReader viewrate(string cloud, string code, string itemid)
        {
            SqlDataReader s;
            
                s = read3("select Srate from tblItemMaster where ItemId=" + idList(itemid) + "", cloud, code);
            return s;
        }

        /// <summary>
        /// Writes name into the username column of tblOrderAndtest and returns whatever insert3
        /// reports for the statement.
        /// </summary>
        public int printerror(string cloud, string code, string name)
        {
            int s;

            s = insert3("insert into tblOrderAndtest(username)values('" + escape(name)+"')",cloud,code);
            return s;
        }

        /// <summary>
        /// InvId is an int, so concatenating it cannot add quotes or extra clauses, and no escaping
        /// is applied.
        /// </summary>
        public int deletesale(string cloud, string code, int InvId)
        {
            int s = insert3("delete from tblAndroidSales where InvId=" + InvId + "", cloud, code);
            return s;
        }

        /// <summary>
        /// cmd defaults to null and is forwarded to insert as given. The signature lists username
        /// before date, but the arrays list date before username; only array positions decide the
        /// pairing, and in both arrays date comes before username.
        /// </summary>
        public int sync(string itemid, string rate,string qty,string status, string orderno,string LID,string username,string date, string cloud, 
            string database ,SqlCommand cmd=null)
        {

            string[] para = { "@itemid", "@rate", "@qty", "@status","@orderno","@LID","@date","@username" };
            string[] value = { itemid, rate, qty, status, orderno,LID, date,username };
            int r = insert("sp_sync", para, value, cloud, database, cmd);
            return r;
        }

        /// <summary>
        /// Fourteen names pair with fourteen values by index; keep both arrays in step when adding
        /// a column. Unlike sync, cmd has no default and must be passed.
        /// </summary>
        public int syncsales(string InvNo, string InvDate, string VchType, string LedgerID, string TaxAmt, string GrossAmt, string BillAmt,string PartyGSTIN,
                string TaxableAmt, string UserName, string CashDiscount, string TaxMode, string MOP, string PrimaryCCIDS, string cloud,
            string database, SqlCommand cmd ) 
        {
            string[] para = { "@InvNo", "@InvDate", "@VchType", "@LedgerID", "@TaxAmt", "@GrossAmt", "@BillAmt","@PartyGSTIN",
               "@TaxableAmt", "@UserName", "@CashDiscount", "@TaxMode", "@MOP", "@PrimaryCCIDS" };
            string[] value = { InvNo,InvDate,VchType,LedgerID,TaxAmt,GrossAmt,BillAmt,PartyGSTIN,
                TaxableAmt,UserName,CashDiscount,TaxMode,MOP, PrimaryCCIDS };
            
            int r = insert("sp_syncsales", para, value, cloud, database, cmd);
            return r;
        }
        /// <summary>
        /// Sixteen names pair with sixteen values by index. r starts at 0 but is always replaced by
        /// insert's result.
        /// </summary>
        public int syncsalesitem(string InvId, string InvNo, string ItemId, string Qty, string Rate, string TaxPer, 
            string TaxAmount,string Amount, string BatchCode, string OriginalRate, string ItemDiscountPer, 
            string ItemDiscountAmt, string RateInclusive, string ITaxableAmount, string INetAmount,string TaxClassID, string cloud, 
            string code, SqlCommand cmd)
        {
            string[] para = { "@InvId", "@InvNo", "@ItemId", "@Qty", "@Rate", "@TaxPer", "@TaxAmount", "@Amount", "@BatchCode",
                "@OriginalRate", "@ItemDiscountPer", "@ItemDiscountAmt", "@RateInclusive", "@ITaxableAmount", "@INetAmount" ,"@TaxClassID"};
            string[] value = { InvId, InvNo, ItemId, Qty, Rate, TaxPer, TaxAmount, Amount, BatchCode, OriginalRate, ItemDiscountPer,
                ItemDiscountAmt, RateInclusive, ITaxableAmount, INetAmount,TaxClassID};
            int r = 0;
            
                r = insert("sp_syncsalesitem", para, value, cloud, code, cmd);
            
            return r;
        }
        /// <summary>
        /// status is compared as the text '0'; returns every order number with that status.
        /// </summary>
        public SqlDataReader syncstatusview(string cloud, string code)
        {
            return read3("select orderno from tblOrderAndtest where status='0'", cloud, code);
        }
        /// <summary>
        /// Returns every InvId in the sales item table as orderno, one row per item line, so an
        /// invoice with three lines appears three times.
        /// </summary>
        public SqlDataReader syncsalestatus(string cloud, string code)
        {
            return read3("select InvId as orderno from tblAndroidSalesItem", cloud, code);
        }
        /// <summary>
        /// Returns the highest orderno among rows with status '0', or 1 when there are none; note
        /// the default here is 1, while viewvouchertype defaults to 0.
        /// </summary>
        public SqlDataReader syncstatusview1(string cloud, string code)
        {
            return read3("select isnull(max(orderno),1) as orderno from tblOrderAndtest where status='0'", cloud, code);
        }

        /// <summary>
        /// Highest AutoNum for one voucher type, or 1 when the type has no sales.
        /// </summary>
        public SqlDataReader syncstatussaleview(string cloud, string code,string vchID)
        {
            return read3("select isnull(max(AutoNum),1) as orderno from tblAndroidSales where VchType='"+ escape(vchID) + "'", cloud, code);
        }

        /// <summary>
        /// Returns a row only when that invoice number already exists for that voucher type, so an
        /// empty reader means the number is unused.
        /// </summary>
        public SqlDataReader syncstatussalevieworderno(string cloud, string code, string vchID,string orderno)
        {
            return read3("select InvNo as orderno from tblAndroidSales where VchType='" + escape(vchID) + "' and InvNo='"+ escape(orderno) + "'", cloud, code);
        }

        /// <summary>
        /// voucher names a table or view and is bracketed by tableName, so "Sales" becomes [Sales].
        /// ccid passes idList first; the comparison with "0" is exact text, so " 0" passes the
        /// check yet takes the filtered branch and joins tblCostCentre on CCName with CCID IN( 0).
        /// </summary>
        public SqlDataReader itemsummary(string cloud,string database, string fdate, string todate,string voucher,string ccid)
        {
            SqlDataReader s;
            voucher = tableName(voucher, "");
            ccid = idList(ccid);
            if (ccid != "0")
            {
                s = read3("SELECT  MASTERTABLE.VCHTYPE AS VCHTYPE,CAST(ROUND(SUM(MASTERTABLE.BILLAMT),2) AS NUMERIC(36,2)) AS BILLAMT from " + voucher + " as MasterTable inner join tblCostCentre c on MasterTable.CCName = c.CCName   Where  MasterTable.VchDate between '" + escape(fdate) + "' and '" + escape(todate) + "' and C.CCID in(" + ccid + ")  GROUP BY MASTERTABLE.VCHTYPE ", cloud, database);
            }
            else
            {
                s = read3("SELECT  MASTERTABLE.VCHTYPE AS VCHTYPE,CAST(ROUND(SUM(MASTERTABLE.BILLAMT),2) AS NUMERIC(36,2)) AS BILLAMT from " + voucher + " as MasterTable  Where  MasterTable.VchDate between '" + escape(fdate) + "' and '" + escape(todate) + "'   GROUP BY MASTERTABLE.VCHTYPE ", cloud, database);
            }
            return s;
        }

        /// <summary>
        /// The detail source is the voucher name plus Item, so "Sales" yields [Sales] and
        /// [SalesItem]. detail must be built before voucher is overwritten: bracketing "[Sales]"
        /// again would give [[Sales]]Item]. MRP and Rate are averaged and INetAmount summed per
        /// category, code and name, all rounded to two decimals.
        /// </summary>
        public SqlDataReader selectsalesitemsummury(string cloud,string database, string fdate, string todate,string voucher,string ccid)
        {
            SqlDataReader s;
            string detail = tableName(voucher, "Item");
            voucher = tableName(voucher, "");
            ccid = idList(ccid);
            if (ccid != "0")
            {
                s = read3("SELECT DetailTable.Category AS CATEGORY, DetailTable.ItemCode AS ITEMCODE, DetailTable.ItemName AS ITEMNAME,CAST(ROUND(AVG(DetailTable.MRP),2) AS NUMERIC(36,2)) AS MRP,CAST(ROUND(AVG(DetailTable.Rate),2)AS NUMERIC(36,2)) AS RATE,CAST(ROUND(SUM(DetailTable.INetAmount),2)AS NUMERIC(36,2)) AS INETAMOUNT FROM " + voucher + " AS MasterTable INNER JOIN " + detail + " AS DetailTable ON MasterTable.InvId = DetailTable.InvId inner join tblCostCentre c on MasterTable.CCName = c.CCName WHERE(MasterTable.VchDate BETWEEN  '" + escape(fdate) + "' AND  '" + escape(todate) + "') and C.CCID in(" + ccid + ") GROUP BY DetailTable.Category, DetailTable.ItemCode, DetailTable.ItemName", cloud, database);
            }
            else
            {
                s = read3("SELECT DetailTable.Category AS CATEGORY, DetailTable.ItemCode AS ITEMCODE, DetailTable.ItemName AS ITEMNAME,CAST(ROUND(AVG(DetailTable.MRP),2) AS NUMERIC(36,2)) AS MRP,CAST(ROUND(AVG(DetailTable.Rate),2)AS NUMERIC(36,2)) AS RATE,CAST(ROUND(SUM(DetailTable.INetAmount),2)AS NUMERIC(36,2)) AS INETAMOUNT FROM " + voucher + " AS MasterTable INNER JOIN " + detail + " AS DetailTable ON MasterTable.InvId = DetailTable.InvId WHERE(MasterTable.VchDate BETWEEN  '" + escape(fdate) + "' AND  '" + escape(todate) + "') GROUP BY DetailTable.Category, DetailTable.ItemCode, DetailTable.ItemName", cloud, database);
            }
            return s;
        }

        /// <summary>
        /// Lists stock rows with nonzero QOH ordered by cost centre, category and code; the
        /// filtered branch takes CCName from tblCostCentre, the other from Stock itself.
        /// </summary>
        public SqlDataReader selectstockitemsummury(string cloud, string database,  string ccid)
        {
            SqlDataReader s;
            ccid = idList(ccid);
            if (ccid != "0")
            {
                s = read3("SELECT Category AS CATEGORY, C.CCName AS CCNAME, ItemCode AS ITEMCODE, ItemName AS ITEMNAME, Unit AS UNIT, Prate AS PRATE, SRate AS SRATE,Mrp AS MRP, QOH FROM Stock AS MasterTable  inner join tblCostCentre c on MasterTable.CCName = c.CCName and C.CCID in(" + ccid + ") WHERE (QOH <> 0) ORDER BY C.CCNAME, CATEGORY, ITEMCODE", cloud, database);
            }
            else
            {
                s = read3("SELECT Category AS CATEGORY, MasterTable.CCName AS CCNAME, ItemCode AS ITEMCODE, ItemName AS ITEMNAME, Unit AS UNIT, Prate AS PRATE, SRate AS SRATE,Mrp AS MRP, QOH FROM Stock AS MasterTable WHERE (QOH <> 0) ORDER BY MasterTable.CCNAME, CATEGORY, ITEMCODE", cloud, database);
            }
            return s;
        }

        /// <summary>
        /// The inner query unions six per-date blocks: sales (parentid 1), sales returns (3),
        /// purchases (2), purchase returns (4), and voucher receipts and payments (parentid 7 to
        /// 10, DrLID 3). Each block fills only its own columns and zeros the rest, so the outer
        /// sums count each figure once. TaxMode 'CASH' goes to the cash column; any other value
        /// counts as credit. BalanceAmt is cash in minus cash out, for example
        /// (1000+50+20+200)-(30+400+100)=740. The date range is applied outside, after grouping by
        /// date; the ccid branch only adds the ccid IN filter to every block.
        /// </summary>
        public SqlDataReader transaction(string fdate, string todate, string cloud,string database,string ccid)
        {
            SqlDataReader s;
            ccid = idList(ccid);
            if (ccid != "0")
            {
                s = read3("select   cast(round(sum (SALESCASH),2)as  NUMERIC(36,2)) as SALESCASH ,cast(round(SUM(SALESCREDIT),2)as  NUMERIC(36,2))  as SALESCREDIT, cast(round(sum(Salestotal),2)as  NUMERIC(36,2)) as Salestotal ,cast(round(Sum(QuickCash),2)as  NUMERIC(36,2)) as QuickCash1,cast(round(sum(SALESRETURNCASH),2)as  NUMERIC(36,2)) as SALESRETURNCASH  ,cast(round(SUM(SALESRETURNCREDIT),2)as  NUMERIC(36,2))  as SALESRETURNCREDIT,cast(round(sum(SALESRETURNtotal),2)as  NUMERIC(36,2)) as SALESRETURNtotal ,cast(round(sum(PURCHASECASH),2)as  NUMERIC(36,2))  as PURCHASECASH  ,cast(round(SUM(PURCHASECREDIT),2)as  NUMERIC(36,2))  as PURCHASECREDIT,cast(round(sum(PURCHASEtotal),2)as  NUMERIC(36,2)) as PURCHASEtotal ,cast(round(sum(PurchaseReturnCASH),2)as  NUMERIC(36,2))  as PurchaseReturnCASH  ,cast(round(SUM(PurchaseReturnCREDIT),2)as  NUMERIC(36,2))  as PurchaseReturnCREDIT,cast(round(sum(PurchaseReturntotal),2)as  NUMERIC(36,2)) as PurchaseReturntotal ,cast(round(sum(ReceiptAmt),2)as  NUMERIC(36,2)) as ReceiptAmt ,cast(round(Sum(PaymentAmt),2)as  NUMERIC(36,2)) as PaymentAmt ,cast(round(((sum (SALESCASH) + Sum(PurchaseReturnCASH)+sum(QuickCash)+sum(ReceiptAmt)) - (Sum(SALESRETURNCASH) + Sum(PURCHASECASH)+sum(PaymentAmt))),2)as  NUMERIC(36,2)) as BalanceAmt  from( select Invdate, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as SALESCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as SALESCREDIT, sum(BillAmt) as Salestotal , Sum(QuickcashReceipt) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal ,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal ,sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblsales I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where   I.CANCELLED = 0 and  T.parentid in (1) and ccid in(" + ccid + ") group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash,sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as SALESRETURNCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as SALESRETURNCREDIT, sum(BillAmt) as SALESRETURNtotal ,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal ,sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblsales I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where I.CANCELLED = 0 and  T.parentid in (3)  and ccid in(" + ccid + ") group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as PURCHASECASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as PURCHASECREDIT, sum(BillAmt) as PURCHASEtotal , sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblPurchase I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.CANCELLED = 0 and T.parentid in (2)  and ccid in(" + ccid + ") group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as PurchaseReturnCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as PurchaseReturnCREDIT, sum(BillAmt) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt  from tblPurchase I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.CANCELLED = 0 and  T.parentid in (4)  and ccid in(" + ccid + ") group by invdate union all select trdate as Invdate , sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal , Sum(AmountD) as ReceiptAmt ,0 as PaymentAmt  from tblVoucher I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.Optional=0  and I.DrLID = 3  and  T.parentid in (7,8,9,10)  and ccid in(" + ccid + ") group by trdate union all select trdate as Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal ,0 as ReceiptAmt ,Sum(AmountC) as PaymentAmt from tblVoucher I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.Optional= 0 and I.dRLID = 3 and  T.parentid in (7,8,9,10)  and ccid in(" + ccid + ") group by trdate) M  where m.invdate  between '" + escape(fdate) + "' and '" + escape(todate) + "'", cloud, database);
            }
            else
            {
                s = read3("select   cast(round(sum (SALESCASH),2)as  NUMERIC(36,2)) as SALESCASH ,cast(round(SUM(SALESCREDIT),2)as  NUMERIC(36,2))  as SALESCREDIT, cast(round(sum(Salestotal),2)as  NUMERIC(36,2)) as Salestotal ,cast(round(Sum(QuickCash),2)as  NUMERIC(36,2)) as QuickCash1,cast(round(sum(SALESRETURNCASH),2)as  NUMERIC(36,2)) as SALESRETURNCASH  ,cast(round(SUM(SALESRETURNCREDIT),2)as  NUMERIC(36,2))  as SALESRETURNCREDIT,cast(round(sum(SALESRETURNtotal),2)as  NUMERIC(36,2)) as SALESRETURNtotal ,cast(round(sum(PURCHASECASH),2)as  NUMERIC(36,2))  as PURCHASECASH  ,cast(round(SUM(PURCHASECREDIT),2)as  NUMERIC(36,2))  as PURCHASECREDIT,cast(round(sum(PURCHASEtotal),2)as  NUMERIC(36,2)) as PURCHASEtotal ,cast(round(sum(PurchaseReturnCASH),2)as  NUMERIC(36,2))  as PurchaseReturnCASH  ,cast(round(SUM(PurchaseReturnCREDIT),2)as  NUMERIC(36,2))  as PurchaseReturnCREDIT,cast(round(sum(PurchaseReturntotal),2)as  NUMERIC(36,2)) as PurchaseReturntotal ,cast(round(sum(ReceiptAmt),2)as  NUMERIC(36,2)) as ReceiptAmt ,cast(round(Sum(PaymentAmt),2)as  NUMERIC(36,2)) as PaymentAmt ,cast(round(((sum (SALESCASH) + Sum(PurchaseReturnCASH)+sum(QuickCash)+sum(ReceiptAmt)) - (Sum(SALESRETURNCASH) + Sum(PURCHASECASH)+sum(PaymentAmt))),2)as  NUMERIC(36,2)) as BalanceAmt  from( select Invdate, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as SALESCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as SALESCREDIT, sum(BillAmt) as Salestotal , Sum(QuickcashReceipt) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal ,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal ,sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblsales I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where   I.CANCELLED = 0 and  T.parentid in (1)  group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash,sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as SALESRETURNCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as SALESRETURNCREDIT, sum(BillAmt) as SALESRETURNtotal ,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal ,sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblsales I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where I.CANCELLED = 0 and  T.parentid in (3)   group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as PURCHASECASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as PURCHASECREDIT, sum(BillAmt) as PURCHASEtotal , sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt from tblPurchase I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.CANCELLED = 0 and T.parentid in (2)   group by invdate Union all select Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(Case When  TaxMode ='CASH' then BillAmt else 0 end)  as PurchaseReturnCASH  ,SUM(Case When  TaxMode <>'CASH' then BillAmt else 0 end)  as PurchaseReturnCREDIT, sum(BillAmt) as PurchaseReturntotal, 0 as ReceiptAmt,0 as PaymentAmt  from tblPurchase I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.CANCELLED = 0 and  T.parentid in (4)   group by invdate union all select trdate as Invdate , sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal , Sum(AmountD) as ReceiptAmt ,0 as PaymentAmt  from tblVoucher I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.Optional=0  and I.DrLID = 3  and  T.parentid in (7,8,9,10)   group by trdate union all select trdate as Invdate, sum(0)  as SALESCASH  ,SUM(0)  as SALESCREDIT, sum(0) as Salestotal , Sum(0) as QuickCash ,sum(0)  as SALESRETURNCASH  ,SUM(0)  as SALESRETURNCREDIT, sum(0) as SALESRETURNtotal,sum(0)  as PURCHASECASH  ,SUM(0)  as PURCHASECREDIT, sum(0) as PURCHASEtotal, sum(0)  as PurchaseReturnCASH  ,SUM(0)  as PurchaseReturnCREDIT, sum(0) as PurchaseReturntotal ,0 as ReceiptAmt ,Sum(AmountC) as PaymentAmt from tblVoucher I inner join tblVchType T on I.VchTypeID = T.vchtypeid    where  I.Optional= 0 and I.dRLID = 3 and  T.parentid in (7,8,9,10)   group by trdate) M  where m.invdate  between '" + escape(fdate) + "' and '" + escape(todate) + "'", cloud, database);
            }
            return s;
        }

        /// <summary>
        /// Like viewsale, but rounded to two decimals, with an optional cost-centre filter and
        /// labels cut to 20 characters. Grouping still uses the full VCHTYPE, so two types sharing
        /// their first 20 characters show as separate rows with identical labels.
        /// </summary>
        public SqlDataReader selectservicesummary(string cloud, string database, string fdate, string todate, string ccid)
        {
            SqlDataReader s;
            ccid = idList(ccid);
            if (ccid != "0")
            {
                s = read3("SELECT  left(MASTERTABLE.VCHTYPE,20) AS VCHTYPE,CAST(ROUND(SUM(MASTERTABLE.SERVICEAMOUNT),2)AS NUMERIC(36,2)) AS SERVICEAMOUNT,CAST(ROUND(SUM(MASTERTABLE.SALEAMOUNT),2)AS NUMERIC(36,2)) AS SALEAMOUNT,CAST(ROUND(SUM(MASTERTABLE.BILLAMT),2) AS NUMERIC(36,2)) AS BILLAMT from Sales as MasterTable inner join tblCostCentre c on MasterTable.CCName = c.CCName   Where  MasterTable.VchDate between '" + escape(fdate) + "' and '" + escape(todate) + "' and C.CCID in(" + ccid + ")  GROUP BY MASTERTABLE.VCHTYPE", cloud, database);
            }
            else
            {
                s = read3("SELECT  left(MASTERTABLE.VCHTYPE,20) AS VCHTYPE,CAST(ROUND(SUM(MASTERTABLE.SERVICEAMOUNT),2)AS NUMERIC(36,2)) AS SERVICEAMOUNT,CAST(ROUND(SUM(MASTERTABLE.SALEAMOUNT),2)AS NUMERIC(36,2)) AS SALEAMOUNT,CAST(ROUND(SUM(MASTERTABLE.BILLAMT),2) AS NUMERIC(36,2)) AS BILLAMT from Sales as MasterTable   Where  MasterTable.VchDate between '" + escape(fdate) + "' and '" + escape(todate) + "'   GROUP BY MASTERTABLE.VCHTYPE", cloud, database);
            }
            return s;
        }

        /// <summary>
        /// Only reads the single INTIMPLEMENTINGSTATECODE setting; nothing is inserted.
        /// </summary>
        public SqlDataReader InsertStatecode(string cloud, string code)
        {
            return read3("SELECT KeyName, ValueName, ID FROM tblAppSettings WHERE(KeyName = 'INTIMPLEMENTINGSTATECODE')", cloud, code);
        }

        /// <summary>
        /// Lists ledgers with AccountgroupID 10, except LIDs 47 and 48, with their AmountD minus
        /// AmountC balance from vouchers dated strictly before todate. Rows are dropped only when
        /// the balance rounds to zero at four decimals, so 0.00004 is dropped while 0.004 is kept
        /// and shown as 0.00.
        /// </summary>
        public SqlDataReader debits(string todate, string cloud, string database)
        {
            return read3("Select LID,lAliasName as LedgerCode,Lname as LedgerName,Phone,MobileNo,cast(round(Sum(AmountD-Amountc),2)as  NUMERIC(36,2)) as Amount from tblVoucher,tblLedger where  LID not in(47,48) and TrDate < '" + escape(todate) + "' and   tblVoucher.drlid= tblLedger.LID  and optional = 0 and AccountgroupID=10  group By lAliasName,Lname,LID,Phone,MobileNo having round(Sum(AmountD-Amountc),4) <>0 order by lAliasName",cloud,database);
        }

        /// <summary>
        /// Returns every application setting row with all columns.
        /// </summary>
        public SqlDataReader viewAppSettings(string cloud,string code)
        {
            return read3("select * from tblAppSettings",cloud,code);
        }

        /// <summary>
        /// The left join keeps sales whose LedgerId has no ledger row, with a null LName. Style 103
        /// formats the date as dd/mm/yyyy, and the newest InvNo comes first.
        /// </summary>
        public SqlDataReader viewonlinesale(string cloud,string code,string ccid)
        {
            return read3("select InvNo,convert(varchar(10),InvDate,103)as Date,BillAmt,LName,LedgerId,MOP from tblAndroidSales s left join tblLedger l on s.LedgerId=l.LID where ccid="+idList(ccid)+" order by InvNo desc",cloud,code);
        }
        /// <summary>
        /// BillAmt is qty times rate for each row, so an order spread over several rows is listed
        /// once per row, not as a total.
        /// </summary>
        public SqlDataReader viewonlineorder(string cloud, string code)
        {
            return read3("select orderno as InvNo,convert(varchar(10),date,103)as Date,qty*rate as BillAmt,tblledger.lname as Lname,tblOrderAndtest.LID as LedgerID from tblOrderAndtest left outer join tblledger on tblOrderAndtest.lid=tblledger.lid order by orderno desc", cloud, code);
        }
        /// <summary>
        /// The invoice number is bound as a SqlParameter instead of being spliced into the text.
        /// The inner joins drop item lines whose ItemId has no row in tblItemMaster.
        /// </summary>
        public SqlDataReader viewonlinesalesItem(string cloud, string code,string orderno)
        {
            return read3("select tblAndroidSales.CashDiscount as CashDiscount,tblAndroidSalesItem.ItemID as ItemId,ItemName,Qty,Rate,TaxPer,TaxAmount,BatchCode,OriginalRate,ItemDiscountPer,tblAndroidSalesItem.Discount as ItemDiscountAmt,RateInclusive,SRate,ITaxableAmount,INetAmount,tblAndroidSalesItem.TaxClassID,CGSTTaxPer,CGSTTaxAmt,SGSTTaxPer,SGSTTaxAmt,IGSTTaxPer,IGSTTaxAmt,tblAndroidSales.LedgerID as LID,tblAndroidSalesItem.Amount as Amount from tblAndroidSales  INNER JOIN tblAndroidSalesItem  ON tblAndroidSales.InvId = tblAndroidSalesItem.InvID INNER JOIN tblItemMaster  ON tblAndroidSalesItem.ItemId = tblItemMaster.ItemID where tblAndroidSales.InvNo=@InvNo", cloud, code, new SqlParameter("@InvNo", orderno));
        }
       

       
       

        /// <summary>
        /// A new empty list is created with each bll instance and is not shared between instances.
        /// </summary>
        public List<ItemSummaryModel>itemSummaryList = new List<ItemSummaryModel>();

    }
}
