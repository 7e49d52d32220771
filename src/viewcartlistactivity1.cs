/*
 * Shows one customer's cart (LID) and lets the user save it as an order, cancel it or add items.
 * When the "click" extra is "0" it instead shows a saved order from OrderTable as a read-only
 * view. OnCreate binds the list through getCartItems, which fills CartViewModels and sums rate,
 * then calls ordernofn to pick the next order number. addorder copies CartViewModels into
 * OrderTable under that number, removes those items from temptable and calls sync when a network
 * is up. sync sends every OrderTable row through bll, deletes the orders the server reports and
 * refreshes OrderNoTable via maxorderno. The shared SqliteConnection is opened and closed around
 * each command, while sqlite-net connections are created per method for table creation and
 * inserts.
 */
using Android.App;
using Android.OS;   
using Android.Graphics.Drawables;
using Android.Annotation;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using Android.Database.Sqlite;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERPCONNECT")]
    public class viewcartlistactivity1 : Activity
    {
        Spinner s;
        string code;
        string cloud;
        string cid;
        string LID;
        string edit;
        string click;
        string VchID;
      
        /// <summary>
        /// Every method here uses this same database file in the Personal folder, whether through
        /// the Mono SqliteConnection or through a sqlite-net SQLiteConnection.
        /// </summary>
        static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");
    

        ListView ls;
        Button btnSave, btnCancel, btnAdd;
        TextView txtOrderNo, txtCustomer, txtAmount;
        /// <summary>
        /// Starts at 0 for each activity instance, and getCartItems adds each line's rounded
        /// subtotal to it. Calling getCartItems a second time would add every line again.
        /// </summary>
        Decimal rate=0;
       
        /// <summary>
        /// Set by ordernofn and then stamped by addorder on every inserted OrderTable row. It stays
        /// 0 if ordernofn fails.
        /// </summary>
        int orderno = 0;
        /// <summary>
        /// getCartItems returns this same list to the adapter, so a ListView position indexes
        /// straight into it in ls_ItemClick. addorder iterates it and clears it after saving.
        /// </summary>
        List<CartViewModel> CartViewModels = new List<CartViewModel>();
        bll obj = new bll();
        /// <summary>
        /// One connection shared by all methods. Each method opens it just before its commands and
        /// closes it afterwards, and ordernofn and sync close it first before reopening.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        private LinearLayout idsave;
        string id;
        string user;
        string OrderNo;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.viewcart);
            ColorDrawable cdactionbar = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(cdactionbar);

            btnAdd = (Button)FindViewById(Resource.Id.btnAdd);
            btnSave = FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            idsave = FindViewById<LinearLayout>(Resource.Id.idsave);
            txtCustomer = FindViewById<TextView>(Resource.Id.txtCustomer);
            txtAmount = FindViewById<TextView>(Resource.Id.txtAmount);
            txtOrderNo = FindViewById<TextView>(Resource.Id.txtOrderNo);
            cid = Intent.Extras.GetString("cid");
            LID = Intent.Extras.GetString("LID");
            click = Intent.Extras.GetString("click");
            edit = Intent.Extras.GetString("edit");
            OrderNo = Intent.Extras.GetString("OrderNo");
            VchID = variables.VchID;
            user = variables.user;
            // A "click" of "0" means the read-only order view, so the save/cancel bar is hidden.
            // Any other value, including a missing extra (null), shows it.
            if (click == "0")
            {
                idsave.Visibility = ViewStates.Gone;
            }
            else
            {
                idsave.Visibility = ViewStates.Visible;
            }

            ls = FindViewById<ListView>(Resource.Id.lstview);
            CartViewModels.Clear();
            // getCartItems also accumulates rate, so it must run before txtAmount is set from rate
            // below.
            ls.Adapter = new CartViewModelAdapter(this, Resource.Layout.cartcustomRow, getCartItems());
            
            ls.ItemClick += ls_ItemClick;
            btnAdd.Click += BtnAdd_Click;
            btnSave.Click += BtnSave_Click;
            btnCancel.Click += BtnCancel_Click;

            // By this point getCartItems has finished summing, so rate holds the cart total shown
            // in the amount field.
            txtAmount.Text = rate.ToString();
            
            
            // Runs after the list is bound. It fills both txtOrderNo and txtCustomer.
            ordernofn();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // The order is only discarded if the user confirms with "Yes", which calls canc. The
            // negative button just closes the dialog.
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");
            alert.SetMessage("Are you sure you want to cancel the order?");
            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {
                canc();
            });
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            addorder();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The cart rows stay in temptable, so getCartItems can read them back when this screen
            // is opened again for the same LID.
            Intent i = new Intent(ApplicationContext, typeof(categoryactivity));
            Finish();
            this.StartActivity(i);
        }

        void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Tapping a line opens it for editing only when the "click" extra was absent. "0"
            // (read-only view) or any other value ignores taps.
            if (click==null)
            {
                var i = new Intent(this, typeof(cartactivity1));
                var item = ls.GetItemAtPosition(e.Position);
                List<CartViewModel> pnr = new List<CartViewModel>();

                var ItemNo = CartViewModels[e.Position].id.ToString();
                var qty = CartViewModels[e.Position].qty.ToString();
                var name = CartViewModels[e.Position].Name.ToString();
                var ItemName = name;
                // name is reused here: the item name was kept in ItemName, and name now holds the
                // item id sent as "ItemID".
                name = CartViewModels[e.Position].itemid.ToString();

                i.PutExtra("cid", cid.ToString());
                i.PutExtra("ItemNo", ItemNo);
                i.PutExtra("ItemID", name);
                i.PutExtra("qty", qty);
                i.PutExtra("LID", LID);
                i.PutExtra("cid", cid);
                i.PutExtra("ItemName", ItemName);
                i.PutExtra("edit", edit);

               
                // Finish is called before starting cartactivity1, so this screen is not left on
                // the back stack.
                Finish();
                this.StartActivity(i);
            }
        }

        private List<CartViewModel> getCartItems()
        {
            try
            {
                    var db = new SQLiteConnection(dbPath, false);
                    TableQuery<temptable> table = db.Table<temptable>();
                connection.Open();

                using (var command = connection.CreateCommand())
                    {

                    // Read-only mode reads a saved order from OrderTable, filtered by customer and
                    // order number and joined to itemtable for the item name. Otherwise it reads
                    // the working cart in temptable for the customer. Both queries return the same
                    // column names, which the loop reads by name.
                    if (click == "0")
                    {
                        command.CommandText = "SELECT o._Id,i.ItemName,o.Rate,o.qty,o.ItemID from " +
                        " OrderTable o inner join itemtable i on o.ItemID=i.ItemID where o.LID=@LID and OrderNo=@OrderNo";
                        command.Parameters.AddWithValue("@LID", LID);
                        command.Parameters.AddWithValue("@OrderNo", OrderNo);
                    }
                    else {
                        command.CommandText = "SELECT _Id,ItemName,Rate,qty,ItemId from" +
                        " temptable where LID=@LID";
                        command.Parameters.AddWithValue("@LID", LID);
                    }


                        var r = command.ExecuteReader();
                        
                        
                        int i = 0;
                        while (r.Read())
                        {
                            // Rate and qty are read as text and parsed with Convert.ToDecimal. A
                            // value that does not parse throws to the catch, leaving only the rows
                            // read so far in the list.
                            Decimal itemrate = Convert.ToDecimal(r["Rate"].ToString());
                            Decimal qtys = Convert.ToDecimal(r["qty"].ToString());
                            Decimal roundof_itemrate = Decimal.Round(itemrate, 2,
                                    MidpointRounding.ToEven);
                              
                            
                            // The subtotal uses the unrounded rate and is then rounded to 2 places
                            // with Decimal.Round's default banker's rounding. For example, qty 3 ×
                            // rate 10.335 = 31.005 becomes 31.00, and qty 2 × rate 1.2345 = 2.469
                            // becomes 2.47.
                            Decimal subtotal = qtys * itemrate;
                            Decimal roundedSubtotal = Decimal.Round(subtotal, 2);

                            rate = rate + roundedSubtotal;



                            // i is a 1-based display counter passed as the view model's first
                            // field. It is not the table's _Id.
                            i++;
                        // The line keeps the raw Rate and qty text, and only the subtotal is the
                        // rounded value.
                        CartViewModels.Add(new CartViewModel(i.ToString(),
                                r["ItemName"].ToString(),
                                r["ItemId"].ToString(),
                                r["qty"].ToString(),
                                r["Rate"].ToString(),
                                roundedSubtotal.ToString(),
                                "","","","","","","","","","","","",""
                                
                                )
                               );
                        }

                        command.Dispose();
                        connection.Close();

                    }
            }
        
            catch (Exception ex)
            {
                // Any exception is swallowed, and the screen shows whatever lines were added
                // before it.
                string err = ex.Message;
            }


            // Returns the field itself, so the adapter and CartViewModels share one list.
            return CartViewModels;
        }


        /// <summary>
        /// Picks the next order number as the larger of (highest OrderNo in local OrderTable + 1)
        /// and (highest MaxOrderNo in OrderNoTable + 1). OrderNoTable holds the server's numbers,
        /// so a number already used locally or on the server is not reused. Example: local max 7
        /// gives sno "8", OrderNoTable max 12 gives sno1 "13", so orderno is 13. With both tables
        /// empty, the result is 1.
        /// </summary>
        public void ordernofn()
        {
            try
            {
                int orderno1;


                var db = new SQLiteConnection(dbPath, false);

                // Creating both tables if missing keeps the max() queries below from failing on a
                // fresh database.
                db.CreateTable<OrderTable>();
                db.CreateTable<OrderNoTable>();

                OrderTable row = new OrderTable();


                using (SqliteCommand command = connection.CreateCommand())
                {
                    string sno = string.Empty;
                    string sno1 = string.Empty;

                    // Closes first so the Open does not run on a connection an earlier method left
                    // open.
                    connection.Close();
                    connection.Open();

                    // On an empty table max() returns a single NULL, and NULL+1 stays NULL. It
                    // reads as "", which is replaced by "1".
                    command.CommandText = "SELECT max(OrderNo)+1  FROM OrderTable";

                    SqliteDataReader rdr = command.ExecuteReader();

                    rdr.Read();
                    sno = rdr[0].ToString();

                    if (sno == "")
                    {
                        sno = "1";
                    }
                    command.Dispose();
                    connection.Close();






                    connection.Open();

                    command.CommandText = "SELECT max(MaxOrderNo)+1 as MaxOrderNo  FROM OrderNoTable";

                    SqliteDataReader rdr1 = command.ExecuteReader();

                    // max() yields one row even when OrderNoTable is empty; its NULL reads as "",
                    // so sno1 starts at 1.
                    while (rdr1.Read())
                    {


                        var value = rdr1["MaxOrderNo"].ToString();
                        if (value == "")
                        {

                            sno1 = "1";
                        }
                        else
                        {
                            sno1 = rdr1["MaxOrderNo"].ToString();
                        }

                    }

                    orderno = Convert.ToInt32(sno1.ToString());

                    // When the two candidates are equal, sno is used, which gives the same number.
                    if (Convert.ToInt32(sno1.ToString()) > Convert.ToInt32(sno.ToString()))
                    {

                        orderno = Convert.ToInt32(sno1.ToString());

                    }
                    else
                    {
                        orderno = Convert.ToInt32(sno.ToString());
                    }


                    orderno1 = Convert.ToInt32(orderno.ToString());

                    txtOrderNo.Text = orderno.ToString();

                    // The customer name comes from the shared variables class, not from a lookup
                    // by LID.
                    txtCustomer.Text = variables.LName.ToString();

                    connection.Close();
                    command.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Failures are swallowed, leaving orderno at 0 and the order number field
                // unchanged.
                string err = ex.Message;
            }

        }


        /// <summary>
        /// Saves the cart as one OrderTable row per line. All rows share orderno, LID, VchID, user
        /// and a timestamp taken per row. The saved lines are then deleted from temptable, and sync
        /// runs if a network is connected. Both success and failure finish this screen and open
        /// customeractivity.
        /// </summary>
        public void addorder()
        {

         
            try
            {
                

                var db = new SQLiteConnection(dbPath, false);


                for (int i = 0; i < CartViewModels.Count(); i++)
                {

                    // Makes sure OrderTable exists before the first insert. An existing table is
                    // left in place.
                    db.CreateTable<OrderTable>();

                    OrderTable row = new OrderTable();


                    row.OrderNo = orderno;
                    // LID must parse as int and VchID as Int16. If either fails, the catch runs
                    // with earlier rows already inserted and temptable untouched.
                    row.LID = Convert.ToInt32(LID.ToString());
                    var itemid = CartViewModels[i].itemid.ToString();
                    row.ItemID = itemid.ToString();

                    row.Rate = CartViewModels[i].rate.ToString();
                    row.qty = CartViewModels[i].qty.ToString();
                    row.VchID =  Convert.ToInt16(VchID.ToString());
                    row.UserName = user.ToString();
                    
                    // The time is formatted to text and parsed back with Convert.ToDateTime, which
                    // drops fractions of a second.
                    var date = (System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));

                    row.Date = Convert.ToDateTime(date.ToString());
                    db.Insert(row);


                }

                db.Close();
                using (var command = connection.CreateCommand())
                {
                    // Each cart line is deleted by item id and customer, one command per line.
                    // Parameters are cleared first so earlier @ItemID values do not pile up on the
                    // reused command.
                    for (int i = 0; i < CartViewModels.Count(); i++)
                    {
                        connection.Open();
                        var tid = CartViewModels[i].itemid.ToString();
                        command.CommandText = "delete from temptable where ItemID=@ItemID and LID=@LID";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("@ItemID", tid);
                        command.Parameters.AddWithValue("@LID", LID);
                        var r = command.ExecuteReader();
                        command.Dispose();
                        connection.Close();
                    }
                }
                CartViewModels.Clear();
                Toast.MakeText(ApplicationContext, "OrderNo" + orderno + " has been Saved", ToastLength.Long).Show();

                var connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                // ActiveNetworkInfo is null with no network at all: the order stays pending.
                var isOnline = activeConnection != null && activeConnection.IsConnected;

                // When offline, the rows stay in OrderTable and are sent only by a later sync.
                if (isOnline)
                {
                    sync();
                }
                Intent i1 = new Intent(ApplicationContext, typeof(customeractivity));
                Finish();
                this.StartActivity(i1);
            }
            catch (Exception ex)
            {
                // The error text is shown, and the user is still sent back to customeractivity.
                string err = ex.Message;
                Toast.MakeText(ApplicationContext, err, ToastLength.Long).Show();
                Intent i1 = new Intent(ApplicationContext, typeof(customeractivity));
                Finish();
                this.StartActivity(i1);
            }
            
        }

        /// <summary>
        /// Sends every row of local OrderTable to the server through obj.sync, one call per row. It
        /// then reads the order numbers the server reports via syncstatusview and deletes those
        /// orders locally. Rows the server does not report stay for a later sync. maxorderno then
        /// refreshes OrderNoTable so ordernofn skips numbers the server holds.
        /// </summary>
        public void sync()
        {
            try
            {
                var db = new SQLiteConnection(dbPath, false);
                TableQuery<OrderTable> table = db.Table<OrderTable>();

                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "SELECT _Id,ItemID,Rate,qty,LID,UserName,Date, OrderNo from OrderTable";

                    var r = command.ExecuteReader();
                    while (r.Read())
                    {
                        // The stored Date is reformatted as dd-MMM-yyyy HH:mm:ss text before
                        // sending.
                        var date = (Convert.ToDateTime(r["Date"].ToString()).ToString("dd-MMM-yyyy HH:mm:ss"));
                        SqlCommand command1 = new SqlCommand();


                        // Each call gets a new SqlCommand, plus the cloudname and code from the
                        // shared variables class.
                        obj.sync(r["ItemID"].ToString(), r["Rate"].ToString(), r["qty"].ToString(),"0",
                               r["OrderNo"].ToString(), r["LID"].ToString(), r["UserName"].ToString(),date.ToString(), variables.cloudname, variables.code, command1);



                    }

                    // The local connection is closed before querying the server, and each delete
                    // below reopens it.
                    command.Dispose();
                    connection.Close();



                    var syncedReader = obj.syncstatusview(variables.cloudname, variables.code);


                    List<string> syncedOrderNos = new List<string>();

                    syncedOrderNos.Clear();

                    while (syncedReader.Read())
                    {
                        syncedOrderNos.Add(syncedReader["orderno"].ToString());
                    }


                    using (var command2 = connection.CreateCommand())
                    {
                        // One delete runs per order number the server reports, removing every line
                        // of that order.
                        for (int i = 0; i < syncedOrderNos.Count(); i++)
                        {
                            var syncedOrderNo = syncedOrderNos[i].ToString();
                            connection.Close();
                            connection.Open();
                            command2.CommandText = "delete from OrderTable where orderno=@orderno";
                            command2.Parameters.Clear();
                            command2.Parameters.AddWithValue("@orderno", syncedOrderNo);
                            var r2 = command2.ExecuteReader();
                            command2.Dispose();
                            connection.Close();
                        }
                    }
                }



                
                    // Reached only if nothing above threw, so a failed sync neither refreshes
                    // OrderNoTable nor shows "sync done".
                    maxorderno();
                

                Toast.MakeText(ApplicationContext, "sync done", ToastLength.Long).Show();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Errors are matched by exact message text. A missing OrderTable shows an
                // empty-cart message. A missing 'sp_sync' shows an update hint and then the raw
                // message. Any other error shows only the raw message.
                if (err == "SQLite error\r\nno such table: OrderTable")
                {
                    Toast.MakeText(ApplicationContext, "You are having an empty cart", ToastLength.Long).Show();
                }
                else
                {
                    if (err == "Could not find stored procedure 'sp_sync'.")
                    {
                        Toast.MakeText(ApplicationContext, "Please Update New ZensaNo Exe And Update Database", ToastLength.Long).Show();
                    }
                    Toast.MakeText(ApplicationContext, err.ToString(), ToastLength.Long).Show();
                }
            }

        }
        /// <summary>
        /// Replaces OrderNoTable with the server's order numbers; ordernofn has created the table.
        /// </summary>
        public void maxorderno()
        {
            var db = new SQLiteConnection(dbPath, false);
            // The server reader is fetched outside the try, so a failure here goes to the caller,
            // which is sync's catch.
            var orderNoReader = obj.syncstatusview1(variables.cloudname, variables.code);
            string sno = string.Empty;

            try
            {

                using (var command = connection.CreateCommand())
                {

                    connection.Open();

                    // Removes all old rows first. If OrderNoTable does not exist this throws, and
                    // the catch creates and fills the table instead.
                    command.CommandText = "delete from OrderNoTable";

                    var r = command.ExecuteReader();

                    db.CreateTable<OrderNoTable>();

                    OrderNoTable row = new OrderNoTable();
                    while (orderNoReader.Read())
                    {
                        // Each order number reported by the server becomes one MaxOrderNo row, so
                        // ordernofn's max()+1 starts past the largest.
                        row.MaxOrderNo = Convert.ToInt32(orderNoReader["orderno"].ToString());
                        db.Insert(row);
                    }




                    command.Dispose();
                    connection.Close();
                }



            }
            catch (Exception ex)
            {
                string err = ex.Message;

                if (err == "SQLite error\r\nno such table: OrderNoTable")
                {
                    db.CreateTable<OrderNoTable>();

                    OrderNoTable row = new OrderNoTable();
                    while (orderNoReader.Read())
                    {
                        row.MaxOrderNo = Convert.ToInt32(orderNoReader["orderno"].ToString());
                        db.Insert(row);
                    }
                }



            }
        }

        /// <summary>
        /// Discards the customer's working cart by deleting all of its temptable rows, then returns
        /// to categoryactivity. On failure the user stays on this screen with no message.
        /// </summary>
        public void canc()
        {

            try
            {

                using (var command = connection.CreateCommand())
                {

                    connection.Open();
                    command.CommandText = "delete from temptable where LID=@LID";
                    command.Parameters.AddWithValue("@LID", LID);
                    // The in-memory list is cleared before the delete runs.
                    CartViewModels.Clear();

                  
                    var r = command.ExecuteReader();

                    command.Dispose();
                    connection.Close();
                }
                Intent i1 = new Intent(ApplicationContext, typeof(categoryactivity));
                Finish();
                this.StartActivity(i1);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }

        }

    }
  
}
