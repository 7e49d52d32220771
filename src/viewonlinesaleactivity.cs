/*
 * Lists sale or order summaries in a ListView and picks the source from intent extras. A VchID of
 * "14" selects orders. An offlineview of "1" reads the local cloud.db3 file; any other value uses
 * bll methods that return SqlDataReader. Each result row becomes a CartViewModel with values in
 * fixed constructor positions. Tapping a row copies some of its fields into variables and intent
 * extras and opens viewcartlistactivity; Back opens orderheadingactivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Text;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using Android.Runtime;
using Mono.Data.Sqlite;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using SQLite;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Util;
using Java.Util.Concurrent;


namespace EVSAVEL
{
    [Activity(Label = "Sale View")]

    public class viewonlinesaleactivity : Activity
    {
        ListView ls;
        string cloud, code, id;
        string VchID;
        String voucher, user;
        String LID, Lname, OrderNo, MOP;
        String offlineview;
        List<CartViewModel> SalesOnlineModel = new List<CartViewModel>();
        bll obj = new bll();

        /// <summary>
        /// Static, so the path to cloud.db3 in the documents folder is computed once for the class;
        /// each instance gets its own connection, opened only by the offline queries.
        /// </summary>
        static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "cloud.db3");
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);
            ColorDrawable actionBarColor = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(actionBarColor);
            this.SetContentView(Resource.Layout.SalesView);

            // Extras must be present or this line throws before anything is shown; a missing key
            // yields null.
            voucher = Intent.Extras.GetString("voucher");
            offlineview = Intent.Extras.GetString("offlineview");
            offlineview = Intent.Extras.GetString("offlineview");
            VchID = Intent.Extras.GetString("VchID");
            MOP = Intent.Extras.GetString("MOP");
            ls = FindViewById<ListView>(Resource.Id.listView1);
            // getSaleSummary returns SalesOnlineModel itself, so ls_ItemClick indexes the same
            // rows the adapter shows.
            ls.Adapter = new SalesviewAdapter(this, Resource.Layout.SalesviewRow, getSaleSummary());
            ls.ItemClick += ls_ItemClick;

        }
        /// <summary>
        /// Back always opens orderheadingactivity and finishes this screen instead of returning to
        /// whatever started it.
        /// </summary>
        public override void OnBackPressed()
        {

           Intent ip = new Intent(this, typeof(orderheadingactivity));
            Finish();
            StartActivity(ip);
        }

        void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            Intent i = new Intent(this, typeof(viewcartlistactivity));


            // The tapped row's id and rate are copied into variables.LID and variables.LName; its
            // remaining fields go into the intent below.
            LID = SalesOnlineModel[e.Position].id.ToString();
            Lname = SalesOnlineModel[e.Position].rate.ToString();
            variables.LName = Lname.ToString();
            variables.LID = LID.ToString();

            OrderNo = SalesOnlineModel[e.Position].Name.ToString();
            MOP = SalesOnlineModel[e.Position].TaxPer.ToString();
            string date = SalesOnlineModel[e.Position].qty.ToString();
            
            
            i.PutExtra("date", date);
            // An offlineview of "1" sends syncsale "2"; any other value, null included, sends "1".
            if (offlineview=="1")
            {
                i.PutExtra("syncsale", "2");
            }
            else
            {
                 i.PutExtra("syncsale", "1");
            }
           
            i.PutExtra("OrderNo", OrderNo);
            i.PutExtra("partygstin", "1");
            i.PutExtra("MOP", MOP);
            // Finishing first removes this screen, so going back from the cart list does not
            // return here.
            Finish();
            StartActivity(i);


        }
      
        List<CartViewModel> getSaleSummary()
        {

            try
            {
                // VchID is the extra from the voucher screen: "14" for orders, a sales voucher
                // type otherwise (null for the pending list).
                if (VchID != "14")
                {
                    if (offlineview != "1")
                    {
                        // A comma in PrimaryCCIDS means several cost centres, and the online sales
                        // query is not run for those; a null PrimaryCCIDS throws here and ends as
                        // a toast.
                        if (!variables.PrimaryCCIDS.Contains(","))
                        {
                            SqlDataReader search = obj.viewonlinesale(variables.cloudname, variables.code, variables.PrimaryCCIDS);
                            while (search.Read())
                            {

                                // Online sale amounts are kept as the server returns them,
                                // unrounded, and MOP comes from the result.
                                SalesOnlineModel.Add(new CartViewModel(search["LedgerID"].ToString(), search["InvNo"].ToString(), "", search["Date"].ToString(), search["LName"].ToString(), search["BillAmt"].ToString(), search["MOP"].ToString(), "", "", "", "", "", "", "", "", "", "", "",""));


                            }
                        }
                        else
                        {
                            Toast.MakeText(this, "Multiple costcentres has been selected for this vouchertype", ToastLength.Long).Show();
                            // The list is cleared and returned at once, so the screen shows no
                            // rows next to the toast.
                            SalesOnlineModel.Clear();
                            return SalesOnlineModel;
                        }
                    }

                    else
                    {
                        using (SqliteCommand selectsalecommand = connection.CreateCommand())
                        {
                            connection.Open();
                            SalesOnlineModel.Clear();

                            // The inner join keeps only sales whose LedgerId matches a customer
                            // LID, newest InvDate first.
                            selectsalecommand.CommandText = "SELECT s.LedgerID as LedgerID,s.InvNo,s.InvDate as Date,c.Lname,BillAmt,MOP from   TABLESALES  s   inner join customertable c on s.LedgerId=c.LID order by InvDate desc";
                            SqliteDataReader salereader = selectsalecommand.ExecuteReader();
                            while (salereader.Read())
                            {
                                // BillAmt is parsed from its text and rounded to two places with
                                // the default to-even rule, so 12.345 shows as 12.34; text that
                                // does not parse throws, and rows already added stay in the list.
                                decimal result = Convert.ToDecimal(salereader["BillAmt"].ToString());
                                SalesOnlineModel.Add(new CartViewModel(salereader["LedgerID"].ToString(), salereader["InvNo"].ToString(), "", salereader["Date"].ToString(), salereader["LName"].ToString(), Math.Round(result, 2).ToString(), salereader["MOP"].ToString(), "", "", "", "", "", "", "", "", "", "", "",""));


                            }
                        }
                    }
                }
                else
                {
                    if (offlineview != "1")
                    {
                        // Orders get a rounded BillAmt like the offline sales path, and an empty
                        // MOP.
                        SqlDataReader search = obj.viewonlineorder(variables.cloudname, variables.code);
                        while (search.Read())
                        {
                            decimal result = Convert.ToDecimal(search["BillAmt"].ToString());
                            SalesOnlineModel.Add(new CartViewModel(search["LedgerID"].ToString(), search["InvNo"].ToString(), "", search["Date"].ToString(), search["LName"].ToString(), Math.Round(result, 2).ToString(), "", "", "", "", "", "", "", "", "", "", "", "",""));


                        }
                    }
                    else
                    {
                        using (SqliteCommand selectcommand = connection.CreateCommand())
                        {
                            connection.Open();
                           
                            // Offline orders read the same TABLESALES join as offline sales but
                            // keep BillAmt unrounded.
                            selectcommand.CommandText = "SELECT s.LedgerID as LedgerID,s.InvNo,s.MOP,s.InvDate as Date,c.Lname,BillAmt from   TABLESALES  s   inner join customertable c on s.LedgerId=c.LID order by InvDate desc";
                            SqliteDataReader reader = selectcommand.ExecuteReader();

                            while (reader.Read())
                            {
                                SalesOnlineModel.Add(new CartViewModel(reader["LedgerID"].ToString(), reader["InvNo"].ToString(), "", reader["Date"].ToString(), reader["LName"].ToString(), reader["BillAmt"].ToString(), reader["MOP"].ToString(), "", "", "", "", "", "", "", "", "", "", "",""));

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
                Toast.MakeText(this, str.ToString(), ToastLength.Long).Show();
            }
            // After a failure this returns whatever rows were added before the error.
            return SalesOnlineModel;


        }

    }

   
}
