/*
 * Shows the cart lines of one ledger for a sales voucher, totals them on screen, and on save turns
 * them into a stored invoice with stock and voucher-number updates, followed by an attempted sync
 * and an optional Bluetooth receipt. OnCreate reads session values from variables and the Intent
 * extras, calls ordernofn to put the next invoice number in txtOrderNo, then getCartItems fills
 * the parallel lists CartViewModels and salesitemsync and adds each line into the decimal total
 * fields. Saving runs btnSave_Click, addorder, ordernofn again and SaveTrans, which makes its
 * inserts, deletes and updates inside one SQLite transaction before the print prompt. Printing
 * goes through print, which has getPrintItem fill printBuilder from salesitemsync and the totals,
 * then writes that text over an RFCOMM socket. Most methods share the one connection field and
 * close and reopen it before use, and a syncsale extra of "1" or "2" turns the screen into a
 * read-only view of an existing invoice.
 */
#region Imports
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Text;
using Java.Util;
using Mono.Data.Sqlite;
using System.Threading;
using Android.Bluetooth;
using Android.Net;
using SQLite;
using System.Text;
using Android.Renderscripts;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using System.Linq;
using Java.Math;

#endregion

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERPCONNECT")]
    public class viewcartlistactivity : Activity
    {
        #region Class Level Declarations

        /// <summary>
        /// The Mono.Data.Sqlite connection below and the sqlite-net SQLiteConnection objects
        /// created inside methods all point at this one cloud.db3 file in the app's personal
        /// documents folder, so they read and write the same tables.
        /// </summary>
        private static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "cloud.db3");

        private TextView txtsgst;
        private TextView txtcgst;
        private TextView txtigst;
        private TextView txtcess;
        decimal rate = 0;
        /// <summary>
        /// The total fields start at zero for each activity instance, and getCartItems only adds to
        /// them; nothing here resets them, so they hold the sums of the lines loaded in OnCreate.
        /// SaveTrans writes them into the invoice header, and getPrintItem prints taxable and tax
        /// straight from them.
        /// </summary>
        decimal totalgross = 0;
        decimal totalRateDisc = 0;
        decimal totalsgst = 0;
        /// <summary>
        /// The three GST totals are filled only from the online lines read when syncsale is "1";
        /// the local branches of getCartItems leave them at zero.
        /// </summary>
        decimal totalcgst = 0;
        decimal totaligst = 0;
        decimal totaltaxable = 0;
        decimal totaltax = 0;
        /// <summary>
        /// Sum of each line's INetAmount before any cash discount. The screen subtracts the typed
        /// discount from it, but the field keeps the raw sum, which SaveTrans stores as BillAmt.
        /// </summary>
        decimal totalNetAmt = 0;
        decimal totalsaleAmt = 0;
        decimal totalSalesitem = 0;
        /// <summary>
        /// Next invoice number without its prefix, set by ordernofn and shown in the toast when the
        /// user declines printing.
        /// </summary>
        int orderno = 0;
        /// <summary>
        /// Primary key of the TABLESALES row that SaveTrans inserts, read back by invoice number;
        /// it becomes InvID on each stored line and is the key DeletEntry deletes by.
        /// </summary>
        int invid = 0;
        /// <summary>
        /// Progress marker for SaveTrans: 1 once the header id is read, 2 after all lines are
        /// inserted, 3 after commit and 4 once a connected network lets the call on sq be made; the
        /// print prompt appears only at 3 or above.
        /// </summary>
        int syncstatus = 0;
        /// <summary>
        /// click is compared with null in ls_ItemClick and with "0" in getCartItems; those
        /// comparisons choose between opening a line for editing and the OrderTable or TABLESALES
        /// join queries.
        /// </summary>
        private string code, cloud, cid, LID, edit, click;
        private string VchID, stateid;
        /// <summary>
        /// partygstin starts as the Intent extra, but getcompanydetails overwrites it, together
        /// with partyaddress and partyphone, whenever a customertable row matches LID before a
        /// receipt is built.
        /// </summary>
        private string partygstin, syncsale, dt, PIN, Address, companystate,phone,compaystatecode,companyname,TaxNo,partyaddress,partystate,partyphone;
        /// <summary>
        /// CartViewModels and salesitemsync get one entry each per row in the same loop of
        /// getCartItems. The first backs the list view, item clicks and the saved line rows; the
        /// second feeds the receipt builders. addorder refuses to save when their counts differ,
        /// and SaveTrans clears only CartViewModels, so a receipt can still be printed after
        /// saving.
        /// </summary>
        private List<CartViewModel> CartViewModels = new List<CartViewModel>();
        private List<slaesitemsyncclass> salesitemsync = new List<slaesitemsyncclass>();
        private ListView ls;
        private Button btnSave, btnCancel, btnAdd;
        private TextView txtOrderNo, txtCustomer, txtAmount;
        private TextView txtgross, txttotalrateDisc, txttaxable, txttax, txtNetAmt;
        private string id, user;
        /// <summary>
        /// Receipt text. print clears it and then getPrintItem appends to it; a receipt builder
        /// called without a clear first would add to the earlier text.
        /// </summary>
        public StringBuilder printBuilder = new StringBuilder();
        private string OrderNo,date;
        /// <summary>
        /// One connection shared by the methods here. Most users call Close and then Open before
        /// their command, because an earlier method may have left it either open or closed, and
        /// btnSave_Click disposes it once addorder returns.
        /// </summary>
        private SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        /// <summary>
        /// getCartItems uses obj to fetch the lines of an online invoice when syncsale is "1".
        /// </summary>
        private bll obj = new bll();
        private string strMOP;
        /// <summary>
        /// The three layouts are hidden together when syncsale is "1" or "2"; otherwise only idsave
        /// is explicitly made visible.
        /// </summary>
        private LinearLayout idsave, idmop, idspinnermop;
        /// <summary>
        /// Payment modes in spinner order; indexes 0, 1 and 2 match the SetSelection calls in
        /// OnCreate, and addorder, SaveTrans and getPrintItem read the chosen text back from the
        /// spinner.
        /// </summary>
        List<string> MOP = new List<string>();
        Spinner s;
        private EditText txtcashdisc;

        #endregion

        #region OnCreate
        /// <summary>
        /// Views are looked up before ordernofn and getCartItems run, because both write into them
        /// and getCartItems reads txtcashdisc. Session values come from variables and the rest from
        /// the launching Intent, whose Extras must be present or the first GetString call throws.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.addcart);
            ColorDrawable colorDrawable
                = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(colorDrawable);

            btnAdd = FindViewById<Button>(Resource.Id.btnadd);
            btnSave = FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = FindViewById<Button>(Resource.Id.btnPlus);
            idsave = FindViewById<LinearLayout>(Resource.Id.linearsaveView4);
            idmop = FindViewById<LinearLayout>(Resource.Id.linearsaveView3);
            idspinnermop = FindViewById<LinearLayout>(Resource.Id.linearsaveView2);
            txtCustomer = FindViewById<TextView>(Resource.Id.txtCname);
            txtAmount = FindViewById<TextView>(Resource.Id.txtRefNo);
            txtOrderNo = FindViewById<TextView>(Resource.Id.txttotalDisc);

            txtgross = FindViewById<TextView>(Resource.Id.txtgross);
            s = FindViewById<Spinner>(Resource.Id.spinner1);
            txttotalrateDisc = FindViewById<TextView>(Resource.Id.txttotalrateDisc);
            txttaxable = FindViewById<TextView>(Resource.Id.txttaxable);
            txttax = FindViewById<TextView>(Resource.Id.txttax);
            txtcgst = FindViewById<TextView>(Resource.Id.txtcgst);
            txtsgst = FindViewById<TextView>(Resource.Id.txtsgst);
            txtigst = FindViewById<TextView>(Resource.Id.txtigst);
            txtNetAmt = FindViewById<TextView>(Resource.Id.txtBillAmount);
            txtcashdisc = FindViewById<EditText>(Resource.Id.txtItemdisc);
            // These values are read from variables once here; reassigning variables later does not
            // change the fields, though a few methods still read variables directly, such as LID,
            // PrimaryCCIDS and LName.
            code = variables.code;
            id = variables.clientid;
            cloud = variables.cloudname;
            cid = variables.cid;
            LID = variables.LID;
            edit = Intent.Extras.GetString("edit");
            VchID = variables.VchID;
            user = variables.user;
                // OrderNo is the invoice number shown in read-only mode and the key for the
                // syncsale "2" and online line queries; read-only mode calls ToString on it, so
                // that mode needs this extra.
                OrderNo = Intent.Extras.GetString("OrderNo");
                stateid = variables.state.ToString();
            partygstin = Intent.Extras.GetString("partygstin");
            syncsale = Intent.Extras.GetString("syncsale");
            strMOP = Intent.Extras.GetString("MOP");
            dt = Intent.Extras.GetString("date");
            // ordernofn fills txtOrderNo with the next prefixed number and txtCustomer with the
            // ledger name; in read-only mode both are then replaced by the passed invoice number
            // and the name.
            ordernofn();
             // syncsale "1" and "2" open an existing invoice for viewing, so the save and
             // payment-mode layouts are hidden; any other value, including a missing extra, keeps
             // the editable cart.
             if ((syncsale == "1") || (syncsale == "2"))
            {
                    idsave.Visibility = ViewStates.Gone;
                    idspinnermop.Visibility = ViewStates.Gone;
                    idmop.Visibility = ViewStates.Gone;
                    txtOrderNo.Text = OrderNo.ToString();
                    txtCustomer.Text = variables.LName.ToString();
            }
            else
            {
                idsave.Visibility = ViewStates.Visible;
            }
            ls = FindViewById<ListView>(Resource.Id.listView1);
            
            // getCartItems appends to CartViewModels without clearing it, so the list is emptied
            // first.
            CartViewModels.Clear();
            // The adapter is given the CartViewModels field itself, and ls_ItemClick looks lines
            // up in that same field by the clicked position.
            ls.Adapter = new CartViewModelAdapter(this, Resource.Layout.cartnew, getCartItems());
            ls.ItemClick += ls_ItemClick;
            //Handle button click events  
            btnAdd.Click += btnAdd_Click;
            btnSave.Click += btnSave_Click;
            btnCancel.Click += btnCancel_Click;
            // The handler is attached after getCartItems has run, so the cash discount that
            // getCartItems writes into the box for an online invoice does not trigger it.
            txtcashdisc.TextChanged += txtcashdisc_TextChanged;
            ls.NestedScrollingEnabled = true;

           MOP.Add("CASH");
            MOP.Add("CREDIT");
            MOP.Add("CARD");

            syncsale = Intent.Extras.GetString("syncsale");
            var spinadapter = new ArrayAdapter(this, Resource.Layout.spinner, MOP);
            s.Adapter = spinadapter;

            // The MOP extra preselects the spinner; any other text, or no extra at all, leaves the
            // spinner on its first entry, CASH.
            if (strMOP == "CASH")
            {
                s.SetSelection(0);
            }
            else if (strMOP == "CREDIT")
            {
                s.SetSelection(1);
            }
            else if (strMOP == "CARD")
            {
                s.SetSelection(2);
            }
        }

        /// <summary>
        /// In read-only mode the back key finishes this screen and opens orderheadingactivity.
        /// </summary>
        public override void OnBackPressed()
        {
            if ((syncsale == "1") || (syncsale == "2"))
            {
                Intent intent = new Intent(this, typeof(orderheadingactivity));
                this.Finish();
                this.StartActivity(intent);
            }
            else
            {
                Intent intent = new Intent(this, typeof(columnarsalereportactivity));
            }
        }

        #endregion

        #region OnOptionsItemSelected
        /// <summary>
        /// The single menu entry gets item id 0, which OnOptionsItemSelected maps to print.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, 0, 0, "Print");
            return true;

        }
        /// <summary>
        /// Id 0 prints the receipt, the Home id finishes this screen and opens MainActivity, and
        /// any other id goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {

                case 0:

                    print();
                    return true;
                case Android.Resource.Id.Home:

                    Finish();
                    Intent intent1 = new Intent(this, typeof(MainActivity));
                    StartActivity(intent1);

                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// The net amount shows the loaded net minus the typed cash discount. For example, 500 with
        /// a discount of 20 shows 480.
        /// </summary>
        private void txtcashdisc_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // An empty box, or text that is not yet a number such as a lone "." or "-", leaves
            // the last net figure showing rather than resetting it to the total.
            if (decimal.TryParse(txtcashdisc.Text, out decimal cashdisc))
            {
                    // totalNetAmt itself is not changed here, so each edit subtracts from the
                    // loaded sum rather than from the figure shown before; typing 20 and then 25
                    // against a 500 total shows 480 and then 475.
                    txtNetAmt.Text = (totalNetAmt - cashdisc).ToString();
            }
        }

        /// <summary>
        /// Asks for confirmation first; Yes runs canc, which deletes the cart lines, while Cancel
        /// only closes the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle("EVSAVEL ERP CONNECT");
            builder.SetMessage("Are you sure you want to cancel the order?");
            builder.SetPositiveButton("Yes", (senderAlert, args) =>
            {
                canc();
            });

            builder.SetNegativeButton("Cancel", (senderAlert, args) =>
            {

            });

            Dialog diag = builder.Create();
            diag.Show();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The button is disabled at once so a second tap cannot start a second save; the
            // rejection and failure paths in addorder and SaveTrans, and both buttons of the print
            // dialog, turn it back on.
            btnSave.Enabled = false;
                addorder();
                // Dialog Show returns without waiting, so these lines run as soon as SaveTrans has
                // shown the print prompt, before the user answers it.
                connection.Close();
                connection.Dispose();
        }

        /// <summary>
        /// Goes back to category selection to add more items; the lines already in the cart table
        /// are not touched here, so the next visit to this screen loads them again.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(categoryactivity));
            intent.PutExtra("cid", cid);
            intent.PutExtra("VchID", VchID);
            intent.PutExtra("user", user);
            this.Finish();
            this.StartActivity(intent);
        }

        /// <summary>
        /// Opens cartactivity for the tapped line, passing its fields from CartViewModels as
        /// extras. Nothing happens in read-only mode or when click has a value.
        /// </summary>
        private void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            if ((syncsale != "1") && (syncsale != "2"))
            {
                if (click == null)
                {
                    Intent intent = new Intent(this, typeof(cartactivity));
                    var item = ls.GetItemAtPosition(e.Position);
                    var itemNo = CartViewModels[e.Position].id;
                    var _Id = CartViewModels[e.Position]._Id;

                    var qty = CartViewModels[e.Position].qty;
                    var nameOrId = CartViewModels[e.Position].Name;
                    var tax = CartViewModels[e.Position].TaxPer;
                    var rate = CartViewModels[e.Position].rate;
                    var taxclassid = CartViewModels[e.Position].TaxClassID;
                    var rinclusive = CartViewModels[e.Position].RateInclusive;
                    var lid = CartViewModels[e.Position].LID;
                    // Name is split at underscores and only the part before the first one goes out
                    // as ItemName, so "Soap_500g" is sent as "Soap"; nameOrId is then reused for
                    // the item id, which becomes the ItemID extra and the stock lookup key.
                    var SplitVals = nameOrId.Split('_');
                    nameOrId = CartViewModels[e.Position].itemid;
                    var name = SplitVals[0];

                    intent.PutExtra("cid", cid);
                    intent.PutExtra("RateInclusive", rinclusive);
                    intent.PutExtra("LID", lid);
                    intent.PutExtra("ItemNo", itemNo);
                    intent.PutExtra("ItemID", nameOrId);
                    intent.PutExtra("qty", qty);
                    intent.PutExtra("ItemName", name);
                    intent.PutExtra("edit", edit);
                    intent.PutExtra("tax", tax);
                    intent.PutExtra("rate", rate);
                    intent.PutExtra("editable", "false");
                    intent.PutExtra("taxclassid", taxclassid);
                    intent.PutExtra("_Id", _Id);
                    intent.PutExtra("ItemDiscountPer", CartViewModels[e.Position].ItemDiscountPer);
                    intent.PutExtra("BatchCode", CartViewModels[e.Position].Batchcode);

                    // The item's on-hand quantity at the voucher's cost centre goes to the edit
                    // screen as "QOD". If none match, the extra is absent.
                    using (var cmd = connection.CreateCommand())
                    {
                        // Close before Open resets the shared connection, whatever state an
                        // earlier method left it in.
                        connection.Close();
                        connection.Open();
                        cmd.CommandText = "SELECT qoh from TABLEVWSTOCKQTY where itemid=@itemid and ccid=@ccid";
                        cmd.Parameters.AddWithValue("@itemid", nameOrId);
                        cmd.Parameters.AddWithValue("@ccid", variables.PrimaryCCIDS);

                        SqliteDataReader reader = cmd.ExecuteReader();
                        // When several stock rows match, each one overwrites the extra and the
                        // value of the last row read is sent.
                        while (reader.Read())
                        {
                            intent.PutExtra("QOD", reader["qoh"].ToString());
                        }
                    }
                    // Finish comes before StartActivity, so this screen is not left on the back
                    // stack.
                    this.Finish();
                    this.StartActivity(intent);
                }
            }

        }

        /// <summary>
        /// Picks one query from VchID, click and syncsale, reads each row into both line lists,
        /// adds its amounts into the total fields and then writes the totals into the text views.
        /// The syncsale "1" path reads its lines through obj instead, together with GST splits and
        /// the stored cash discount. Any exception ends the load, closes the connection and returns
        /// the rows added so far, with no message to the user.
        /// </summary>
        List<CartViewModel> getCartItems()
        {
            try
            {
                SQLiteConnection conn = new SQLiteConnection(dbPath, false);

                var items = conn.Table<temptable>();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Close();
                    connection.Open();

                    // Voucher 14 reads from OrderTable joined to itemtable, or from temptable,
                    // instead of the sales tables.
                    if (VchID == "14")
                    {
                        if (click == "0")
                        {
                            cmd.CommandText = "SELECT o._Id,i.ItemName,o.Rate,o.qty,o.ItemID from  OrderTable o inner join itemtable i on o.ItemID=i.ItemID" +
                                " where o.LID=@LID and OrderNo=@OrderNo order by itemname";
                            cmd.Parameters.AddWithValue("@LID", LID);
                            cmd.Parameters.AddWithValue("@OrderNo", OrderNo);
                        }
                        else
                        {
                            cmd.CommandText = "SELECT _Id,ItemName,Rate,qty,ItemId from temptable where LID=@LID";
                            cmd.Parameters.AddWithValue("@LID", LID);
                        }
                    }
                    else
                    {
                        // For other vouchers, click "0" joins TABLESALES to TABLESALESITEM by
                        // invoice number, syncsale "2" reads the saved lines of invoice OrderNo,
                        // and otherwise the open cart in TABLESALESITEM for the ledger is read.
                        if (click == "0")
                        {
                            cmd.CommandText = "SELECT o._Id,i.ItemName,o.Rate,o.qty,o.ItemID from  TABLESALES o inner join TABLESALESITEM i on o.ItemID=i.ItemID" +
                                " where o.LID=@LID and OrderNo=@OrderNo order by itemname";
                            cmd.Parameters.AddWithValue("@LID", LID);
                            cmd.Parameters.AddWithValue("@OrderNo", OrderNo);
                        }
                        else if (syncsale == "2")
                        {
                            cmd.CommandText = "select _Id,ItemName,ItemId,Qty,Rate,INetAmount,TaxPer,TaxAmount,Amount,BatchCode,OriginalRate,ItemDiscountPer,ItemDiscountAmt,RateInclusive,SRate,ITaxableAmount,TaxClassID,LID from TABLESALESITEMTOSYNC where InvNo=@InvNo order by itemname";
                            cmd.Parameters.AddWithValue("@InvNo", OrderNo);
                        }
                        else
                        {
                            // This branch also runs for syncsale "1"; the command executes, but
                            // its rows are not read, because that mode takes its lines from obj
                            // below.
                            cmd.CommandText = "SELECT * from TABLESALESITEM where LID=@LID order by itemname";
                            cmd.Parameters.AddWithValue("@LID", variables.LID);
                        }

                    }

                    SqliteDataReader q = cmd.ExecuteReader();

                    // i numbers the lines from 1 and is passed as the first argument of both
                    // models, so both lists carry the same numbering.
                    int i = 0;

                    salesitemsync.Clear();
                    if (syncsale != "1")
                    {
                        while (q.Read())
                        {

                            i = i + 1;
                            salesitemsync.Add(new slaesitemsyncclass(i.ToString(),
                                                           q["ItemId"].ToString(), q["ItemName"].ToString(), q["Qty"].ToString(), q["Rate"].ToString(),
                                                           q["TaxPer"].ToString(), q["TaxAmount"].ToString(),
                                                           q["Amount"].ToString(), q["BatchCode"].ToString(), q["OriginalRate"].ToString(), q["ItemDiscountPer"].ToString(),
                                                           q["ItemDiscountAmt"].ToString(), q["RateInclusive"].ToString(), q["SRate"].ToString(), q["ITaxableAmount"].ToString(),
                                                           q["INetAmount"].ToString(),
                                                           q["TaxClassID"].ToString(), "", "",
                                                           "", "", "", "", q["LID"].ToString()));
                            CartViewModels.Add(new CartViewModel(i.ToString(),
                                                           q["ItemName"].ToString(), q["ItemId"].ToString(), q["Qty"].ToString(), q["Rate"].ToString(),
                                                           q["INetAmount"].ToString(), q["TaxPer"].ToString(),q["TaxAmount"].ToString(), q["OriginalRate"].ToString(), q["ItemDiscountPer"].ToString(),
                                                           q["ItemDiscountAmt"].ToString(), q["RateInclusive"].ToString(), q["SRate"].ToString(), q["ITaxableAmount"].ToString(), q["TaxClassID"].ToString(), q["LID"].ToString(),
                                                           q["Amount"].ToString(),
                                                           q["BatchCode"].ToString(), q["_Id"].ToString()));
                            // Gross adds OriginalRate once per line, not multiplied by quantity:
                            // two lines at 50 and 30 give 80 whatever their quantities.
                            totalgross = totalgross + Convert.ToDecimal(q["OriginalRate"].ToString());
                            // Only ItemDiscountAmt is checked for empty text; an empty value in
                            // any other summed column makes Convert.ToDecimal throw
                            // FormatException, which ends the load in the catch.
                            if (q["ItemDiscountAmt"].ToString() != "")
                            {
                                totalRateDisc = totalRateDisc + Convert.ToDecimal(q["ItemDiscountAmt"].ToString());
                            }
                            totaltaxable = totaltaxable + Convert.ToDecimal(q["ITaxableAmount"].ToString());
                            totaltax = totaltax + Convert.ToDecimal(q["TaxAmount"].ToString());
                            totalNetAmt = totalNetAmt + Convert.ToDecimal(q["INetAmount"].ToString());

                        }
                        txtgross.Text = totalgross.ToString();
                        txttotalrateDisc.Text = totalRateDisc.ToString();
                        txttaxable.Text = totaltaxable.ToString();
                        txttax.Text = totaltax.ToString();
                        // The shown net is the line sum less the discount box; an empty box makes
                        // Convert.ToDecimal throw FormatException, which reaches the catch after
                        // the list is filled but before the totals are finished on screen.
                        txtNetAmt.Text = (totalNetAmt - Convert.ToDecimal(txtcashdisc.Text)).ToString();

                        cmd.Dispose();
                        connection.Close();
                    }
                    // syncsale "1" reads an invoice's lines through obj using cloudname, code and
                    // OrderNo, and also reads the GST split amounts and the cash discount, which
                    // the local queries do not supply.
                    if (syncsale == "1")
                    {
                        SqlDataReader drSalesitem = obj.viewonlinesalesItem(variables.cloudname, variables.code, OrderNo);
                        while (drSalesitem.Read())
                        {
                            
                            i = i + 1;
                            salesitemsync.Add(new slaesitemsyncclass(i.ToString(),
                                                           drSalesitem["ItemId"].ToString(), drSalesitem["ItemName"].ToString(), drSalesitem["Qty"].ToString(), drSalesitem["Rate"].ToString(),
                                                           drSalesitem["TaxPer"].ToString(), drSalesitem["TaxAmount"].ToString(),
                                                           drSalesitem["Amount"].ToString(), drSalesitem["BatchCode"].ToString(),
                                                           drSalesitem["OriginalRate"].ToString(), drSalesitem["ItemDiscountPer"].ToString(),
                                                           drSalesitem["ItemDiscountAmt"].ToString(), drSalesitem["RateInclusive"].ToString(), drSalesitem["SRate"].ToString(), drSalesitem["ITaxableAmount"].ToString(),
                                                           drSalesitem["INetAmount"].ToString(), drSalesitem["TaxClassID"].ToString(), drSalesitem["CGSTTaxPer"].ToString(), drSalesitem["CGSTTaxAmt"].ToString(),
                                                           drSalesitem["SGSTTaxPer"].ToString(), drSalesitem["SGSTTaxAmt"].ToString(), drSalesitem["IGSTTaxPer"].ToString(), drSalesitem["IGSTTaxAmt"].ToString(), drSalesitem["LID"].ToString()));
                            CartViewModels.Add(new CartViewModel(i.ToString(),
                                                           drSalesitem["ItemName"].ToString(), drSalesitem["ItemId"].ToString(), drSalesitem["Qty"].ToString(), drSalesitem["Rate"].ToString(),
                                                           drSalesitem["INetAmount"].ToString(), drSalesitem["TaxPer"].ToString(), drSalesitem["TaxAmount"].ToString(), drSalesitem["OriginalRate"].ToString(), drSalesitem["ItemDiscountPer"].ToString(),
                                                           drSalesitem["ItemDiscountAmt"].ToString(), drSalesitem["RateInclusive"].ToString(), drSalesitem["SRate"].ToString(), drSalesitem["ITaxableAmount"].ToString(),drSalesitem["TaxClassID"].ToString(), drSalesitem["LID"].ToString(),drSalesitem["Amount"].ToString(),
                                                           drSalesitem["BatchCode"].ToString(), ""));

                            totalgross = totalgross + Convert.ToDecimal(drSalesitem["OriginalRate"].ToString());
                            if (drSalesitem["ItemDiscountAmt"].ToString() != "")
                            {
                                totalRateDisc = totalRateDisc + Convert.ToDecimal(drSalesitem["ItemDiscountAmt"].ToString());
                            }
                            // Each line's CGST, SGST and IGST amounts are added separately here;
                            // every one must parse as a decimal or the load stops in the catch.
                            totalcgst = totalcgst + Convert.ToDecimal(drSalesitem["CGSTTaxAmt"].ToString());
                            totalsgst = totalsgst + Convert.ToDecimal(drSalesitem["SGSTTaxAmt"].ToString());
                            totaligst = totaligst + Convert.ToDecimal(drSalesitem["IGSTTaxAmt"].ToString());
                            totaltaxable = totaltaxable + Convert.ToDecimal(drSalesitem["ITaxableAmount"].ToString());
                            totaltax = totaltax + Convert.ToDecimal(drSalesitem["TaxAmount"].ToString());
                            totalNetAmt = totalNetAmt + Convert.ToDecimal(drSalesitem["INetAmount"].ToString());
                            // Each row writes CashDiscount into the box, so the value from the
                            // last row stays; the TextChanged handler is not attached yet, so the
                            // net figure is set below instead.
                            txtcashdisc.Text = drSalesitem["CashDiscount"].ToString();

                        }
                        // The invoice number and ledger name are set again here because ordernofn
                        // already wrote the next new number into txtOrderNo.
                        txtOrderNo.Text = OrderNo.ToString();
                        txtCustomer.Text = variables.LName.ToString();
                        txtgross.Text = totalgross.ToString();
                        txttotalrateDisc.Text = totalRateDisc.ToString();
                        txtcgst.Text = totalcgst.ToString();
                        txtsgst.Text = totalsgst.ToString();
                        txtigst.Text = totaligst.ToString();
                        txttaxable.Text = totaltaxable.ToString();
                        txttax.Text = totaltax.ToString();
                        // Example: lines netting 300 and 200 with a stored cash discount of 20
                        // show 480.
                        txtNetAmt.Text = (totalNetAmt - Convert.ToDecimal(txtcashdisc.Text)).ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                // The message is kept only in a local; the screen keeps whatever totals were set
                // before the failure.
                var message = ex.Message;
                connection.Close();

            }
            return CartViewModels;
        }



        /// <summary>
        /// Works out the next invoice number for the current voucher as the larger of the first
        /// matching vouchertable row's OrderNo+1 and the highest OrderNo+1, then shows it after
        /// that row's prefix and a hyphen. For example, OrderNo 41 with prefix INV gives INV-42.
        /// Any exception is caught, the connection is closed and txtOrderNo keeps its earlier text.
        /// </summary>
        public void ordernofn()
        {
            try
            {
                SQLiteConnection conn = new SQLiteConnection(dbPath, false);
                // sqlite-net's CreateTable makes OrderTable when it is missing and leaves an
                // existing table in place, so the voucher-14 join in getCartItems has a table to
                // read.
                conn.CreateTable<OrderTable>();
                OrderTable dtuser = new OrderTable();

                var cmd = connection.CreateCommand();
                try
                {
                    string res = string.Empty;
                    string maxres = string.Empty;
                    string pref = string.Empty;
                    connection.Close();
                    connection.Open();
                    // OrderNo+1 is computed in SQL; a null OrderNo yields null, which reads as an
                    // empty string and is replaced by 1.
                    cmd.CommandText = "SELECT OrderNo+1,Prefix FROM vouchertable" +
                        " where VchID=@VchID";
                    cmd.Parameters.AddWithValue("@VchID", variables.VchID);

                    // Only the first matching row is read for the incremented number and the
                    // prefix.
                    SqliteDataReader c = cmd.ExecuteReader();
                    c.Read();
                    res = c[0].ToString();
                    pref = c[1].ToString();
                    if (res == "")
                    {
                        res = "1";
                    }
                    cmd.Dispose();
                    connection.Close();

                    connection.Open();
                    // Parameters are cleared before the second query so @VchID is not added twice.
                    cmd.Parameters.Clear();
                    // max() over all rows of the voucher returns one row even when none match,
                    // with a null value that becomes 1.
                    cmd.CommandText = "SELECT max(OrderNo)+1 as MaxOrderNo  FROM vouchertable" +
                        " where VchID=@VchID";
                    cmd.Parameters.AddWithValue("@VchID", variables.VchID);

                    SqliteDataReader d = cmd.ExecuteReader();
                    while (d.Read())
                    {
                        var str = d["MaxOrderNo"].ToString();
                        if (str == "")
                        {
                            maxres = "1";
                        }
                        else
                        {
                            maxres = d["MaxOrderNo"].ToString();
                        }
                       
                    }

                    // Convert.ToInt16 accepts values up to 32767; a larger number throws
                    // OverflowException, and the outer catch leaves txtOrderNo unchanged.
                    orderno = Convert.ToInt16(maxres.ToString());
                
                    // The larger candidate wins: a first-row value of 42 and a maximum of 45 give
                    // 45, and equal values give the first-row value.
                    if (Convert.ToInt16(maxres.ToString()) > Convert.ToInt16(res.ToString()))
                    {
                        orderno = Convert.ToInt16(maxres.ToString());
                    }
                    else
                    {
                        orderno = Convert.ToInt16(res.ToString());
                    }
                    // SaveTrans and offlineUpdate take the text after the last hyphen as the
                    // numeric part, so INV-42 yields 42 even when the prefix itself contains
                    // hyphens; an empty prefix shows -42, which still yields 42.
                    txtOrderNo.Text = pref + "-" + orderno.ToString();

                    txtCustomer.Text = variables.LName.ToString();
                    connection.Close();
                    cmd.Dispose();
                }
                finally
                {
                    if (cmd != null)
                        cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                var s = ex.Message;
                connection.Close();
            }


        }
        /// <summary>
        /// Runs the checks that can stop a save before any database write: a single cost centre, no
        /// credit for the two listed ledgers, and matching line lists. Each rejection shows a
        /// toast, turns the Save button back on and returns; otherwise the invoice number is
        /// recomputed and SaveTrans writes the invoice.
        /// </summary>
        public void addorder()
        {
            SqliteCommand cmd = new SqliteCommand(connection);
            try
            {
                decimal recozero = 0;

                SQLiteConnection conn = new SQLiteConnection(dbPath, false);
                // A comma in PrimaryCCIDS means several cost centres are selected; the stock
                // queries in SaveTrans compare ccid with this whole string, so exactly one is
                // required.
                if (variables.PrimaryCCIDS.Contains(","))
                {
                    Toast.MakeText(this, "Please Select One Primary CostCentre for this voucher", ToastLength.Long).Show();
                    btnSave.Enabled = true;

                    return;
                }
                // Credit is refused for ledger ids 100 and 102, which the message treats as
                // general customers; the spinner's selected text is compared, not its position.
                if (s.SelectedItem.ToString() == "CREDIT")
                {
                    if ((LID == "100") || (LID == "102"))
                    {
                        Toast.MakeText(this, "General Customers Cant Make Credit Transactions!", ToastLength.Long).Show();
                        btnSave.Enabled = true;

                        return;
                    }
                }
                // Both lists get their entry for a row in the same loop, so unequal counts mean
                // the load stopped between the two adds, and the saved lines would not match the
                // printed ones.
                if(CartViewModels.Count!= salesitemsync.Count)
                {
                    Toast.MakeText(this, "Something went wrong!Please delete and renter bill", ToastLength.Long).Show();
                    btnSave.Enabled = true;
                    return;
                }

                    // ordernofn runs again so that txtOrderNo, which SaveTrans uses for InvNo and
                    // AutoNum, reflects the voucher table at the moment of saving rather than when
                    // the screen opened.
                    ordernofn();
                    SaveTrans();
            }
            catch (Exception ex)
            {
                // Exceptions from the checks, from ordernofn's setup or from opening SaveTrans's
                // transaction reach this catch and are shown as a toast.
                var ss = ex.Message;
                Toast.MakeText(this, ss.ToString(), ToastLength.Long).Show();
                connection.Close();
            }

        }

        /// <summary>
        /// Writes the invoice in one transaction on the shared connection: the TABLESALES header, a
        /// stock check and a TABLESALESITEMTOSYNC row per line, then deletion of the cart rows,
        /// stock decrements and the voucher-number update, then commit. After the commit it makes
        /// the call on sq when a network is connected and asks whether to print. It does this work
        /// only when VchID is not "14" and the cart has lines.
        /// </summary>
        private void SaveTrans()
        {
            connection.Close();
            connection.Open();
            // step records the last stage reached, for the error toast in the catch.
            string step = "";
            SqliteCommand cmd = new SqliteCommand(connection);
            // SQLite keeps one transaction per connection, so commands on this connection run
            // inside it and a rollback undoes the header and any lines already inserted.
            SqliteTransaction transaction = connection.BeginTransaction();
            try
            {
                if (VchID != "14")
                {
                    if (CartViewModels.Count > 0)
                    {
                        // dt gets the save time as dd-MMM-yyyy hh:mm:ss, which print later parses
                        // back; the header's InvDate comes from SQLite's own local clock instead.
                        dt = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss");

                        // autoNum ends as the text after the last hyphen: INV-42 gives 42, and
                        // text without a hyphen is kept whole.
                        var autoNum = txtOrderNo.Text.ToString();
                        string[] strAlpha = autoNum.Split('-');
                        foreach (string part in strAlpha)
                        {
                            autoNum = part;
                        }

                        // Parameters are cleared before each statement because cmd is reused for
                        // every command in the save.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "Insert into TABLESALES(InvNo,AutoNum,InvDate,VchType,LedgerID,TaxAmt,GrossAmt,BillAmt,TaxMode,PartyGSTIN,MOP,PrimaryCCIDS,TaxableAmt,CashDiscount) " +
                            "Values (@InvNo,@AutoNum,datetime('now', 'localtime'),@VchType,@LedgerID,@TaxAmt,@GrossAmt,@BillAmt,@TaxMode,@PartyGSTIN,@MOP,@PrimaryCCIDS,@TaxableAmt,@CashDiscount)";
                        cmd.Parameters.AddWithValue("@InvNo", txtOrderNo.Text);
                        cmd.Parameters.AddWithValue("@AutoNum", autoNum);
                        // VchID must parse as a 16-bit integer and LID as a 32-bit one; a
                        // non-numeric value throws, and the catch rolls back.
                        cmd.Parameters.AddWithValue("@VchType", Convert.ToInt16(VchID.ToString()));
                        cmd.Parameters.AddWithValue("@LedgerID", Convert.ToInt32(LID.ToString()));
                        cmd.Parameters.AddWithValue("@TaxAmt", totaltax);
                        cmd.Parameters.AddWithValue("@GrossAmt", totalgross);
                        // BillAmt is the raw line net total and CashDiscount is stored on its own,
                        // with an empty box stored as 0; a 500 total with 20 typed stores 500 and
                        // 20.
                        cmd.Parameters.AddWithValue("@BillAmt", totalNetAmt);
                        cmd.Parameters.AddWithValue("@TaxMode", variables.TaxMode.ToString());
                        cmd.Parameters.AddWithValue("@PartyGSTIN", variables.GSTIN);
                        cmd.Parameters.AddWithValue("@MOP", s.SelectedItem.ToString());
                        cmd.Parameters.AddWithValue("@PrimaryCCIDS", variables.PrimaryCCIDS);
                        cmd.Parameters.AddWithValue("@TaxableAmt", totaltaxable);
                        cmd.Parameters.AddWithValue("@CashDiscount", txtcashdisc.Text == "" ? 0 : Convert.ToDecimal(txtcashdisc.Text));

                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        // The new header's _id is read back by invoice number; if several headers
                        // share the number, the last row read wins, and if none is found invid
                        // keeps its previous value.
                        cmd.CommandText = "select _id from TABLESALES where InvNo=@InvNo";
                        cmd.Parameters.AddWithValue("@InvNo", txtOrderNo.Text);

                        SqliteDataReader idReader = cmd.ExecuteReader();
                        while (idReader.Read())
                        {
                            if (idReader["_id"].ToString() != "")
                            {
                                invid = Convert.ToInt32(idReader["_id"].ToString());
                            }
                        }
                        idReader.Close();
                        idReader.Dispose();
                        if (invid > 0)
                        {
                            syncstatus = 1;
                        }

                        // First pass: each line's stock is checked before its row is inserted. qoh
                        // is reset to 0 for every line, so an item with no stock row or an empty
                        // qoh counts as zero stock.
                        decimal qoh = 0;
                        for (int i = 0; i < CartViewModels.Count; i++)
                        {
                            qoh = 0;
                            cmd.Parameters.Clear();
                            cmd.CommandText = "select qoh from TABLEVWSTOCKQTY where ItemID=@ItemID and ccid=@ccid";
                            cmd.Parameters.AddWithValue("@ItemID", CartViewModels[i].itemid.ToString());
                            cmd.Parameters.AddWithValue("@ccid", variables.PrimaryCCIDS);

                            SqliteDataReader stockReader = cmd.ExecuteReader();
                            while (stockReader.Read())
                            {
                                if (stockReader["qoh"].ToString() != "")
                                {
                                    qoh = Convert.ToDecimal(stockReader["qoh"].ToString());
                                }

                            }
                            stockReader.Close();
                            stockReader.Dispose();
                            // Quantity must be a whole number within Int16. For example, 3 in
                            // stock against 5 ordered rolls back the header and any earlier lines,
                            // names the item in a toast and re-enables Save.
                            if (qoh < Convert.ToInt16(CartViewModels[i].qty))
                            {
                                Toast.MakeText(this, "Insufficient stock for the Item:" + CartViewModels[i].Name + "Update stock", ToastLength.Long).Show();
                                transaction.Rollback();
                                btnSave.Enabled = true;

                                return;
                            }

                            cmd.Parameters.Clear();
                            // Each line is stored against the header's id and number; Rate and
                            // SRate both take the line's SRate, and INetAmount takes the model's
                            // total.
                            cmd.CommandText = "Insert into TABLESALESITEMTOSYNC(InvID,InvNo,ItemId,ItemName,Qty,Rate,TaxPer,TaxAmount,Amount,BatchCode,OriginalRate,ItemDiscountPer,ItemDiscountAmt,RateInclusive,SRate,ITaxableAmount,INetAmount,TaxClassID,LID) " +
                         "Values (@InvID,@InvNo,@ItemId,@ItemName,@Qty,@Rate,@TaxPer,@TaxAmount,@Amount,@BatchCode,@OriginalRate,@ItemDiscountPer,@ItemDiscountAmt,@RateInclusive,@SRate,@ITaxableAmount,@INetAmount,@TaxClassID,@LID)";
                            cmd.Parameters.AddWithValue("@InvID", invid);
                            cmd.Parameters.AddWithValue("@InvNo", txtOrderNo.Text);
                            // ItemId, Qty, TaxPer, ItemDiscountPer, RateInclusive and TaxClassID
                            // go through ToInt16, so a fractional or out-of-range value, such as a
                            // tax of 12.5, throws and the whole save rolls back.
                            cmd.Parameters.AddWithValue("@ItemId", Convert.ToInt16(CartViewModels[i].itemid.ToString()));
                            cmd.Parameters.AddWithValue("@ItemName", CartViewModels[i].Name.ToString());
                            cmd.Parameters.AddWithValue("@Qty", Convert.ToInt16(CartViewModels[i].qty.ToString()));
                            cmd.Parameters.AddWithValue("@Rate", Convert.ToDecimal(CartViewModels[i].SRate.ToString()));
                            cmd.Parameters.AddWithValue("@TaxPer", Convert.ToInt16(CartViewModels[i].TaxPer.ToString()));
                            cmd.Parameters.AddWithValue("@TaxAmount", Convert.ToDecimal(CartViewModels[i].TaxAmount.ToString()));
                            cmd.Parameters.AddWithValue("@Amount", Convert.ToDecimal(CartViewModels[i].Amount.ToString()));
                            cmd.Parameters.AddWithValue("@BatchCode", CartViewModels[i].Batchcode.ToString());
                            cmd.Parameters.AddWithValue("@OriginalRate", Convert.ToDecimal(CartViewModels[i].OriginalRate.ToString()));
                            cmd.Parameters.AddWithValue("@ItemDiscountPer", Convert.ToInt16(CartViewModels[i].ItemDiscountPer.ToString()));
                            cmd.Parameters.AddWithValue("@ItemDiscountAmt", Convert.ToDecimal(CartViewModels[i].ItemDiscountAmt.ToString()));
                            cmd.Parameters.AddWithValue("@RateInclusive", Convert.ToInt16(CartViewModels[i].RateInclusive.ToString()));
                            cmd.Parameters.AddWithValue("@SRate", Convert.ToDecimal(CartViewModels[i].SRate.ToString()));
                            cmd.Parameters.AddWithValue("@ITaxableAmount", Convert.ToDecimal(CartViewModels[i].ITaxableAmount.ToString()));
                            cmd.Parameters.AddWithValue("@INetAmount", Convert.ToDecimal(CartViewModels[i].total.ToString()));
                            cmd.Parameters.AddWithValue("@TaxClassID", Convert.ToInt16(CartViewModels[i].TaxClassID.ToString()));
                            cmd.Parameters.AddWithValue("@LID", Convert.ToInt32(CartViewModels[i].LID.ToString()));

                            cmd.ExecuteNonQuery();
                            step = "Master; " ;
                        }
                     
                        syncstatus = 2;
                        
                        if (syncstatus == 2)
                        {
                            // Second pass: for each line the cart row is removed from
                            // TABLESALESITEM, and the item's qoh at the primary cost centre is
                            // lowered by the quantity; for example, 10 less 3 leaves 7.
                            for (int i = 0; i < CartViewModels.Count; i++)
                            {

                            string itemId = CartViewModels[i].itemid.ToString();
                            step = "delete salesitem " + i.ToString();
                            cmd.Parameters.Clear();
                            // The delete matches on item and ledger only, so every cart row of
                            // that item for the ledger is removed, whatever its batch code.
                            cmd.CommandText = "delete from TABLESALESITEM where ItemID=@ItemID and LID=@LID";
                            cmd.Parameters.AddWithValue("@ItemID", itemId);
                            cmd.Parameters.AddWithValue("@LID", variables.LID);

                            cmd.ExecuteNonQuery();
                            step = "successfully deleted salesitem " + i.ToString();
                            cmd.Parameters.Clear();
                            cmd.CommandText = "select qoh from TABLEVWSTOCKQTY where ItemID=@ItemID and ccid=@ccid";
                            cmd.Parameters.AddWithValue("@ItemID", itemId);
                            cmd.Parameters.AddWithValue("@ccid", variables.PrimaryCCIDS);

                            SqliteDataReader stockReader = cmd.ExecuteReader();
                            step = "stock " + i.ToString();
                            while (stockReader.Read())
                            {
                                if (stockReader["qoh"].ToString() != "")
                                {
                                    qoh = Convert.ToDecimal(stockReader["qoh"].ToString());
                                }

                            }
                            stockReader.Close();
                            stockReader.Dispose();
                            var quantity = Convert.ToInt16(CartViewModels[i].qty.ToString());
                            qoh = qoh - quantity;

                            cmd.Parameters.Clear();
                            // The update changes existing stock rows only; an item with no row for
                            // that cost centre does not get one added.
                            cmd.CommandText = "update TABLEVWSTOCKQTY set qoh=@qoh where ItemID=@ItemID and ccid=@ccid";
                            cmd.Parameters.AddWithValue("@qoh", qoh);
                            cmd.Parameters.AddWithValue("@ItemID", itemId);
                            cmd.Parameters.AddWithValue("@ccid", variables.PrimaryCCIDS);

                            cmd.ExecuteNonQuery();
                                step = "updated " + i.ToString();
                            }
                            // CartViewModels is cleared but salesitemsync is kept, so a print
                            // chosen after the save still has the lines.
                            CartViewModels.Clear();
                            // offlineUpdate uses the same command and so runs inside the
                            // transaction; it stores the numeric part of the invoice number, from
                            // which ordernofn derives the next one.
                            offlineUpdate(cmd);
                            // After the commit the invoice is final; syncstatus 3 allows the print
                            // prompt whether or not the call on sq below is made.
                            transaction.Commit();
                            transaction.Dispose();
                            connection.Close();
                            syncstatus = 3;
                            try
                            {
                                // The call on sq is made only when an active network reports
                                // itself connected, and any exception it throws is ignored, so the
                                // print prompt still follows.
                                ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                                NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
                                bool isConnected = activeNetwork != null && activeNetwork.IsConnected;
                                if (isConnected)
                                {
                                    syncstatus = 4;
                                    sqconnection sq = new sqconnection();
                                    sq.sync(variables.cloudname, variables.code, VchID, user.ToString());
                                    connection.Close();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        { 
                            transaction.Rollback();
                            transaction.Dispose();
                            connection.Close();
                            return;
                        }
                        // Yes prints and then opens customeractivity; Cancel shows the saved
                        // number and moves to customeractivity without printing. Both re-enable
                        // Save.
                        if (syncstatus >= 3)
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(this);
                            builder.SetTitle("EVSAVEL ERP CONNECT");
                            builder.SetMessage("Do you want to print?");
                            builder.SetPositiveButton("Yes", (senderAlert, args) =>
                            {
                                print();
                                Intent intent = new Intent(this, typeof(customeractivity));
                                this.Finish();
                                this.StartActivity(intent);
                                btnSave.Enabled = true;

                            });

                            builder.SetNegativeButton("Cancel", (senderAlert, args) =>
                            {
                                // orderno here is the bare number without its prefix, for example
                                // 42.
                                Toast.MakeText(this, "SalesNo" + orderno + " has been Saved", ToastLength.Long).Show();
                                this.FinishAndRemoveTask();
                                Intent intent = new Intent(this, typeof(customeractivity));
                                this.Finish();
                                this.StartActivity(intent);
                                btnSave.Enabled = true;
                            });

                            Dialog diag = builder.Create();
                            diag.Show();
                        }
                    }
                    else
                    {
                        
                        Toast.MakeText(this, "Please add Items and save", ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // step holds the last step reached, so the toast shows where the save stopped
                // together with the exception text.
                var ss = step+"  "+ ex.Message;
                Toast.MakeText(this, ss.ToString(), ToastLength.Long).Show();
                // Rollback undoes every insert, delete and update made since BeginTransaction, so
                // a failure before the commit leaves the cart and stock as they were.
                transaction.Rollback();
                transaction.Dispose();
                connection.Close();
                btnSave.Enabled = true;

            }
        }

        /// <summary>
        /// Removes a saved invoice by invid, first its TABLESALESITEMTOSYNC lines and then its
        /// TABLESALES header, after showing a toast. It uses the command it is given, so it runs on
        /// that command's connection, and with invid 0 it does nothing.
        /// </summary>
        public void DeletEntry(SqliteCommand cmd)
        {
            if(invid>0)
            { 
                Toast.MakeText(this, "Something went wrong!Please delete and renter bill", ToastLength.Long).Show();

                cmd.Parameters.Clear();
                cmd.CommandText = "delete from  TABLESALESITEMTOSYNC where InvID=@InvID";
                cmd.Parameters.AddWithValue("@InvID", invid);

                // ExecuteReader runs the delete statement even though no rows are read from it.
                var c9 = cmd.ExecuteReader();
                cmd.Parameters.Clear();
                cmd.CommandText = "delete from  TABLESALES where _id=@InvID";
                cmd.Parameters.AddWithValue("@InvID", invid);


                var c6 = cmd.ExecuteReader();
                
            }
        }
        /// <summary>
        /// Clears printBuilder, turns dt into a date-only string, builds the receipt with
        /// getPrintItem and sends it to a paired Bluetooth device over an RFCOMM socket. A failure
        /// outside getPrintItem, from date parsing to the socket, ends in the same toast asking to
        /// save the bill first.
        /// </summary>
        public void print()
        {
            try
            {
                printBuilder.Clear();
                // dt holds either the date extra or the save time set by SaveTrans; after the
                // first print it holds only the date, so a later print parses that shorter form.
                var dt = Convert.ToDateTime(this.dt);
                this.dt = dt.ToString("dd-MMM-yyyy");
                getPrintItem(txtOrderNo.Text, "", this.dt);

                BluetoothAdapter mBluetoothAdapter = null;

                // DefaultAdapter is null on a device without Bluetooth, which also ends in the
                // catch.
                mBluetoothAdapter = BluetoothAdapter.DefaultAdapter;

                var boundDevices = mBluetoothAdapter.BondedDevices;

                List<String> s = new List<String>();

                string address = string.Empty;

                if (boundDevices.Count > 0)
                {
                    // When several devices are paired, the loop keeps the address of the last one
                    // enumerated; with none paired the address stays empty, and GetRemoteDevice
                    // fails into the catch.
                    foreach (var item in boundDevices)
                    {
                        s.Add(item.Name + "\n" + item.Address);
                        address = item.Address;
                    }
                }


                BluetoothSocket cSocket = null;

                BufferedReader rIn = null;

                BufferedWriter rOut = null;
                BluetoothDevice device = Android.Bluetooth.BluetoothAdapter.DefaultAdapter.GetRemoteDevice(address);

                // The socket is opened against this fixed service UUID.
                Java.Util.UUID PRINTER_UUID = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

                cSocket = device.CreateRfcommSocketToServiceRecord(PRINTER_UUID);

                // Connect blocks the calling thread, here the UI thread, until the link is made or
                // fails.
                cSocket.Connect();

                rIn = new BufferedReader(new InputStreamReader(cSocket.InputStream));

                rOut = new BufferedWriter(new OutputStreamWriter(cSocket.OutputStream));

                // BufferedWriter.Write with an int sends each value as one character, so these
                // writes put single character codes before and after the heading text.
                rOut.Write(27);
                rOut.Write(33);
                rOut.Write(32);
                rOut.Write(8);
                rOut.Write("SAMPLE RETAIL STORE");
                rOut.Write(10);
                rOut.Write(27);
                rOut.Write(33);
                rOut.Write(0);

                // The whole receipt follows as one string ending in a carriage return.
                rOut.Write(printBuilder.ToString() + "\r");

                rOut.Write(10);

                // The five-second sleep on the UI thread comes before Flush, so text still held in
                // the writer's buffer reaches the socket only after the wait.
                Thread.Sleep(5000);

                rOut.Flush();

                bool res = rIn.Ready();

                rIn.Skip(0);

                rIn.Close();

                cSocket.Close();

                rOut.Close();
            }
            catch (Exception ex)
            {
                var res = ex.Message;
                Toast.MakeText(this, "Please Save The Bill Before Taking Print", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Reads the company fields from TABLECOMPANY and the party's GSTIN, address and phone from
        /// customertable for LID. With several rows the last one wins, and with none the fields
        /// keep their earlier values; partyaddress and partyphone start as null, and getPrintItem
        /// calls ToString on them.
        /// </summary>
        public void getcompanydetails()
        {
            using (var cmd = connection.CreateCommand())
            {
                connection.Close();
                connection.Open();
                cmd.CommandText = "select * from TABLECOMPANY";
                SqliteDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    companyname = reader["CompanyName"].ToString();
                    Address = reader["Address"].ToString();
                    PIN = reader["PIN"].ToString();
                    companystate = reader["State"].ToString();
                    phone = reader["Phone"].ToString();
                    compaystatecode = reader["StateID"].ToString();
                    TaxNo = reader["TAXNO"].ToString();
                }
                cmd.Dispose();
                connection.Close();
            }

            // The first block has already closed the connection, so this one opens it without a
            // Close first.
            using (var cmd = connection.CreateCommand())
            {
                connection.Open();
                cmd.CommandText = "select * from customertable where LID=@LID";
                cmd.Parameters.AddWithValue("@LID", LID);
                SqliteDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    partygstin = reader["GSTIN"].ToString();
                    partyaddress = reader["Address"].ToString();
                    partyphone = reader["Phone"].ToString();
                }
                cmd.Dispose();
                connection.Close();
            }

        }

        /// <summary>
        /// Builds the receipt text for print into printBuilder: fixed heading lines, invoice
        /// details, one fixed-width row per salesitemsync line, then totals and a footer. Line
        /// totals are recomputed from salesitemsync, while taxable and tax come from the fields
        /// that getCartItems filled. It returns the salesitemsync field itself, and an exception
        /// shows its message and leaves the text built so far.
        /// </summary>
        private List<slaesitemsyncclass> getPrintItem(string OrderNo, string Name, string Date)
        {
            try
            {
                getcompanydetails();
                decimal total = 0, kg = 0, billAmount = 0;
                int qty = 0;
                decimal rate = 0,rdisc=0;

                // Hand-set counts of leading spaces place each heading line, and the rules of
                // underscores and equals signs mark the width the columns are laid out for.
                for (int i = 0; i < 9; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("P.O Box :00000,Sample_Road");
                printBuilder.Append("\n");
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Sample City, Sample Land");
                printBuilder.Append("\n");
                for (int i = 0; i < 3; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Tel:000-0000000,000-0000001,000-0000002");
                printBuilder.Append("\n");
                for (int i = 0; i < 9; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Trn No: ");
                printBuilder.Append(" ");
                printBuilder.Append(TaxNo);
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");
                printBuilder.Append("\n");
                printBuilder.Append("Date : " + Date.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("InvNo : " + OrderNo.ToString());
                printBuilder.Append("\n");
                // MOP is the spinner's current text, not a stored value, so the receipt shows
                // whatever is selected when print runs.
                printBuilder.Append("MOP : " + s.SelectedItem.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Party Name : " + variables.LName.ToString());
                printBuilder.Append("\n");
                // partyphone, partygstin and partyaddress must be non-null here; getcompanydetails
                // sets them only when a customertable row matches.
                printBuilder.Append("Phone : " + partyphone.ToString());
                printBuilder.Append("\n");
                // The party's GSTIN is printed under the Trn No label.
                printBuilder.Append("Trn No : " + partygstin.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Party Address :" + partyaddress.ToString());
                printBuilder.Append("\n");
                
                printBuilder.Append("\n");
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("TAX INVOICE");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");
                printBuilder.Append("\n");
                // The column heading matches the row layout below: serial, name, quantity, tax
                // amount, rate and amount.
                printBuilder.Append("No");
                printBuilder.Append(" ");
                printBuilder.Append("ItemName");
                for (int i = 0; i < 8; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Qty");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Tax");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Rate");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Amount");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");

                for (int i = 0; i < salesitemsync.Count; i++)
                {
                    printBuilder.Append("\n");

                    // Serials 1 to 9 get a leading space so they take two characters, like 10 to
                    // 99.
                    var length = (i + 1).ToString().Length;
                    if (length == 1)
                    {
                        printBuilder.Append(" ");
                    }
                    printBuilder.Append((i + 1));

                    var itemName = salesitemsync[i].ItemName.ToString();
                    var nameLength = itemName.Length;
                    var PageLength = 0;
                    var PageCount = 13;
                    var PageIndex = 0;
                    // Names over 13 characters are split into 13-character pieces with the
                    // remainder last: a 30-character name gives pieces of 13, 13 and 4. Each pass
                    // sets k to PageIndex times 13, the start of the next piece, backs it up by
                    // one to undo the loop's increment, and stops once that product reaches the
                    // name length.
                    if (nameLength > 13)
                    {
                        List<string> wrapped1 = new List<string>();

                        for (int k = 0; k <= nameLength; k++)
                        {
                            PageIndex = PageIndex + 1;
                            PageLength = 13 * PageIndex;
                            if (((nameLength - PageLength) < 13) && (k != 0))
                            {
                                PageLength = nameLength - ((PageIndex - 1) * 13);

                                if (PageLength > 13)
                                {
                                    if (PageLength != 13)
                                        PageLength = 13;
                                }
                                k = k - 1;
                            }
                            else
                            {
                                PageLength = 13;
                                if (k != 0)
                                    k = k - 1;
                            }

                            wrapped1.Add(itemName.Substring(k, PageLength));
                            k = PageCount * PageIndex;
                            if ((PageCount * PageIndex) >= nameLength)
                            {
                                break;
                            }
                        }
                        // The first piece follows the serial after two spaces; each later piece
                        // starts a new line, indented by four spaces.
                        var cnt = 1;
                        for (int j = 0; j < wrapped1.Count; j++)
                        {
                            printBuilder.Append(" ");
                            printBuilder.Append(" ");
                            printBuilder.Append(wrapped1[j].ToString());
                            if (cnt < wrapped1.Count)
                            {
                                printBuilder.Append("\n");
                                printBuilder.Append(" ");
                                printBuilder.Append(" ");
                            }
                            cnt = cnt + 1;
                        }
                    }
                    else
                    {
                        printBuilder.Append(" ");
                        printBuilder.Append(salesitemsync[i].ItemName.ToString());
                        // For a short name PageLength becomes the gap left in a 13-character
                        // field.
                        PageLength = 13 - nameLength;
                    }

                    // Both branches bring the quantity to the same column: an 8-character name is
                    // followed by 9 spaces, and a wrapped name whose last piece has 4 characters
                    // by 12, so with a two-character serial each row has 20 characters before the
                    // quantity.
                    if (nameLength > 13)
                    {
                        for (int k = 0; k < 13 - (PageLength - 3); k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }
                    else
                    {
                        for (int k = 0; k < PageLength + 4; k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }

                    printBuilder.Append(salesitemsync[i].qty.ToString());
                    var Qtylength = salesitemsync[i].qty.ToString().Length;
                    // Quantity is padded to 5 characters; a longer value gets no padding, because
                    // the loop does not run for a zero or negative count.
                    var len = (5 - Qtylength).ToString();

                    for (int l = 0; l < Convert.ToInt16(len); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    // This column prints the line's TaxAmount padded to 6 characters, and the rate
                    // after it is padded to 5.
                    printBuilder.Append(salesitemsync[i].TaxAmount.ToString());
                    var Taxlength = salesitemsync[i].TaxAmount.ToString().Length;
                    var len1 = (6 - (Taxlength)).ToString();
                    for (int l = 0; l < Convert.ToInt16(len1); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    printBuilder.Append(salesitemsync[i].Rate.ToString());
                    var Ratelength = salesitemsync[i].Rate.ToString().Length;
                    var len2 = (5 - Ratelength).ToString();

                    for (int l = 0; l < Convert.ToInt16(len2); l++)
                    {
                        printBuilder.Append(" ");
                    }
                    printBuilder.Append(salesitemsync[i].Amount.ToString());

                    // Amount, quantity, ItemDiscountAmt and INetAmount are summed for the footer;
                    // unlike getCartItems, an empty ItemDiscountAmt is not skipped here and throws
                    // FormatException into the catch.
                    total = total + Convert.ToDecimal(salesitemsync[i].Amount.ToString());
                    qty = qty + Convert.ToInt16(salesitemsync[i].qty.ToString());
                    rate = rate + Convert.ToDecimal(salesitemsync[i].Rate.ToString());
                    rdisc = rdisc + Convert.ToDecimal(salesitemsync[i].ItemDiscountAmt.ToString());
                    billAmount = billAmount + Convert.ToDecimal(salesitemsync[i].INetAmount.ToString());
                }

                printBuilder.Append("\n");
                printBuilder.Append("____________________________________________");
                printBuilder.Append("\n");
                for (int i = 0; i < 19; i++)
                {
                    printBuilder.Append(" ");
                }
                // The footer row prints the quantity sum and the Amount sum under their columns.
                printBuilder.Append(qty);
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(total);
                printBuilder.Append("\n");
                printBuilder.Append("===============================================");
                printBuilder.Append("\n");
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("RateDisc : ");
                printBuilder.Append(" ");
                printBuilder.Append(rdisc);
                printBuilder.Append("\n");
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("CashDisc : ");
                printBuilder.Append(" ");
                // CashDisc shows the box text as typed, without parsing it.
                printBuilder.Append(txtcashdisc.Text.ToString());
                printBuilder.Append("\n");
                for (int i = 0; i < 16; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Taxable : ");
                printBuilder.Append(" ");
                printBuilder.Append(totaltaxable);
                printBuilder.Append("\n");
                for (int i = 0; i < 20; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Tax : ");
                printBuilder.Append(" ");
                printBuilder.Append(totaltax);
                printBuilder.Append("\n");
                for (int i = 0; i < 16; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("BillAmt : ");
                printBuilder.Append(" ");
                // BillAmt is the sum of INetAmount before cash discount: lines netting 300 and 200
                // with 20 typed print BillAmt 500 beside CashDisc 20, while the screen showed 480.
                printBuilder.Append(billAmount);
                printBuilder.Append("\n");
                printBuilder.Append("===============================================");
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                printBuilder.Append("SalesMan : ");
                for (int i = 0; i < 13; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Received By : ");
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                for (int i = 0; i < 10; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("***!Thank You!***");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
            }
            catch (Exception ex)
            {
                // The message is shown, and print still sends whatever text was built before the
                // failure.
                var s = ex.Message;
                Toast.MakeText(this, s, ToastLength.Long).Show();
            }

            return salesitemsync;
        }
        /// <summary>
        /// Builds a second receipt layout into printBuilder: a heading from code, Address, state
        /// and PIN, a Tax% column showing TaxPer, names wrapped at 10 characters, and a footer row
        /// with the quantity, rate and amount sums. It does not clear printBuilder, so a caller has
        /// to clear it first or the text is added after any earlier receipt.
        /// </summary>
        private List<slaesitemsyncclass> getPrintItemlast(string OrderNo, string Name, string Date)
        {
            try
            {
                getcompanydetails();
                decimal total = 0, billAmount = 0,CashDisc=0;
                int qty = 0;
                decimal rate = 0,rdisc=0;
                for (int i = 0; i < 20; i++)
                {
                    printBuilder.Append(" ");
                }
                // The heading line prints the code field, not companyname.
                printBuilder.Append(code);
                printBuilder.Append("\n");
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(Address);
                printBuilder.Append("\n");
                for (int i = 0; i < 20; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(companystate + "," + PIN);
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                printBuilder.Append("Date : " + Date.ToString());
                for (int i = 0; i < 15; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("InvNo : " + OrderNo.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Party Name : " + variables.LName.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Phone : " + partyphone.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Rgn No : " + partygstin.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Party Address :" + partyaddress.ToString());
                printBuilder.Append("\n");

                for (int i = 0; i < 20; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("TAX INVOICE");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");
                printBuilder.Append("\n");
                printBuilder.Append("No");
                printBuilder.Append(" ");
                printBuilder.Append("ItemName");
                for (int i = 0; i < 8; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Qty");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Tax%");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Rate");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Amount");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");

                for (int i = 0; i < salesitemsync.Count; i++)
                {
                    printBuilder.Append("\n");
                    printBuilder.Append((i + 1));
                    printBuilder.Append(" ");
                    var itemName = salesitemsync[i].ItemName.ToString();
                    var nameLength = itemName.Length;
                    var PageLength = 0;
                    var PageCount = 10;
                    var PageIndex = 0;
                    // Same splitting as in getPrintItem, with 10-character pieces: a 25-character
                    // name gives 10, 10 and 5.
                    if (nameLength > 10)
                    {
                        List<string> wrapped1 = new List<string>();

                        for (int k = 0; k <= nameLength; k++)
                        {
                            PageIndex = PageIndex + 1;
                            PageLength = 10 * PageIndex;
                            if (((nameLength - PageLength) < 10) && (k != 0))
                            {
                                PageLength = nameLength - ((PageIndex - 1) * 10);

                                if (PageLength > 10)
                                {
                                    if (PageLength != 10)
                                        PageLength = 10;
                                }
                                k = k - 1;
                            }
                            else
                            {
                                PageLength = 10;
                                if (k != 0)
                                    k = k - 1;
                            }

                            wrapped1.Add(itemName.Substring(k, PageLength));
                            k = PageCount * PageIndex;
                            if ((PageCount * PageIndex) >= nameLength)
                            {
                                break;
                            }
                        }

                        // The first piece follows the serial after two spaces, and later pieces
                        // start new lines indented by three spaces.
                        var cnt = 1;
                        for (int j = 0; j < wrapped1.Count; j++)
                        {
                            printBuilder.Append(" ");
                            printBuilder.Append(wrapped1[j].ToString());
                            if (cnt < wrapped1.Count)
                            {
                                printBuilder.Append("\n");
                                printBuilder.Append(" ");
                                printBuilder.Append(" ");
                            }
                            cnt = cnt + 1;

                        }
                    }
                    else
                    {
                        printBuilder.Append(" ");
                        printBuilder.Append(salesitemsync[i].ItemName.ToString());
                        PageLength = 10 - nameLength;
                    }

                    // Padding before the quantity is 15 minus the last piece's length for wrapped
                    // names and 15 minus the name length for short ones; for example, a
                    // 9-character name is followed by 6 spaces.
                    if (nameLength > 10)
                    {
                        for (int k = 0; k < 10 - (PageLength - 5); k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }
                    else
                    {
                        for (int k = 0; k < PageLength + 5; k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }

                    printBuilder.Append(salesitemsync[i].qty.ToString());
                    var Qtylength = salesitemsync[i].qty.ToString().Length;
                    // Quantity, tax percent and rate are padded to 3, 5 and 7 characters; a value
                    // at or beyond its width gets no padding.
                    var len = (3 - Qtylength).ToString();

                    for (int l = 0; l < Convert.ToInt16(len); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    printBuilder.Append(salesitemsync[i].TaxPer.ToString());
                    var Taxlength = salesitemsync[i].TaxPer.ToString().Length;
                    var len1 = (5 - (Taxlength)).ToString();
                    for (int l = 0; l < Convert.ToInt16(len1); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    printBuilder.Append(salesitemsync[i].Rate.ToString());
                    var Ratelength = salesitemsync[i].Rate.ToString().Length;
                    var len2 = (7 - Ratelength).ToString();

                    for (int l = 0; l < Convert.ToInt16(len2); l++)
                    {
                        printBuilder.Append(" ");
                    }
                    printBuilder.Append(salesitemsync[i].Amount.ToString());

                    total = total + Convert.ToDecimal(salesitemsync[i].Amount.ToString());
                    qty = qty + Convert.ToInt16(salesitemsync[i].qty.ToString());
                    rate = rate + Convert.ToDecimal(salesitemsync[i].Rate.ToString());
                    rdisc = rdisc + Convert.ToDecimal(salesitemsync[i].ItemDiscountAmt.ToString());
                    billAmount = billAmount + Convert.ToDecimal(salesitemsync[i].INetAmount.ToString());
                }

                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");
                printBuilder.Append("\n");
                for (int i = 0; i < 23; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(qty);
                // The footer sums are padded to 8 characters from the length of their text, so a
                // quantity of 12 gets 6 spaces after it.
                var p = qty.ToString().Length;

                for (int l = 0; l < 8 - p; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(rate);
                var t = rate.ToString().Length;

                for (int l = 0; l < 8 - t; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(total);
                printBuilder.Append("\n");
                printBuilder.Append("==================================================");
                printBuilder.Append("\n");
                printBuilder.Append("RateDisc : ");
                printBuilder.Append(" ");
                printBuilder.Append(rdisc);
                printBuilder.Append("\n");
                printBuilder.Append("CashDisc : ");
                printBuilder.Append(" ");
                printBuilder.Append(CashDisc);
                printBuilder.Append("\n");
                for (int i = 0; i < 10; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("BillAmount : ");
                printBuilder.Append(" ");
                printBuilder.Append(billAmount);
                printBuilder.Append("\n");
                printBuilder.Append("==================================================");
                printBuilder.Append("\n");

                for (int i = 0; i < 10; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("***!Thank You!***");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
            }
            catch (Exception ex)
            {
                var s = ex.Message;
                Toast.MakeText(this, s, ToastLength.Long).Show();
            }

            return salesitemsync;
        }
        /// <summary>
        /// Builds a GST layout into printBuilder: a company name and address heading, the party
        /// GSTIN beside a state code, names wrapped at 16 characters, rate and amount rounded to
        /// two places, and SGST, CGST and IGST totals summed from salesitemsync. Like
        /// getPrintItemlast it appends without clearing, and an exception is caught without any
        /// message, leaving partial text.
        /// </summary>
        private List<slaesitemsyncclass> getPrintItemliby(string OrderNo, string Name, string Date)
        {
            try
            {
                getcompanydetails();
                decimal total = 0, billAmount = 0, CashDisc = 0,sgstTotal=0,cgstTotal=0,igstTotal=0;
                int qty = 0;
                decimal rate = 0, rdisc = 0;

                for (int i = 0; i < 16; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(companyname);
                printBuilder.Append("\n");
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(Address);
                printBuilder.Append("\n");
                for (int i = 0; i < 16; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(companystate + "," + PIN);
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                printBuilder.Append("Date : " + Date.ToString());
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("InvNo : " + OrderNo.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Name : " + variables.LName.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("PartyGSTIN : " + partygstin.ToString());
                // The GSTIN is padded to 16 characters before the state code, so a 15-character
                // GSTIN gets one space.
                var ln = partygstin.Length;
                var len = (16 - (ln)).ToString();

                for (int l = 0; l < Convert.ToInt16(len); l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("StateCode : " + partystate);
                printBuilder.Append("\n");
                printBuilder.Append("Address :" + partyaddress.ToString());
                printBuilder.Append("\n");
                printBuilder.Append("Phone : " + partyphone.ToString());
                printBuilder.Append("\n");

                for (int i = 0; i < 16; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("TAX INVOICE");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________");
                printBuilder.Append("\n");
                printBuilder.Append("No");
                printBuilder.Append(" ");
                printBuilder.Append("ItemName");
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Qty");
                printBuilder.Append(" ");
                printBuilder.Append("Tax%");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Rate");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Amount");
                printBuilder.Append("\n");
                printBuilder.Append("\t");
                printBuilder.Append("_______________________________________");
                printBuilder.Append("\t");

                for (int i = 0; i < salesitemsync.Count; i++)
                {
                    printBuilder.Append("\n");
                    printBuilder.Append((i + 1));
                    printBuilder.Append(" ");
                    var itemName = salesitemsync[i].ItemName.ToString();
                    var nameLength = itemName.Length;
                    var PageLength = 0;
                    var PageCount = 16;
                    var PageIndex = 0;
                    if (nameLength > 16)
                    {
                        List<string> wrapped1 = new List<string>();

                        // Splits names over 16 characters by the length still remaining: while 16
                        // or more are left each piece has 16, and the last piece takes the rest,
                        // so a 40-character name gives 16, 16 and 8. As in the other layouts, j is
                        // backed up by one to undo the loop increment.
                        for (int j = 0; j <= nameLength; j++)
                        {
                            PageIndex = PageIndex + 1;
                            PageLength = 16 * PageIndex;
                            if (((nameLength - ((PageIndex - 1) * 16)) < 16) && (j != 0))
                            {
                                PageLength = nameLength - ((PageIndex - 1) * 16);
                                j = j - 1;
                            }
                            else
                            {
                                PageLength = 16;
                                
                                if (j != 0)
                                j = j - 1;
                                
                            }

                            wrapped1.Add(itemName.Substring(j, PageLength));
                            j = PageCount * PageIndex;
                            if ((PageCount * PageIndex) >= nameLength)
                            {
                                break;
                            }
                        }

                        var cnt = 1;
                        for (int h = 0; h < wrapped1.Count; h++)
                        {
                            // The first piece follows the serial after two spaces, and later
                            // pieces start new lines indented by three.
                            printBuilder.Append(" ");
                            printBuilder.Append(wrapped1[h].ToString());
                            if (cnt < wrapped1.Count)
                            {
                                printBuilder.Append("\n");
                                printBuilder.Append(" ");
                                printBuilder.Append(" ");
                            }
                            cnt = cnt + 1;
                        }
                    }
                    else
                    {
                        printBuilder.Append(" ");
                        printBuilder.Append(salesitemsync[i].ItemName.ToString());
                        // A short name is followed by 21 minus its length in spaces, so a
                        // 10-character name gets 11; a wrapped name gets 20 minus the length of
                        // its last piece.
                        PageLength = 21 - nameLength;
                    }

                    if (nameLength > 16)
                    {
                        for (int k = 0; k < 20 - PageLength; k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }
                    else
                    {
                        for (int k = 0; k < PageLength; k++)
                        {
                            printBuilder.Append(" ");
                        }
                    }


                    printBuilder.Append(salesitemsync[i].qty.ToString());
                    var Qtylength = salesitemsync[i].qty.ToString().Length;
                    var qtyPadding = (3 - Qtylength).ToString();

                    for (int l = 0; l < Convert.ToInt16(qtyPadding); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    printBuilder.Append(salesitemsync[i].TaxPer.ToString());
                    var Taxlength = salesitemsync[i].TaxPer.ToString().Length;
                    var taxPadding = (4 - (Taxlength)).ToString();
                    for (int l = 0; l < Convert.ToInt16(taxPadding); l++)
                    {
                        printBuilder.Append(" ");
                    }

                    var lineRate = Convert.ToDecimal(salesitemsync[i].Rate);

                    // Math.Round to two places uses banker's rounding by default, so 2.345 prints
                    // as 2.34 and 2.355 as 2.36; the amount below is rounded the same way.
                    lineRate = Math.Round(lineRate, 2);
                    printBuilder.Append(lineRate.ToString());
                    var Ratelength = salesitemsync[i].Rate.ToString().Length;
                    var ratePadding = (7 - (Ratelength)).ToString();

                    for (int l = 0; l < Convert.ToInt16(ratePadding); l++)
                    {
                        printBuilder.Append(" ");
                    }
                    var lineAmount = Convert.ToDecimal(salesitemsync[i].Amount);

                    lineAmount = Math.Round(lineAmount, 2);
                    printBuilder.Append(lineAmount.ToString());

                    // total sums the unrounded amounts, while rate and billAmount are rounded to
                    // two places after each addition; the GST sums need every line's GST amounts
                    // to parse as decimals.
                    total = total + Convert.ToDecimal(salesitemsync[i].Amount.ToString());
                    qty = qty + Convert.ToInt16(salesitemsync[i].qty.ToString());
                    rate = Math.Round(rate + Convert.ToDecimal(salesitemsync[i].Rate.ToString()), 2);
                    sgstTotal = sgstTotal + Convert.ToDecimal(salesitemsync[i].SGSTTaxAmt.ToString());
                    cgstTotal = cgstTotal + Convert.ToDecimal(salesitemsync[i].CGSTTaxAmt.ToString());
                    igstTotal = igstTotal + Convert.ToDecimal(salesitemsync[i].IGSTTaxAmt.ToString());
                    rdisc = rdisc + Convert.ToDecimal(salesitemsync[i].ItemDiscountAmt.ToString());
                    billAmount = Math.Round(billAmount + Convert.ToDecimal(salesitemsync[i].INetAmount.ToString()), 2);
                }

                printBuilder.Append("\n");
                printBuilder.Append("\t");
                printBuilder.Append("_______________________________________");
                printBuilder.Append("\t");
                printBuilder.Append("\n");
                for (int i = 0; i < 25; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(qty);

                var p = qty.ToString().Length;
               
                // Footer sums are padded to 6 characters from their text length; a value of 6 or
                // more characters gets no padding.
                for (int l = 0; l < 6 - p; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(rate);

                var t = rate.ToString().Length;

                for (int l = 0; l < 6 - t; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(total);
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                printBuilder.Append("\t");
                printBuilder.Append("=======================================");
                printBuilder.Append("\t");
                printBuilder.Append("\n");
                
                // Labels and values form two rows: the SGST, CGST and IGST totals sit under their
                // labels, padded to 12, 12 and 10 characters, with the rate discount and the cash
                // discount at the end of the rows.
                printBuilder.Append("SGSTTotal");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("CGSTTotal");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("IGSTTotal");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("RateDisc : ");
                printBuilder.Append(" ");
                printBuilder.Append(rdisc);
                printBuilder.Append("\n");

                printBuilder.Append(sgstTotal);
                var sgstLength = sgstTotal.ToString().Length;
               
                for (int l = 0; l < 12 - sgstLength; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(cgstTotal);

                var cgstLength = cgstTotal.ToString().Length;
                
                for (int l = 0; l < 12 - cgstLength; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append(igstTotal);

                var igstLength = igstTotal.ToString().Length;
                
                for (int l = 0; l < 10 - igstLength; l++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("CashDisc : ");
                printBuilder.Append(" ");
                printBuilder.Append(CashDisc);
                printBuilder.Append("\n");
                for (int i = 0; i < 26; i++)
                {
                    printBuilder.Append(" ");
                }
                // The <b> and </b> markers are appended as ordinary characters in the text.
                printBuilder.Append("<b>");
                printBuilder.Append("BillAmount : ");
                printBuilder.Append(" ");
                printBuilder.Append(billAmount);
                printBuilder.Append("</b>");
                printBuilder.Append("\n");
                printBuilder.Append("\n");
                printBuilder.Append("\t");
                printBuilder.Append("========================================");
                printBuilder.Append("\t");
                printBuilder.Append("\n");
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("***!Thank You!***");
            }
            catch (Exception ex)
            {
                // The exception is dropped without a message, and the caller gets whatever text
                // was appended before it.
                var s = ex.Message;
            }

            return salesitemsync;
        }

        /// <summary>
        /// Stores the numeric part of txtOrderNo, the text after the last hyphen, as
        /// vouchertable.orderno for this voucher, using the caller's command so the change joins
        /// SaveTrans's transaction. After INV-42 is saved the row holds 42, and ordernofn then
        /// offers 43.
        /// </summary>
        public void offlineUpdate(SqliteCommand cmd)
        {
            var autoNum = txtOrderNo.Text.ToString();
            string[] strAlpha = autoNum.Split('-');
            foreach (string s in strAlpha)
            {
                autoNum = s;
            }

            cmd.Parameters.Clear();
            cmd.CommandText = "update vouchertable set orderno=@orderno where VchID=@VchID";
            cmd.Parameters.AddWithValue("@orderno", autoNum);
            cmd.Parameters.AddWithValue("@VchID", VchID);

            // ExecuteReader runs the update; no rows are read from it.
            var reader = cmd.ExecuteReader();

        }

        /// <summary>
        /// Puts the numeric part of txtOrderNo into variables.Orderno and writes it to
        /// vouchertable.orderno for this voucher, on its own command with no transaction. Any
        /// failure, such as a number that ToInt16 cannot parse, is shown as a toast and closes the
        /// connection.
        /// </summary>
        public void maxorderno()
        {
            SQLiteConnection conn = new SQLiteConnection(dbPath, false);

            try
            {
                var autoNum = txtOrderNo.Text.ToString();
                string[] strAlpha = autoNum.Split('-');
                foreach (string s in strAlpha)
                {
                    autoNum = s;
                }

                variables.Orderno = autoNum;
                if (Convert.ToInt16(autoNum) < Convert.ToInt16(variables.Orderno))
                {
                    autoNum = (Convert.ToInt16(variables.Orderno)+1).ToString();
                }
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "update vouchertable set orderno=@orderno where VchID=@VchID";
                    cmd.Parameters.AddWithValue("@orderno", autoNum);
                    cmd.Parameters.AddWithValue("@VchID", VchID);

                    SqliteDataReader q = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                var s = ex.Message;
                Toast.MakeText(this, s.ToString(), ToastLength.Long).Show();
                connection.Close();
            }
        }
        /// <summary>
        /// Cancels the cart. For voucher 14, this clears temptable for the ledger. Otherwise it
        /// deletes every TABLESALESITEM line for LID (saved invoices stay), then opens the
        /// category screen.
        /// </summary>
        public void canc()
        {
            try
            {
                if ((VchID == "14"))
                {

                    using (var cmd = connection.CreateCommand())
                    {
                        connection.Open();

                        cmd.CommandText = "delete from temptable where LID=@LID";
                        cmd.Parameters.AddWithValue("@LID", LID);


                        // CartViewModels is emptied before the delete runs, so the list is empty
                        // even if the delete then fails into the catch.
                        CartViewModels.Clear();

                        // ExecuteReader runs the delete; the reader is never read.
                        SqliteDataReader reader = cmd.ExecuteReader();
                        cmd.Dispose();
                        connection.Close();
                    }
                }
                else
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        connection.Close();
                        connection.Open();

                        cmd.CommandText = "delete from TABLESALESITEM where LID=@LID";
                        cmd.Parameters.AddWithValue("@LID", LID);

                       
                        CartViewModels.Clear();

                        SqliteDataReader reader = cmd.ExecuteReader();
                        
                        cmd.Dispose();
                        connection.Close();
                    }
                }
                // Both branches end on the category screen and finish this one; after an exception
                // the catch closes the connection and this screen stays open.
                Intent intent = new Intent(this, typeof(categoryactivity));
                this.Finish();
                this.StartActivity(intent);

            }
            catch (Exception ex)
            {
                var s = ex.Message;
                connection.Close();
            }
        }


        #endregion
    }
}
