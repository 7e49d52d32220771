/*
 * Entry screen for either orders or sales, chosen by the voucher extra: it relabels two buttons,
 * fills a spinner with voucher types read from the local cloud.db3 SQLite file, and opens the
 * list, item, customer or sync actions. Picking a spinner entry stores its VchID in the static
 * variables class, which btnsync later passes to sqconnection.sync, and loads that type's
 * PrimaryCCIDS. Every navigation finishes this activity before starting the next, and Back or Home
 * returns to headingactivity with the exist extra.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using System.IO;

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERPCONNECT ORDER")]
    public class orderheadingactivity : Activity
    {


        #region Variables
        bll obj = new bll();
        /// <summary>
        /// The spinner adapter wraps this same list, so a spinner position is also an index into
        /// it.
        /// </summary>
        List<voucherdata> sdata = new List<voucherdata>();
        /// <summary>
        /// Points to cloud.db3 in the app's personal folder; fillvouchertype builds the same path
        /// again locally.
        /// </summary>
        private static string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);

        string cloud;
        string code;

        string voucher;
        string VchID;

        string id;

        Spinner s;
        Button new1;
        Button view;

        Button btnonlinesale;
        Button viewItems;
        Button btnsync;
        string demo;
        string user;
        string voucherId;

        #endregion


        #region OnCreate()
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.orderhead);

            var ad = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(ad);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            // cloud and code take the shared values unless variables.demo is "demo", in which case
            // fixed demo values are used.
            if (variables.demo != "demo")
            {
                cloud = variables.cloudname;
                code = variables.code;
            }
            else
            {
                cloud = "erpcloud.example,3300";
                code = "EvsaVelERPDemo36";
            }
            new1 = FindViewById<Button>(Resource.Id.btnnew);
            view = FindViewById<Button>(Resource.Id.btnview);
            viewItems = FindViewById<Button>(Resource.Id.btnviewItems);
            btnsync = FindViewById<Button>(Resource.Id.btnsync);

            btnsync = FindViewById<Button>(Resource.Id.btnsync);

            btnonlinesale = FindViewById<Button>(Resource.Id.btnonlinesale);

            // The null-conditional leaves voucher null when the intent has no extras, which falls
            // into the sales branch below.
            voucher = Intent.Extras?.GetString("voucher");
            if (voucher == "order")
            {
                btnonlinesale.Text = "VIEW ORDERS";
                view.Text = "PENDING ORDERS";

            }
            else
            {
                btnonlinesale.Text = "VIEW SALES";
                view.Text = "PENDING SALES";

            }
            s = FindViewById<Spinner>(Resource.Id.spinner2);
            // The handler is attached before fillvouchertype sets the adapter, so the spinner's
            // first automatic selection already runs s_ItemSelected and sets variables.VchID.
            s.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(s_ItemSelected);
            fillvouchertype();

            new1.Click += new1_Click;
            view.Click += view_Click;
            viewItems.Click += viewItems_Click;
            btnonlinesale.Click += btnonlinesale_Click;
            btnsync.Click += btnsync_Click;
        }
        #endregion

        private void viewItems_Click(object sender, EventArgs e)
        {
            // Finish runs before StartActivity so Back from the next screen does not return here.
            Intent intent = new Intent(this, typeof(ViewStockItemActivity));
            Finish();
            StartActivity(intent);
        }

        private void btnonlinesale_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(viewonlinesaleactivity));

            // In order mode the VchID extra is forced to 14; in sales mode it is whatever the
            // spinner last selected, or null if nothing was selected yet.
            if (voucher == "order")
                voucherId = "14";
            intent.PutExtra("VchID", voucherId);
            Finish();
            StartActivity(intent);

        }

        private void s_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var spinner = (Spinner)sender;

                // Because the query sorts by VchID, position 0 picks the lowest VchID.
                voucherId = sdata.ElementAt(e.Position).Id.ToString();
                variables.VchID = voucherId;

                connection = new SqliteConnection("Data Source=" + dbPath);

                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "SELECT PrimaryCCIDS,orderno from vouchertable where VchID=" + voucherId + "";
                    var reader = command.ExecuteReader();
                    // If several rows match, the last one's PrimaryCCIDS stays in variables; if
                    // none match, the previous value is kept.
                    while (reader.Read())
                    {
                        variables.PrimaryCCIDS = reader["PrimaryCCIDS"].ToString();
                        // A comma means more than one cost centre is listed, e.g. "3,7"; the toast
                        // only warns and the selection still stands.
                        if (variables.PrimaryCCIDS.Contains(","))
                        {
                            Toast.MakeText(this, "Multiple costcentres has been selected for this vouchertype", ToastLength.Short).Show();
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {

                // Any failure, including a query error, is shown as the full exception text in a
                // short toast.
                Toast.MakeText(this, ex.ToString(), ToastLength.Short).Show();

            }

        }
        private void btnsync_Click(object sender, EventArgs e)
        {
            sqconnection sqobj = new sqconnection();
            // Sync reads the shared variables, not the cloud and code fields set in OnCreate.
            string msg = sqobj.sync(variables.cloudname, variables.code, variables.VchID, variables.user.ToString());
            Toast.MakeText(this, msg.ToString(), ToastLength.Short).Show();
        }
        public void fillvouchertype()
        {
            try
            {
                string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                System.IO.Directory.CreateDirectory(folderPath);
                string path = System.IO.Path.Combine(folderPath, "cloud.db3");
                bool exists = System.IO.File.Exists(path);
                connection = new SqliteConnection("Data Source=" + path);
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    // Order mode lists child types of parent 14; sales mode lists parent-1 types
                    // limited to variables.SalesVchTypeIDs, unless VchID is "14".
                    if (voucher == "order")
                        command.CommandText = "SELECT VchID,VoucherType from vouchertable where ParentID=14 order by VchID ";
                    else
                    {
                        if (VchID == "14")
                        {
                            command.CommandText = "SELECT VchID,VoucherType from vouchertable where ParentID=14 order by VchID";

                        }
                        else
                        {
                            // SalesVchTypeIDs is pasted verbatim into IN(...), so it must be a
                            // comma-separated list of numbers such as 2,5.
                            command.CommandText = "SELECT VchID,VoucherType,PrimaryCCIDS from vouchertable where ParentID=1 and VchID in(" + variables.SalesVchTypeIDs + ") order by VchID";

                        }

                    }


                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {                       
                        // Convert.ToInt16 throws for IDs above 32767 or for non-numeric text,
                        // which jumps to the catch with only the earlier rows added.
                        sdata.Add(new voucherdata()
                        {
                            Name = reader["VoucherType"].ToString(),
                            Id = Convert.ToInt16(reader["VchID"].ToString())
                        });
                    }


                    // The adapter displays each voucherdata by calling its ToString.
                    ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.sample_list_item, sdata);
                    
                    s.Adapter = adapter;
                    command.Dispose();
                    connection.Close();

                }

            }
            catch (Exception ex)
            {
                // Errors are caught and dropped, leaving the spinner with whatever rows were added
                // before the failure; the connection is closed.
                string err = ex.Message;
                connection.Close();
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)

        {

            int id = item.ItemId;

            // Home is the action-bar up arrow enabled in OnCreate.
            if (id == Android.Resource.Id.Home)
            {

                this.Finish();

                Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(headingactivity));
                nextScreen.PutExtra("exist", "1");
                this.Finish();

                StartActivity(nextScreen);

                return true;

            }



            return base.OnOptionsItemSelected(item);

        }


        public override void OnBackPressed()
        {
            Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(headingactivity));
            nextScreen.PutExtra("exist", "1");
            this.Finish();

            StartActivity(nextScreen);
        }

        #region OfflineView_Click()
        /// <summary>
        /// Opens the entries not yet synced (offlineview=1): in order mode the pending orders,
        /// otherwise the same list screen as btnonlinesale.
        /// </summary>
        private void view_Click(object sender, EventArgs e)
        {
            Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(viewonlinesaleactivity));
            // The target is swapped before the extra is added, so either target receives
            // offlineview.
            if (voucher == "order")
                nextScreen = new Android.Content.Intent(this, typeof(viewcustomerpendingorderactivity));
            nextScreen.PutExtra("offlineview", "1");

        this.Finish();

        StartActivity(nextScreen);
    }
    #endregion

    #region New1()
    private void new1_Click(object sender, EventArgs e)
        {
            // No extras are passed, so the customer screen gets no voucher mode through the
            // intent.
            Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(customeractivity));
        this.Finish();
        StartActivity(nextScreen);
    }
    #endregion
}
}
