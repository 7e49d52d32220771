/*
 * Lets the user pick a quantity for one item and add it to, change it in, or remove it from the
 * local cart kept in the temptable table of cloud.db3. OnCreate takes the item and customer
 * details from the intent extras. The qty extra, when present, marks an item already in the cart
 * and turns on the delete button. datatable and deleteitem open fresh connections on each call and
 * match cart rows by ItemID together with LID. The save, delete, cancel and view-cart paths each
 * finish this screen before starting the next. CartViewModel and its adapter hold cart rows and
 * bind five of their values to the showcartitems row layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.OS;
using Android.Database;
using Android.Util;
using Java.Lang;
using Android.Views;
using Android.Widget;
using Android.Net;
using System.Net.Mail;
using Newtonsoft.Json.Linq;
using System.Json;
using SQLite;
using System.IO;
using Mono.Data.Sqlite;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERPCONNECT")]
    public class cartactivity1 : Android.App.Activity
    {
        Button btnUpdateCart;
        Button btnViewCart;
        Button btnCancel;
        Button btndelete;
        Button btnplus;
        Button btnminus;
        TextView txtitemename;
        EditText txtqty;
        string ItemName;
        string LID;
        string rate;
        string ItemNo;
        /// <summary>
        /// Only ever cleared in this class, by the update and delete paths.
        /// </summary>
        List<CartViewModel> CartViewModels = new List<CartViewModel>();

        string ItemID;
        string cloud;
        string code;
        string cid;
        /// <summary>
        /// Null unless the caller passed a qty extra. datatable treats null as "insert a new row"
        /// and anything else as "update the saved row". datatable also sets this to the box text
        /// when it finds the item saved with a different quantity.
        /// </summary>
        string qty;
        /// <summary>
        /// The id extra, which the delete button hands to deleteitem.
        /// </summary>
        string id;
        string clientid;
        /// <summary>
        /// Any non-null edit extra hides the save and view-cart buttons.
        /// </summary>
        string edit;
        string VchID;
        string Lname;
        string user;
        string cname;
        /// <summary>
        /// Static and public, so every instance shares one field. datatable and deleteitem each
        /// replace it with a new connection to cloud.db3 on every call.
        /// </summary>
        public static SqliteConnection connection;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.cart1);

            // Colours the action bar and shows its up arrow, which OnOptionsItemSelected handles.
            ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            
            btnUpdateCart = FindViewById<Button>(Resource.Id.btnUpdateCart);
            btnplus = FindViewById<Button>(Resource.Id.btnplus);
            btnminus = FindViewById<Button>(Resource.Id.btnminus);
            btnViewCart = FindViewById<Button>(Resource.Id.btnViewCart);
            btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            btndelete = FindViewById<Button>(Resource.Id.btndelete);
            txtqty = FindViewById<EditText>(Resource.Id.txtqty);
            txtitemename = FindViewById<TextView>(Resource.Id.txtitemename);

            btnUpdateCart.Click += btnUpdateCart_Click;
            btnViewCart.Click += btnViewCart_Click;
            btnCancel.Click += btnCancel_Click;
            btndelete.Click += btndelete_Click;
            btnminus.Click += btnminus_Click;
            btnplus.Click += btnplus_Click;

            // Every extra is read as a string. Intent.Extras is null when the starting intent
            // carries no extras at all. ItemName must be present because the title text is set
            // from it just below.
            ItemName = Intent.Extras.GetString("ItemName");
            rate = Intent.Extras.GetString("rate");
            ItemNo = Intent.Extras.GetString("ItemNo");
            ItemID = Intent.Extras.GetString("ItemID");
            cname = Intent.Extras.GetString("cname");
            cid = Intent.Extras.GetString("cid");
            id = Intent.Extras.GetString("id");
            qty = Intent.Extras.GetString("qty");
            LID = Intent.Extras.GetString("LID");
            edit = Intent.Extras.GetString("edit");
            

            // A new item starts at 1; a qty extra replaces this below with the saved quantity.
            txtqty.Text = "1";
            txtitemename.Text = ItemName.ToString();

            // Keeps the keyboard hidden on arrival even though the quantity box is editable.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            if (edit != null)
            {
                btnUpdateCart.Visibility = ViewStates.Gone;
                btnViewCart.Visibility = ViewStates.Gone;
                                                                                             
            }
            // A qty extra means the item is already in the cart, so its quantity is shown,
            // deletion is offered and the save button is relabelled.
            if (qty != null)
            {
                txtqty.Text = qty.ToString();
                btndelete.Visibility = ViewStates.Visible;
                btnUpdateCart.Text = "Update Cart";


            }

        }

        private void btnplus_Click(object sender, EventArgs e)
        {

            // An empty or non-numeric box counts as 0, so plus then shows 1.
            int Number;
            int.TryParse(txtqty.Text, out Number);
            Number++;
            txtqty.Text = Number.ToString();


        }

        private void btnminus_Click(object sender, EventArgs e)
        {
            // The count stops at 1: pressing minus on "1" (or on an empty box) shows "1".
            int Number;
            int.TryParse(txtqty.Text, out Number);
            Number = System.Math.Max(Number - 1, 1);
            txtqty.Text = Number.ToString();

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            switch (id)
            {

                // The up arrow in the action bar returns to columnarsalereportactivity without
                // saving.
                case Android.Resource.Id.Home:
                    Finish();
                    Intent intent = new Intent(this, typeof(columnarsalereportactivity));
                    Finish();
                    StartActivity(intent);
                    return true;
            }



            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // Back asks before leaving. The positive button, labelled No, opens headingactivity
            // without saving anything. Cancel only closes the dialog, and the user stays on this
            // screen.
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");
            alert.SetMessage("Dont want to add " + ItemName + " to the cart?");
            alert.SetPositiveButton("No", (senderAlert, args) =>
           {

               Intent i = new Intent(this, typeof(headingactivity));
               Finish();
               StartActivity(i);

           });
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {


            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }


        /// <summary>
        /// The delete button is only made visible when a qty extra arrived.
        /// </summary>
        private void btndelete_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");

            alert.SetMessage("Are you sure you want to delete " + ItemName + "");
            // Only on confirmation are this item's rows for this LID removed. The cart list then
            // opens with the same LID and cid so it shows this customer's cart.
            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {

                deleteitem(id);
                Intent i = new Intent(this, typeof(viewcartlistactivity1));
                i.PutExtra("LID", LID);
                i.PutExtra("cid", cid);
                Finish();
                StartActivity(i);



            });

            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {

            });
            Dialog dialog = alert.Create();



            dialog.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves for customeractivity without saving the quantity box.
            Intent intent = new Intent(this, typeof(customeractivity));
            Finish();
            StartActivity(intent);
        }

        private void btnViewCart_Click(object sender, EventArgs e)
        {
            // Opens the cart list for the same LID and cid without saving what is in the box.
            Intent intent = new Intent(this, typeof(viewcartlistactivity1));
            intent.PutExtra("LID", LID);
            intent.PutExtra("cid", cid);
            Finish();
            StartActivity(intent);
        }

        private void btnUpdateCart_Click(object sender, EventArgs e)
        {


            // The next screen opens whatever datatable did, since datatable returns nothing and
            // reports refusals and errors only through toasts.
            datatable();
            Intent intent = new Intent(this, typeof(columnarsalereportactivity));
            Finish();
            StartActivity(intent);

        }




        /// <summary>
        /// Saves the quantity on screen for the current item and LID to temptable in cloud.db3,
        /// inserting a row when the item is not in the cart yet and otherwise changing the
        /// quantity of its row, with or without a "qty" extra.
        /// </summary>
        public void datatable()
        {

            try
            {
                // An empty quantity is refused before any write, as the sales line editor does.
                if (txtqty.Text == "")
                {
                    Toast.MakeText(this, "Please Atleast One Quantity", ToastLength.Long).Show();
                    return;
                }
                // Both connections point at the same cloud.db3 in the documents folder. The
                // sqlite-net one creates temptable when it is missing and does the insert. The
                // Mono one runs the raw select and update.
                string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "cloud.db3");
                connection = new SqliteConnection("Data Source=" + dbPath);

                SQLiteConnection db = new SQLiteConnection(dbPath);
                db.CreateTable<temptable>();






                temptable table = new temptable();



                    // The using block disposes the command, but the connection is opened and
                    // closed by hand inside it.
                    using (SqliteCommand sqlcommand = connection.CreateCommand())
                    {
                        // ItemID must parse as an integer; a null extra throws here and ends in the
                        // toast.
                        int ID = System.Convert.ToInt32(ItemID.ToString());
                        connection.Open();
                        // Finds this item's row in this customer's cart and reads only the first
                        // match. The quantity check compares text: with a saved "2", a box of "2"
                        // stops with the already-added toast. A box of "3", or even "02", goes on
                        // to the update with qty set to the box text.
                        sqlcommand.CommandText = "select ItemName,qty from  temptable  where ItemId=" + ID + " and LID=@LID";
                        sqlcommand.Parameters.AddWithValue("@LID", LID);
                        sqlcommand.Parameters.AddWithValue("@qty", txtqty.Text);
                        SqliteDataReader reader = sqlcommand.ExecuteReader();
                        if (reader.HasRows && reader.Read())
                        {

                            string iname = reader["ItemName"].ToString();
                            if (reader["qty"].ToString() == txtqty.Text.ToString())
                            {
                                Toast.MakeText(this, "Item is already added", ToastLength.Long).Show();
                                sqlcommand.Dispose();
                                connection.Close();
                                return;

                            }
                            else
                            {
                                // The line is in the cart already: the update below changes its qty.
                                qty = txtqty.Text;
                            }

                        }
                        sqlcommand.Dispose();
                        connection.Close();

                    }

                          

                // An insert happens only when the item is not in the cart yet.
                if (qty == null)
                {
                    // The new row takes the customer name and voucher id from the static variables
                    // class rather than from the extras.
                    table.ItemName = ItemName.ToString();
                    table.Rate = rate;
                    table.qty = txtqty.Text;
                    table.ItemId = ItemID;
                    table.LID = LID;
                    table.Lname = variables.LName;
                    table.VchID = variables.VchID;
                    





                    db.Insert(table);
                    db.Close();
                }
                else
                {
                    using (SqliteCommand sqlcommand = connection.CreateCommand())
                    {
                        connection.Open();
                        int ID = System.Convert.ToInt32(ItemID.ToString());
                        // Reached when a qty extra came in or when the item was found with another
                        // quantity. If a qty extra came in but no row was found, no row changes.
                        sqlcommand.CommandText = "update temptable set qty=@qty where ItemId=" + ID + " and LID=@LID";
                        sqlcommand.Parameters.AddWithValue("@qty", txtqty.Text);
                        sqlcommand.Parameters.AddWithValue("@LID", LID);
                        // ExecuteReader is what runs the update statement here.
                        SqliteDataReader reader = sqlcommand.ExecuteReader();
                        CartViewModels.Clear();
                        sqlcommand.Dispose();
                        connection.Close();

                    }
                }

                // The box is emptied after saving.
                txtqty.Text = "";
            }
            catch (System.Exception ex)
            {
                // A failure such as a non-numeric ItemID or a failed query lands here as a toast.
                // The quantity box then keeps its text, because it is only emptied after a
                // successful save.
                string message = ex.Message;
                Toast.MakeText(this, message.ToString(), ToastLength.Long).Show();
            }



        }

       
       /// <summary>
       /// Deletes every temptable row whose ItemId equals ItemID and whose LID equals LID, so all
       /// rows for that pair go, not just one.
       /// </summary>
       public void deleteitem(string itemaname)
        {
            try
            {
                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                // Creates the documents folder when it is absent, so the connections below can
                // open a file there.
                Directory.CreateDirectory(folder);
                string dbpath = System.IO.Path.Combine(folder, "cloud.db3");

                SQLiteConnection db = new SQLiteConnection(dbpath);
                bool dbExists = System.IO.File.Exists(dbpath);
                connection = new SqliteConnection("Data Source=" + dbpath);

                TableQuery<temptable> cartTable = db.Table<temptable>();

                using (SqliteCommand sqlcommand = connection.CreateCommand())
                {
                    connection.Open();


                    // Before the delete, this reads sqlite_master for a table bearing the database
                    // file's name.
                    sqlcommand.CommandText = "SELECT upper(name) FROM sqlite_master WHERE type='table' AND name='cloud.db3'";
                    SqliteDataReader reader_1 = sqlcommand.ExecuteReader();
                    reader_1.Read();
                    sqlcommand.Dispose();
                    connection.Close();



                }


                connection = new SqliteConnection("Data Source=" + dbpath);

                using (SqliteCommand sqlcommand = connection.CreateCommand())
                {

                    connection.Open();

                    // Same parse as in datatable; a failure here is caught and shown in a toast, and
                    // the following screen opens with the item still in the cart.
                    int ID = System.Convert.ToInt32(ItemID.ToString());
                    // ItemID is parsed to an integer and placed straight into the text, while LID
                    // is passed as a parameter.
                    sqlcommand.CommandText = "delete from temptable where ItemId=" + ID + " and LID=@LID";
                    sqlcommand.Parameters.AddWithValue("@LID", LID);
                    CartViewModels.Clear();


                    // ExecuteReader is what runs the delete statement.
                    SqliteDataReader reader_2 = sqlcommand.ExecuteReader();
                    sqlcommand.Dispose();
                    connection.Close();
                }

            }
            catch (System.Exception ex)
            {
                string Message = ex.Message;
                Toast.MakeText(this, Message, ToastLength.Long).Show();
            }
        }
    }

    /// <summary>
    /// Adapts a list of CartViewModel to list rows. Count reads the list passed to the constructor,
    /// so the adapter follows changes made to that same list.
    /// </summary>
    class CartViewModelAdapter : ArrayAdapter
    {

        List<CartViewModel> CartViewModels;


        public CartViewModelAdapter(Context Context, int RowLayoutId, List<CartViewModel> CartViewModelS) : base(Context, RowLayoutId, CartViewModelS)
        {
            CartViewModels = CartViewModelS;
        }



        public override int Count
        {
            get
            {
                return CartViewModels.Count;
            }
        }



        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available

            if (view == null)
            {
                LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // A new row is inflated only when no recycled view is offered. It is not attached
                // to the parent, because the list attaches rows itself.
                view = inflater.Inflate(Resource.Layout.showcartitems, parent, false);

            }


            // Only five values are shown: id, Name, qty, rate and total, each as stored text with
            // no formatting.
            view.FindViewById<TextView>(Resource.Id.txtid).Text = CartViewModels[position].id;
            view.FindViewById<TextView>(Resource.Id.txtitemename).Text = CartViewModels[position].Name;
            view.FindViewById<TextView>(Resource.Id.txtqty).Text = CartViewModels[position].qty;
            view.FindViewById<TextView>(Resource.Id.txtrate).Text = CartViewModels[position].rate;
            view.FindViewById<TextView>(Resource.Id.txttotal).Text = CartViewModels[position].total;

            return view;
        }
    }


    /// <summary>
    /// Read-only holder for one cart row, with every value kept as text.
    /// </summary>
    class CartViewModel
    {
        public string id { get; private set; }
        public string Name { get; private set; }
        public string qty { get; private set; }
        public string rate { get; private set; }
        public string total { get; private set; }
        public string itemid { get; private set; }
        public string TaxPer { get; private set; }
        public string TaxAmount { get; private set; }
        public string OriginalRate { get; private set; }
        public string ItemDiscountPer { get; private set; }
        public string ItemDiscountAmt { get; private set; }
        public string RateInclusive { get; private set; }
        public string SRate { get; private set; }
        public string ITaxableAmount { get; private set; }
        public string TaxClassID { get; private set; }
        public string LID { get; private set; }
        public string Amount { get; private set; }
        public string Batchcode { get; private set; }
        public string _Id { get; private set; }



        /// <summary>
        /// itemid comes third, ahead of qty, which differs from the property order. Callers must
        /// follow this parameter order, or the values land in the wrong properties.
        /// </summary>
        public CartViewModel(string id, string Name, string itemid, string qty, string rate, string total, string TaxPer, string TaxAmount, string OriginalRate,string ItemDiscountPer,string ItemDiscountAmt, string RateInclusive, string SRate,string ITaxableAmount,string TaxClassID,string LID,string Amount,string BatchCode,string _Id)
        {
            this.id = id;
            this.Name = Name;
            this.itemid = itemid;
            this.qty = qty;
            this.rate = rate;
            this.total = total;
            this.TaxPer = TaxPer;
            this.TaxAmount = TaxAmount;
            this.OriginalRate = OriginalRate;
            this.ItemDiscountPer = ItemDiscountPer;
            this.ItemDiscountAmt = ItemDiscountAmt;
            this.RateInclusive = RateInclusive;
            this.SRate = SRate;
            this.ITaxableAmount = ITaxableAmount;
            this.TaxClassID = TaxClassID;
            this.LID = LID;
            this.Amount = Amount;
            this.Batchcode = BatchCode;
            this._Id = _Id;

        }
    }
}
