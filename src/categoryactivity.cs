/*
 * Shows the chosen customer's details above a list of categories read from the local cloud.db3. A
 * tap stores the category in the static variables class and opens columnarsalereportactivity.
 * OnCreate wires the views and calls bindcategory once. bindcategory runs both reads in one
 * transaction and fills sdata, whose order is the list's order, so list_ItemClick can index sdata
 * by the tapped position. Up and back both return to customeractivity. categorytable is the
 * sqlite-net model for the category rows.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using Java.Lang;
using static Android.Widget.AdapterView;
using System.Net.Http.Headers;
using System.Net.Http;

namespace EVSAVEL
{
    [Activity(Label = "IBIZERPCONNECT")]
    public class categoryactivity : ListActivity
    {
        /// <summary>
        /// Static so the connection initialiser below can use it; each activity instance still gets
        /// its own connection object.
        /// </summary>
        static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "cloud.db3");
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);


        TextView txtcustomer;
        TextView txtcategory;
        TextView txtaddress;
        TextView txtphone;
        TextView txtStateCode;
        TextView txtGSTIN;

        string user;
        ListView list;
        /// <summary>
        /// Filled by bindcategory and never cleared here; it is the data behind the list adapter.
        /// </summary>
        List<spinnerdata> sdata = new List<spinnerdata>();
        sqconnection sqobj = new sqconnection();
        variables variableobj = new variables();
        string cloud;
        string code;
        string LID1;
        string VchID;
        string id;
        bll obj = new bll();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.category);

            Android.Graphics.Drawables.ColorDrawable colorDrawable = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            txtcustomer = FindViewById<TextView>(Resource.Id.txtcustomer);
            txtcategory = FindViewById<TextView>(Resource.Id.txtcategory);
            txtaddress = FindViewById<TextView>(Resource.Id.txtaddress);
            txtphone = FindViewById<TextView>(Resource.Id.txtphone);
                       txtGSTIN = FindViewById<TextView>(Resource.Id.txtGSTIN);

            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            list = FindViewById<ListView>(Android.Resource.Id.List);
            list.ItemClick += list_ItemClick;

              bindcategory(System.Convert.ToInt16(LID1));

            txtcustomer.Focusable = true;
            txtcustomer.FocusableInTouchMode = true;
            txtcustomer.RequestFocus();
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            switch (id)
            {

                case Android.Resource.Id.Home:
                    Finish();
                    Intent intent = new Intent(this, typeof(customeractivity));
                    StartActivity(intent);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            Finish();
            Intent intent = new Intent(this, typeof(customeractivity));
            StartActivity(intent);
        }

        /// <summary>
        /// The position indexes sdata directly because the adapter was built from that list. The id
        /// and name go into static variables.cid and variables.cname, since the next screen is
        /// started without extras.
        /// </summary>
        private void list_ItemClick(object sender, ItemClickEventArgs e)
        {
            long id = sdata[e.Position].Id;
            string Name = sdata[e.Position].Name;

            Intent i = new Intent(this, typeof(columnarsalereportactivity));

            Java.Lang.Object selecteditem = list.GetItemAtPosition(e.Position);

            variables.cid = id.ToString();
            variables.cname = Name;
            




            Finish();
            StartActivity(i);


        }


        public void bindcategory(int LID1)
        {
            // Closing first lets Open succeed whether or not the connection was left open.
            connection.Close();
            connection.Open();
            SqliteCommand sqlcommand = new SqliteCommand(connection);
            SqliteTransaction tran = connection.BeginTransaction();
            try
            {
                // The customer row comes from variables.LID. When several rows match, the last
                // one's values stay on screen; when none match, the fields keep their layout text.
                sqlcommand.CommandText = "SELECT Lname,Address,Phone,GSTIN from customertable where LID=@LID";
                sqlcommand.Parameters.AddWithValue("@LID", variables.LID);
                SqliteDataReader reader1 = sqlcommand.ExecuteReader();
                
                while (reader1.Read())
                {
                    txtcustomer.Text = reader1["Lname"].ToString();
                    txtaddress.Text = reader1["Address"].ToString();
                    txtphone.Text =  reader1["Phone"].ToString();

                     txtGSTIN.Text = reader1["GSTIN"].ToString();

                   
                }

                reader1.Close();
                // The LID parameter is cleared so the same command object can run the category
                // query.
                sqlcommand.Parameters.Clear();


                sqlcommand.CommandText = "SELECT cid,categoryname from categorytable";
                SqliteDataReader reader = sqlcommand.ExecuteReader();
                
                while (reader.Read())
                {
                     // cid is stored as text but parsed to Int16, so a value outside -32768..32767
                     // such as "40000", or a non-number, throws. The catch then rolls back and
                     // shows a toast, and the list is left without an adapter.
                     sdata.Add(new spinnerdata() {  Name = reader["categoryname"].ToString(), Id = System.Convert.ToInt16(reader["cid"].ToString()) });
                }

                reader.Close();
                ArrayAdapter adapter = new ArrayAdapter(this, Resource.Layout.rowlayout, sdata);
                
                list.Adapter = adapter;

                txtcustomer.FocusableInTouchMode = true;
                txtcustomer.RequestFocus();
                // Commit comes only after both reads and the adapter setup, and the transaction
                // holds no writes.
                tran.Commit();
                tran.Dispose();
                connection.Close();
            }
            catch (System.Exception ex)
            {
                string message = ex.Message;
                tran.Rollback();
                tran.Dispose();
                connection.Close();
                Toast.MakeText(this, message.ToString(), ToastLength.Long).Show();
            }
        }
       
    }


    /// <summary>
    /// sqlite-net model for categorytable. The auto-incrementing key is stored in column _Id, while
    /// cid is a separate text column that bindcategory reads as the category id.
    /// </summary>
    class categorytable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string categoryname { get; set; }
        [MaxLength(30)]
        public string cid { get; set; }
        


    }
}
