/*
 * Lists the items of one category from the local SQLite stock table and sends the user on to a
 * cart or item screen. OnCreate binds the views and fills the list through getItems, which
 * rebuilds the shared SuperAwesomeModels list from the database. The search button and a tap on
 * the search box set the search flag and refill the list, filtered by the typed text. A row tap
 * reads that row's fields from the same list and passes them to a cart screen chosen by
 * variables.VchID. Each way out finishes this activity before starting the next one.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace EVSAVEL
{
    [Activity(Label = "IBIZERPCONNECT")]
    public class columnarsalereportactivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before any FindViewById call below, or those lookups find
            // nothing.
            SetContentView(Resource.Layout.CategoryContent);
            Android.Graphics.Drawables.ColorDrawable colorDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            ActionBar bar;
            bar = ActionBar;

            // Set the background to our new ColorDrawable.
            bar.SetBackgroundDrawable(colorDrawable);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            // Keeps the keyboard closed on open, even though the search box is on screen.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);

            ls = FindViewById<ListView>(Resource.Id.listView1);

            txtsearch = FindViewById<EditText>(Resource.Id.txtsrch);
            imgbtn = FindViewById<ImageButton>(Resource.Id.imgsrch);
            cname = FindViewById<TextView>(Resource.Id.textView1);

            changecategory = FindViewById<Button>(Resource.Id.changecategory);

            btnview = FindViewById<Button>(Resource.Id.btnviewcart);
            // search is still false here, so the first fill is the whole category sorted by item
            // name.
            ls.Adapter = new superawesomemodelAdapter(this, Resource.Layout.SuperAwesomeCardLayout, getItems());
            btnview.Click += new EventHandler(btnview_Click);
            imgbtn.Click += new EventHandler(imgbtn_Click);
            ls.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(ls_ItemClick);
            changecategory.Click += new EventHandler(changecategory_Click);
            // variables.cname is the category name chosen earlier; it is also forwarded to the
            // item screen on a row tap.
            cname.Text = "Category Name : " + variables.cname;
            txtsearch.Click += new EventHandler(txtsearch_Click);
        }

        /// <summary>
        /// The same effect as the search button. Once search is set, nothing shown sets it back, so
        /// later fills in this instance stay filtered.
        /// </summary>
        private void txtsearch_Click(object sender, EventArgs e)
        {
            search = true;
            // getItems also clears the list. The adapter is given the same list instance that
            // ls_ItemClick indexes, which keeps list positions and rows in step.
            SuperAwesomeModels.Clear();
            ls.Adapter = new superawesomemodelAdapter(this, Resource.Layout.SuperAwesomeCardLayout, getItems());

        }

        private void changecategory_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(categoryactivity));
            Finish();
            StartActivity(intent);

        }

        private void btnview_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            // A VchID of "14" selects the alternate cart list and also sends the location and
            // category ids. Both branches send partygstin as "1".
            if (variables.VchID == "14")
            {
                intent = new Intent(this, typeof(viewcartlistactivity1));
                intent.PutExtra("LID", variables.LID);
                intent.PutExtra("cid", variables.cid);
            }
            else
            {
                intent = new Intent(this, typeof(viewcartlistactivity));
            }
            intent.PutExtra("partygstin", "1");
            Finish();
            StartActivity(intent);
        }

        /// <summary>
        /// Home in the action bar behaves like back: it returns to categoryactivity. Other menu
        /// items fall through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            switch (id)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    Intent intent = new Intent(this, typeof(categoryactivity));
                    Finish();
                    StartActivity(intent);
                    return true;




            }

            return base.OnOptionsItemSelected(item);
        }


        /// <summary>
        /// base.OnBackPressed is not called. Leaving always reopens the category picker.
        /// </summary>
        public override void OnBackPressed()
        {

            Intent intent = new Intent(this, typeof(categoryactivity));

            Finish();
            StartActivity(intent);
        }

        private void imgbtn_Click(object sender, EventArgs e)
        {
            search = true;
            SuperAwesomeModels.Clear();
            ls.Adapter = new superawesomemodelAdapter(this, Resource.Layout.SuperAwesomeCardLayout, getItems());

        }

        private void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent intent = new Intent();
            if (variables.VchID == "14")
            {
                intent = new Intent(this, typeof(cartactivity1));
            }
            else
            {
                intent = new Intent(this, typeof(cartactivity));
            }
            // e.Position indexes SuperAwesomeModels directly. This holds because the adapter was
            // built on that list.
            variables.RateInclusive = SuperAwesomeModels[e.Position].RateInclusive.ToString();
            var t = ls.GetItemAtPosition(e.Position);
            var ItemName = SuperAwesomeModels[e.Position].Name.ToString();
            var ItemPrice = SuperAwesomeModels[e.Position].rate.ToString();
            var ItemId = SuperAwesomeModels[e.Position].code.ToString();
            var tax = SuperAwesomeModels[e.Position].tax.ToString();
            var RateInclusive = SuperAwesomeModels[e.Position].RateInclusive.ToString();
            var taxclassid = SuperAwesomeModels[e.Position].taxclassid.ToString();
            var qoh = SuperAwesomeModels[e.Position].qoh.ToString();
            intent.PutExtra("ItemName", ItemName);
            intent.PutExtra("rate", ItemPrice);
            intent.PutExtra("ItemID", ItemId);
            intent.PutExtra("tax", tax);
            intent.PutExtra("RateInclusive", RateInclusive);
            intent.PutExtra("cid", variables.cid);
            intent.PutExtra("LID", variables.LID);
            intent.PutExtra("QOD", qoh);

            intent.PutExtra("cname", variables.cname);
            intent.PutExtra("taxclassid", taxclassid.ToString());
            Finish();

            StartActivity(intent);
        }

        /// <summary>
        /// Reopens the connection so each call starts from a fresh open state. It then runs one
        /// query inside a transaction and returns the shared list after refilling it.
        /// </summary>
        private List<SuperAwesomeModel> getItems()
        {
            connection.Close();
            connection.Open();
            SqliteCommand cmd = new SqliteCommand(connection);
            SqliteTransaction dbtrans = connection.BeginTransaction();
            try
            {
                if (search == true)
                {
                    // The typed text is wrapped in % wildcards, so "rice" matches any name
                    // containing "rice". This query has no ORDER BY, unlike the full listing.
                    cmd.CommandText = "SELECT gstper as tax,RateInclusive,itemname,itemcode,itemid,srate,taxclassid,qoh from TABLEVWSTOCKQTY where categoryid=" + variables.cid + " and ccid=" + variables.PrimaryCCIDS + "   and itemname like @search";
                    cmd.Parameters.AddWithValue("@search", "%" + txtsearch.Text + "%");
                }
                else
                {

                    // Columns are read by name below, so the different column order in the two
                    // queries does not matter.
                    cmd.CommandText = "SELECT gstper as tax,itemname,RateInclusive,itemcode,itemid,srate,taxclassid,qoh from TABLEVWSTOCKQTY where categoryid=" + variables.cid + " and ccid=" + variables.PrimaryCCIDS + " order by itemname";
                }
                SqliteDataReader mReader = cmd.ExecuteReader();
                var dbResults = new List<string>();
                SuperAwesomeModels.Clear();
                while (mReader.Read())
                {
                    decimal SR;
                    SR = 00;
                    // An empty srate becomes 0. Any other value goes through Convert.ToDecimal,
                    // which uses the current culture; a non-numeric value throws and lands in the
                    // catch block.
                    if (mReader["srate"].ToString() == "")
                    {
                        SR = 0;
                    }
                    else
                    {
                        SR = Convert.ToDecimal(mReader["srate"].ToString());
                    }

                    // Math.Round on a decimal rounds halves to even, so 12.345 becomes "12.34" and
                    // 12.355 becomes "12.36".
                    SuperAwesomeModels.Add(new SuperAwesomeModel(mReader["itemname"].ToString(), mReader["itemid"].ToString(), (Math.Round(SR, 2).ToString()), mReader["tax"].ToString(), mReader["RateInclusive"].ToString(), mReader["taxclassid"].ToString(), mReader["qoh"].ToString()));
                }
                mReader.Close();
                cmd.Dispose();

                dbtrans.Commit();
                dbtrans.Dispose();
                connection.Close();
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                dbtrans.Rollback();
                dbtrans.Dispose();
                connection.Close();
                Toast.MakeText(this, error.ToString(), ToastLength.Long).Show();
            }
            return SuperAwesomeModels;
        }
        bll obj = new bll();
        /// <summary>
        /// This list is shared by the adapter, getItems and the click handler. It is cleared and
        /// refilled in place rather than replaced.
        /// </summary>
        List<SuperAwesomeModel> SuperAwesomeModels = new List<SuperAwesomeModel>();
        string code, cloud, cid, LID, VchID, batchcode;
        ImageButton imgbtn;
        /// <summary>
        /// Chooses the filtered query in getItems; it starts false for each new activity instance.
        /// </summary>
        bool search;
        EditText txtsearch;
        TextView cname;
        ListView ls, batchview;
        Button btnview;
        /// <summary>
        /// Built when the instance is created. It reads the static dbPath, which is initialised
        /// before any instance field.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        /// <summary>
        /// The database file cloud.db3 lives in the app's personal folder.
        /// </summary>
        static string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");
        string id, user, cat;
        Button changecategory;




    }

}
