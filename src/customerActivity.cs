/*
 * Lists customers from the local cloud.db3 SQLite file and lets the user pick one along with a tax
 * mode. The list is filtered by name as the user types or taps search. bindcustomer reopens the
 * shared connection on each call, refills sdata and rebinds the list, so list positions always
 * index sdata. A click stores the customer's ID, name and GSTIN, plus the spinner's tax mode, in
 * the shared variables class, then moves on to categoryactivity. Back and up both return to
 * orderheadingactivity.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Data.SqlClient;
using Android.Hardware.Display;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using Android.Graphics;
using Mono.Data.Sqlite;

namespace EVSAVEL
{
    [Activity(Label = "IBIZERPCONNECT")]
    public class customeractivity : ListActivity
    {
        private bll obj = new bll();
        EditText customer;
        ListView list;
        ImageButton search;
        /// <summary>
        /// Built from the static dbPath, which is set when the type is initialized, before any
        /// instance field. bindcustomer opens and closes this one connection on every call.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        /// <summary>
        /// Rows of the last query, in display order. The list adapter wraps this list, so a clicked
        /// position indexes straight into it.
        /// </summary>
        List<spinnerdata> sdata = new List<spinnerdata>();
        /// <summary>
        /// The database file lives in the app's personal folder.
        /// </summary>
        static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");

        string cloud, code, id, VchID;
        /// <summary>
        /// Stays false until the first search or text change. From then on, every load filters by
        /// name and sorts by LName.
        /// </summary>
        bool searchbtn;
        string user;

        Spinner s;
        List<string> TaxMode = new List<string>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lookup);
            var color = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(color);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            customer = FindViewById<EditText>(Resource.Id.txtcustomer);
            list = FindViewById<ListView>(Android.Resource.Id.List);
            search = FindViewById<ImageButton>(Resource.Id.search);
            s = FindViewById<Spinner>(Resource.Id.spinner1);
            search.Click += search_Click;

            this.Window.SetSoftInputMode(SoftInput.StateHidden);

            // The spinner shows these entries in this order and starts on the first one unless the
            // user picks another.
            TaxMode.Add("VAT -SR");
            TaxMode.Add("VAT -RC");
            TaxMode.Add("VAT -ZR");
            TaxMode.Add("VAT -IG");
            TaxMode.Add("VAT -EX");
            TaxMode.Add("VAT -OA");
            TaxMode.Add("Excise");
            TaxMode.Add("NONE");
            var adapter = new ArrayAdapter<String>(this, Resource.Layout.support_simple_spinner_dropdown_item, TaxMode);
            s.Adapter = adapter; 
            // The first load runs with searchbtn false, so it returns every customer in whatever
            // order SQLite yields.
            bindcustomer();
            customer.RequestFocus();
            list.ItemClick += list_ItemClick;
            customer.TextChanged += customer_TextChanged;
        }

        void customer_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Each keystroke re-queries. An empty box gives the pattern "%%", which matches every
            // non-null name.
            searchbtn = true;
            bindcustomer();
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }
        /// <summary>
        /// Up navigation finishes this activity and opens orderheadingactivity in its place.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                this.Finish();
                var intent = new Intent(this, typeof(orderheadingactivity));
                this.Finish();
                StartActivity(intent);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            var intent = new Intent(this, typeof(orderheadingactivity));
            this.Finish();
            this.Finish();
            StartActivity(intent);
        }
        string ledgerid;
        private void list_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes sdata directly, because the adapter was built over sdata by the
            // last bindcustomer call.
            string value = sdata[e.Position].Name;
            ledgerid = sdata[e.Position].Id.ToString();
            variables.LID = sdata[e.Position].Id.ToString();
            variables.LName = sdata[e.Position].Name;
            variables.GSTIN = sdata[e.Position].GSTIN;
            // The tax mode is read at click time, so it reflects whatever the spinner shows at
            // that moment.
            variables.TaxMode = s.SelectedItem.ToString();
            var intent = new Intent(this, typeof(categoryactivity));
            this.Finish();
            StartActivity(intent);
        }
        private void search_Click(object sender, EventArgs e)
        {
            searchbtn = true;
            bindcustomer();
        }
        public void bindcustomer()
        {
            // Closing first means Open always starts from a closed connection, even if an earlier
            // call left it open.
            connection.Close();
            connection.Open();
            var command = new SqliteCommand(connection);
            var transaction = connection.BeginTransaction();
            try
            {
                if (!searchbtn)
                    command.CommandText = "SELECT Lname,LID,GSTIN from customertable";
                else
                {
                    // For the text "ab", the parameter becomes "%ab%", matching any name that
                    // contains ab. The text is bound as a parameter, not spliced into the SQL.
                    command.CommandText = "SELECT Lname,LID,GSTIN from customertable where LName like @search  order by LName";
                    command.Parameters.AddWithValue("@search", "%" + customer.Text + "%");
                }

                var result = command.ExecuteReader();
                sdata.Clear();
                while (result.Read())
                {
                    // LID is read as text and parsed. A non-numeric value throws here, and the
                    // catch shows the message in a toast without rebinding the list.
                    sdata.Add(new spinnerdata { GSTIN=result["GSTIN"].ToString(), Name = result["LName"].ToString(), Id = Convert.ToInt32(result["LID"].ToString()) });
                }
                result.Close();
                command.Dispose();
                // ArrayAdapter displays each spinnerdata item through its ToString().
                ArrayAdapter<spinnerdata> adapter = new ArrayAdapter<spinnerdata>(this, Resource.Layout.support_simple_spinner_dropdown_item, sdata);

                list.Adapter = adapter;
                transaction.Commit();
                transaction.Dispose();
                connection.Close();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                // The transaction covers only this read. On any failure it is rolled back and the
                // connection closed before the toast is shown.
                transaction.Rollback();
                transaction.Dispose();
                connection.Close();
                Toast.MakeText(this, message.ToString(), ToastLength.Long).Show();
            }
        }
    }
}
