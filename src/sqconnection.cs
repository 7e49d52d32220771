/*
 * Keeps local sales data in a SQLite file named cloud.db3 in the user's documents folder and
 * uploads it to a SQL Server database. All methods share one SqliteConnection field, each opening
 * it for its own statements and closing it again, so the methods have to run one at a time. sync
 * reads queued item lines joined to their invoices and writes each invoice to tblAndroidSales and
 * tblAndroidSalesItem in its own server transaction. It then deletes the uploaded invoices locally
 * and calls maxorderno to store the last part of each invoice number in vouchertable. The
 * remaining methods read single settings or batchcode lists from local tables.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Android.Views.InputMethods;
using SQLite;

namespace EVSAVEL
{
    class sqconnection
    {
        /// <summary>
        /// Computed once for the type, so every instance, and the sqlite-net connections in sync
        /// and maxorderno, point at the same file.
        /// </summary>
        static string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "cloud.db3");
        /// <summary>
        /// Each instance creates this connection unopened. Each method opens and closes it around
        /// its own statements.
        /// </summary>
        Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + dbPath);
        bool exists = File.Exists(dbPath);
        bll obj = new bll();
        public List<ItemSummaryModel> itemSummaryList = new List<ItemSummaryModel>();
        /// <summary>
        /// Returns 1 only when a TABLEAPPSETTINGS row has KeyName exactly "BLNBATCHCODE" and
        /// ValueName exactly "1". A missing row, any other value, or an error before such a row is
        /// read gives 0. If several rows match, one "1" is enough, because nothing resets the value
        /// to 0.
        /// </summary>
        public int getblnbatchcode()
        {
         
            // Close does nothing on a connection that is already closed, so closing first lets
            // Open succeed even when an earlier call left it open.
            connection.Close();
            connection.Open();
            Mono.Data.Sqlite.SqliteCommand dbcmd = new Mono.Data.Sqlite.SqliteCommand(connection);
            // The transaction wraps only a read. On both paths it is committed or rolled back and
            // disposed before the connection closes.
            Mono.Data.Sqlite.SqliteTransaction sqlTrans = connection.BeginTransaction();
            string txt = string.Empty;
            int blnbatchcode = 0;
            try
            {

                dbcmd.CommandText = "SELECT * from TABLEAPPSETTINGS";
                Mono.Data.Sqlite.SqliteDataReader reader = dbcmd.ExecuteReader();

                while (reader.Read())
                {

                    txt = reader["KeyName"].ToString();

                    if (reader["KeyName"].ToString() == "BLNBATCHCODE")
                    {
                        if (reader["ValueName"].ToString() == "1")
                        {
                            blnbatchcode = 1;
                         
                        }
                    }
                  

                }
                sqlTrans.Commit();
                sqlTrans.Dispose();
                connection.Close();

            }
            catch (Exception ex)
            {
                txt = ex.Message;
                sqlTrans.Rollback();
                sqlTrans.Dispose();
                connection.Close();
                
            }
            return blnbatchcode;
        }
        /// <summary>
        /// Uploads every locally queued invoice. Returns "sync done" followed by the uploaded
        /// invoice numbers, or an error text. cloud and code choose the server and database, and
        /// user fills UserName on each uploaded invoice.
        /// </summary>
        public string sync(string cloud, string code, string VchID, string user)
        {
            try
            {
                string invoicestatus = "";
                List<string> stringList = new List<string>();
                var Database = new SQLiteConnection(dbPath, false);
                using (var cmd = connection.CreateCommand())
                {
              
                    connection.Close();
                    connection.Open();
                    // Each result row is one item line with its invoice's header columns repeated.
                    // Ordering by InvID keeps an invoice's lines together, which the loop relies
                    // on to find where one invoice ends. Lines whose InvID has no TABLESALES row
                    // are dropped by the join.
                    cmd.CommandText =           
                      "select s._Id as sinvid,s.InvNo as InvNo,s.AutoNum as AutoNum,s.InvDate as InvDate,s.VchType as VchType,s.LedgerID as LedgerID,s.TaxAmt as TaxAmt,s.GrossAmt as GrossAmt,s.BillAmt as BillAmt,s.TaxMode as TaxMode,s.PartyGSTIN as PartyGSTIN,MOP,PrimaryCCIDS,TaxableAmt,CashDiscount,si.InvID as siinvid,si.InvNo as siinvno,ItemId,ItemName,Qty,Rate,TaxPer,TaxAmount,Amount,BatchCode,OriginalRate,ItemDiscountPer,ItemDiscountAmt,RateInclusive,SRate,ITaxableAmount,INetAmount,TaxClassID,LID " +
                     "from TABLESALES as s , TABLESALESITEMTOSYNC as si " +
                     "where s._Id=si.InvID order by si.InvID " ;

                    Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();
                                
                    // invid holds the local _Id of the invoice whose header was last inserted on
                    // the server. It starts at -1, which no sinvid matches, so the first row
                    // always starts an invoice.
                    int invid = -1;

                    // A null cloud or code becomes an empty server or database name here.
                    SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder();
                    conBuilder.DataSource = cloud ?? string.Empty;
                    conBuilder.InitialCatalog = code ?? string.Empty;
                    conBuilder.UserID = "sa";
                    conBuilder.Password = "YOUR_DB_PASSWORD";
                    string conStr = conBuilder.ConnectionString;

                    using SqlConnection con = new SqlConnection(conStr);
                    con.Open();
                                
                    SqlTransaction transaction;
                    SqlCommand cmd1 = con.CreateCommand();
                    // This transaction is begun and committed straight away, so the variable is
                    // assigned before the loop. No statement runs in it.
                    transaction = con.BeginTransaction();
                    transaction.Commit();
                    // blntrans is true while a server transaction for the current invoice is open.
                    // invno and vchtype hold the invoice number and voucher type of the last line
                    // that uploaded successfully.
                    bool blntrans = false;
                    string invno = "";
                    string vchtype = "";
                    // invidm is the server-side InvId of the current invoice. It keeps its value
                    // between invoices until the next max query replaces it.
                    double invidm = 0;
                    while (reader.Read())
                    {
                                    
                        // A change in sinvid marks the first line of a new invoice. The two ids
                        // are compared as strings.
                        if (reader["sinvid"].ToString() != invid.ToString())
                        {
                            try
                            {

                                // invno is set only after an item insert succeeds and is cleared
                                // on any rollback and once queued. So only invoices that actually
                                // reached the server are queued for local deletion, each once.
                                if (invno != "")
                                {
                                    // Queued as "InvNo@VchType@_Id" and split again on '@' below.
                                    // Example: "S-12@3@7" becomes invoice "S-12", voucher type
                                    // "3" and local invoice 7, which invid still holds here.
                                    stringList.Add(invno + "@" + vchtype + "@" + invid);
                                    invoicestatus = invoicestatus + invno;
                                    invno = "";
                                }
                                      
                                // The previous invoice's transaction is committed only at this
                                // point, after it was queued. Each invoice therefore commits
                                // separately, and a later failure cannot undo it.
                                if (blntrans)
                                {
                                    transaction.Commit();

                                }

                                transaction = con.BeginTransaction();
                                cmd1.Transaction = transaction;
                                blntrans = true;

                                // The next server id is one above the current maximum, or 1 on an
                                // empty table. With a maximum of 41, the new invoice and all its
                                // lines get 42. The value is read inside the new invoice's
                                // transaction.
                                cmd1.CommandText = "select isnull(max(InvId)+1,1) as invd from tblANdroidsales ";

                                SqlDataReader dr = cmd1.ExecuteReader();
                                while (dr.Read())
                                {
                                    if (dr["invd"].ToString() != "")
                                    {
                                        invidm = Convert.ToDouble(dr["invd"].ToString());
                                    }

                                }
                                dr.Close();
                                dr.Dispose();
                                // Fallback so that the first invoice never uses 0 if the query
                                // gave no value.
                                if (invidm == 0)
                                {
                                    invidm = 1;

                                }


                                string dateString = reader["InvDate"].ToString();

                                string autonum = reader["AutoNum"].ToString();


                                // Some parameters fill several columns: @TaxableAmt fills GrossAmt
                                // and Amount, @BillAmt fills BillAmt, SaleAmount and NetAmount,
                                // and @VchType fills VchType and VchTypeID. COMPUTERNAME and
                                // SalesMan are fixed literals.
                                cmd1.CommandText = " insert into tblAndroidSales(InvId,InvNo,AutoNum,InvDate,VchType,LedgerID,TaxAmt,BillAmt,PartyGSTIN,MOP,TaxType,"
                                                + "GrossAmt,COMPUTERNAME,SalesMan,UserName,VchTypeID,SaleAmount,Amount,NetAmount,CashDiscount,CCID)"
                                                + "VALUES (@InvId,@InvNo,@AutoNum,@InvDate,@VchType,@LedgerID,@TaxAmt,@BillAmt,@PartyGSTIN,@MOP,@TaxType,"
                                                + "@TaxableAmt,'Mobile','SALES MAN',@UserName,@VchType,@BillAmt,@TaxableAmt,@BillAmt,@CashDiscount,@CCID) ";
                                // Every value is passed as a string, so SQL Server converts each
                                // one to its column's type. A value it cannot convert fails the
                                // insert and goes to the catch below.
                                cmd1.Parameters.Clear();
                                cmd1.Parameters.AddWithValue("@InvId", invidm);
                                cmd1.Parameters.AddWithValue("@InvNo", reader["InvNo"].ToString());
                                cmd1.Parameters.AddWithValue("@AutoNum", reader["AutoNum"].ToString());
                                // InvDate is parsed with the current culture and sent again as
                                // day, abbreviated month name, year and 24-hour time. Text that
                                // does not parse throws, and this invoice's header is skipped.
                                cmd1.Parameters.AddWithValue("@InvDate", Convert.ToDateTime(dateString.ToString()).ToString("dd-MMM-yyyy HH:mm:ss"));
                                cmd1.Parameters.AddWithValue("@VchType", reader["VchType"].ToString());
                                cmd1.Parameters.AddWithValue("@LedgerID", reader["LedgerID"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxAmt", reader["TaxAmt"].ToString());
                                cmd1.Parameters.AddWithValue("@BillAmt", reader["BillAmt"].ToString());
                                cmd1.Parameters.AddWithValue("@PartyGSTIN", reader["PartyGSTIN"].ToString());
                                cmd1.Parameters.AddWithValue("@MOP", reader["MOP"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxType", reader["TaxMode"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxableAmt", reader["TaxableAmt"].ToString());
                                cmd1.Parameters.AddWithValue("@UserName", user.ToString());
                                cmd1.Parameters.AddWithValue("@CashDiscount", reader["CashDiscount"].ToString());
                                cmd1.Parameters.AddWithValue("@CCID", reader["PrimaryCCIDS"].ToString());
                                cmd1.ExecuteNonQuery();



                                // invid moves to this invoice only after its header insert
                                // succeeds, so the invoice's remaining lines go to the item insert
                                // below.
                                invid = Convert.ToInt32(reader["sinvid"].ToString());

                                       

                            }
                            catch (Exception ex)
                            {
                                var err = ex.Message;

                                // On a header failure the transaction is rolled back and invid
                                // keeps its old value. The next line of the same invoice is
                                // therefore treated as a new invoice, and its header insert is
                                // tried again.
                                if (blntrans)
                                {
                                    transaction.Rollback();
                                    blntrans = false;

                                }


                            }




                        }



                        // Item lines are written only while the current invoice's transaction is
                        // open. After a rollback, the remaining lines of that invoice fall through
                        // to the else branch and are not sent.
                        if (blntrans)
                        {


                            
                            try
                            {
                                cmd1.CommandText =
                            "insert into tblAndroidSalesItem(InvID, ItemId, Qty, Rate, TaxPer, TaxAmount, Amount, BatchCode, OriginalRate, "
                            + " ItemDiscountPer, IRateDiscount, RateInclusive,  ITaxableAmount, INetAmount, TaxClassID) "
                            + " VALUES (@InvID,@ItemId,@Qty,@Rate,@TaxPer,@TaxAmount,@Amount,@BatchCode,@OriginalRate,"
                            + "@ItemDiscountPer,@IRateDiscount,@RateInclusive,@ITaxableAmount,@INetAmount,@TaxClassID) ";
                                cmd1.Parameters.Clear();
                                // Every line is tied to the server InvId chosen for its invoice,
                                // not to the local id.
                                cmd1.Parameters.AddWithValue("@InvID", invidm);
                                cmd1.Parameters.AddWithValue("@ItemId", reader["ItemId"].ToString());
                                cmd1.Parameters.AddWithValue("@Qty", reader["Qty"].ToString());
                                cmd1.Parameters.AddWithValue("@Rate", reader["Rate"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxPer", reader["TaxPer"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxAmount", reader["TaxAmount"].ToString());
                                cmd1.Parameters.AddWithValue("@Amount", reader["Amount"].ToString());
                                cmd1.Parameters.AddWithValue("@BatchCode", reader["BatchCode"].ToString());
                                cmd1.Parameters.AddWithValue("@OriginalRate", reader["OriginalRate"].ToString());
                                cmd1.Parameters.AddWithValue("@ItemDiscountPer", reader["ItemDiscountPer"].ToString());
                                cmd1.Parameters.AddWithValue("@IRateDiscount", reader["ItemDiscountAmt"].ToString());
                                cmd1.Parameters.AddWithValue("@RateInclusive", reader["RateInclusive"].ToString());
                                cmd1.Parameters.AddWithValue("@ITaxableAmount", reader["ITaxableAmount"].ToString());
                                cmd1.Parameters.AddWithValue("@INetAmount", reader["INetAmount"].ToString());
                                cmd1.Parameters.AddWithValue("@TaxClassID", reader["TaxClassID"].ToString());

                                cmd1.ExecuteNonQuery();

                                // Setting invno after each successful line marks the invoice as
                                // uploaded, and that is what queues it for local deletion.
                                invno = reader["InvNo"].ToString();
                                vchtype = reader["VchType"].ToString();
                            }
                            catch (Exception ex)
                            {
                                var err = ex.Message; 
                                // One failed line rolls back the whole invoice on the server,
                                // including the header and earlier lines. Clearing invno keeps the
                                // invoice out of the deletion queue, so its local rows stay for a
                                // later sync.
                                transaction.Rollback();
                                blntrans = false;
                                 invno = "";
                                vchtype = "";
                                 
                            }
                            


                        }
                        else
                        {
                            if (blntrans)
                            {
                                transaction.Rollback();
                                blntrans = false;
                                invno = "";
                                vchtype = "";
                            }


                        }




                    }
                    // The last invoice has no following row to trigger its commit, so it is
                    // committed here.
                    if (blntrans)
                    {
                        transaction.Commit();
                        blntrans = false;
                    }
                                
                    // The last invoice is also queued here, since queueing normally happens only
                    // when the next invoice starts.
                    if (invno != "")
                    {
                        stringList.Add(invno + "@" + vchtype + "@" + invid);
                        invoicestatus = invoicestatus + invno;

                    }

                    // Closing the connection also ends the select reader. Each delete below opens
                    // the connection again.
                    connection.Close();

                    // Deletions start only after every invoice has been sent, so an exception that
                    // escapes the upload loop removes no local rows.
                    for (int i = 0; i < stringList.Count; i++)
                    {

                        string entry = stringList[i].ToString();
                        string[] strValue = entry.Split('@');
                        String uploadedInvNo = strValue[0];
                        String uploadedVchType = strValue[1];
                        using (var cmd2 = connection.CreateCommand())
                        {

                            // Local rows are deleted by the uploaded invoice's _Id, not by InvNo,
                            // so another local invoice with the same InvNo stays until it is
                            // uploaded itself.
                            cmd2.CommandText = "delete from TABLESALES where _Id=@InvID";
                            cmd2.Parameters.AddWithValue("@InvID", strValue[2]);

                            connection.Close();
                            connection.Open();
                            // ExecuteReader runs the delete when it is called, and the returned
                            // reader is never read.
                            Mono.Data.Sqlite.SqliteDataReader ddr = cmd2.ExecuteReader();
                            cmd2.Dispose();
                            connection.Close();

                        }
                        using (var cmd3 = connection.CreateCommand())
                        {
                            connection.Open();
                            // The invoice's queued lines are removed by the same local _Id that
                            // the join matched to InvID.
                            cmd3.CommandText = "delete from TABLESALESITEMTOSYNC where InvID=@InvID";
                            cmd3.Parameters.AddWithValue("@InvID", strValue[2]);

                            Mono.Data.Sqlite.SqliteDataReader ddr = cmd3.ExecuteReader();
                            cmd3.Dispose();
                            connection.Close();

                        }
                        // The voucher type is passed as maxorderno's VchID parameter, and the
                        // message maxorderno returns is ignored here.
                        maxorderno(uploadedInvNo, uploadedVchType);
                    }
                }

                connection.Close();
                // invoicestatus joins the invoice numbers with no separator, so uploading S-12 and
                // S-13 returns "sync doneS-12S-13".
                return "sync done" + invoicestatus;

            }


            catch (Exception ex)
            {
                string message = ex.Message;
                connection.Close();
                connection.Dispose();
                // Messages are matched as exact strings, so only these two errors get their own
                // text. Any other error's message is returned unchanged.
                if (message == "SQLite error\r\nno such table: OrderTable")
                {
                    return "You are having an empty cart";                    
                }
                else if (message == "Could not find stored procedure 'sp_sync'.")
                {
                    return "Please Update New InventoryBiz Exe And Update Database";                   
                }
                else
                {
                    return message.ToString();           
                }

              
            }


        }
        /// <summary>
        /// Stores the last '-'-separated part of an invoice number as the voucher's orderno and
        /// also in variables.Orderno. Returns an empty string on success or the exception message.
        /// For example, "INV-2-045" leaves "045", which passes the Int16 check and is written as
        /// the text "045".
        /// </summary>
        public string maxorderno(string no, string VchID)
        {
            var Database = new SQLiteConnection(dbPath, false);
            try
            {
                string orderno = no;
                string[] s = orderno.Split('-');

                // The loop overwrites orderno on every pass, so only the final segment remains. A
                // number with no '-' is kept whole.
                foreach (string number in s)
                {
                    orderno = number.ToString();
                }
                variables.Orderno = orderno;
                // Convert.ToInt16 throws on non-numeric text or on values outside -32768 to 32767.
                // The catch then returns the message and vouchertable is not updated, although
                // variables.Orderno has already been set.
                if (Convert.ToInt16(orderno) < Convert.ToInt16(variables.Orderno))
                {
                    orderno = (Convert.ToInt16(variables.Orderno) + 1).ToString();
                }
                using (var cmd = connection.CreateCommand())
                {
                    // Open is called without a Close first, so the shared connection must be
                    // closed on entry. sync closes it before each call.
                    connection.Open();
                    cmd.CommandText = "update vouchertable set orderno=@orderno where VchID=@VchID";
                    cmd.Parameters.AddWithValue("@orderno", orderno.ToString());
                    cmd.Parameters.AddWithValue("@VchID", VchID);

                    Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();

                }

            }
            catch (Exception ex)
            {

                string message = ex.Message;

                return message.ToString();
            }
            return "";


        }
        /// <summary>
        /// Returns the INTIMPLEMENTINGSTATECODE setting parsed as a 16-bit integer, or 0 when the
        /// key is missing. With duplicate keys the last row read wins. A value that does not parse
        /// throws, and the method then returns whatever value was stored before.
        /// </summary>
        public int getstatecode()
        {

            int statecode = 0;
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    // Like maxorderno, this opens the connection without closing it first, so the
                    // connection must be closed when the method is called.
                    connection.Open();
                    cmd.CommandText = "SELECT * from TABLEAPPSETTINGS";
                    Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {

                        string txt = reader["KeyName"].ToString();

                        if (reader["KeyName"].ToString() == "INTIMPLEMENTINGSTATECODE")
                        {

                            statecode = Convert.ToInt16(reader["ValueName"].ToString());

                        }


                    }
                    cmd.Dispose();
                    connection.Close();

                }


            }
            catch (Exception ex)
            {
                string txt = ex.Message;

            }
            return statecode;
        }
       
      

        /// <summary>
        /// Shared result list: getbatchcode and getcompanycode both clear and refill this same
        /// object and return it. A list a caller kept from an earlier call therefore changes on the
        /// next call.
        /// </summary>
        public List<spinnerdata> sdata = new List<spinnerdata>();
        /// <summary>
        /// Lists the batchcode values stored for one itemid, with each row's _id as the Id. itemid
        /// is concatenated into the SQL as its decimal digits.
        /// </summary>
        public  List<spinnerdata> getbatchcode(int itemid)
        {
            connection.Close();
            connection.Open();
            Mono.Data.Sqlite.SqliteCommand dbcmd = new Mono.Data.Sqlite.SqliteCommand(connection);
            Mono.Data.Sqlite.SqliteTransaction sqlTrans = connection.BeginTransaction();
            try
            {


                dbcmd.CommandText = "SELECT _id,batchcode from TABLEVWSTOCKQTY where itemid=" + itemid + "";
                Mono.Data.Sqlite.SqliteDataReader reader = dbcmd.ExecuteReader();
                sdata.Clear();
                while (reader.Read())
                {
                   

                    // Convert.ToInt16 throws for an _id above 32767. The catch then rolls back,
                    // and the rows added before that point are still returned.
                    sdata.Add(new spinnerdata { Name = reader["batchcode"].ToString(), Id = Convert.ToInt16(reader["_id"].ToString()) });
                   
                }


                sqlTrans.Commit();
                sqlTrans.Dispose();
                connection.Close();

            }
            catch (Exception ex)
            {
                string txt = ex.Message;
                sqlTrans.Rollback();
                sqlTrans.Dispose();
                connection.Close();

            }
            return sdata;
        }


        /// <summary>
        /// Runs the same query as getbatchcode into the same sdata list, but without a transaction
        /// and without closing the connection first.
        /// </summary>
        public List<spinnerdata> getcompanycode(int itemid)
        {

            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT _id,batchcode from TABLEVWSTOCKQTY where itemid=" + itemid + "";
                    Mono.Data.Sqlite.SqliteDataReader reader = cmd.ExecuteReader();
                    sdata.Clear();
                    while (reader.Read())
                    {


                        sdata.Add(new spinnerdata { Name = reader["batchcode"].ToString(), Id = Convert.ToInt16(reader["_id"].ToString()) });

                    }

                    cmd.Dispose();
                    connection.Close();

                }


            }
            catch (Exception ex)
            {
                string txt = ex.Message;

            }
            return sdata;



        }

       



    }
}
