/*
 * Lets the user pick a company that a remote server lists for the current client, then either
 * copies that company's master data into a local SQLite file before opening the login screen, or
 * opens the login screen directly for reports. OnCreate fills the company spinner from one of
 * three sources: the server's company list, a single fixed demo entry, or the last company saved
 * in the local memlasttable. Choosing an item stores the company name and code in the shared
 * variables class, and can then ask whether to synchronize or go to reports. Synchronizing runs
 * update on a worker thread; update calls the insert methods in turn, and each one empties one
 * local table and refills it from a server reader. The methods share the dr reader field, the
 * connection field for raw SQL through Mono.Data.Sqlite, and the same cloud.db3 file, which they
 * also open through sqlite-net connections for inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;
using SQLite;
using System.Data.SqlClient;
using System.IO;
using static Android.Widget.AdapterView;
using Java.Lang;
using Java.Lang.Reflect;
using Android.Views.InputMethods;
using static Android.App.ActionBar;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace EVSAVEL
{
    [global::Android.App.Activity(Label = "EVSAVEL ERPCONNECT")]
    public class companyactivity : Activity
    {
        Button btnlogin;
        Button btnReports;
        ProgressBar bar;
        Spinner s;
        /// <summary>
        /// Remote data access object; the sync methods call its view and insert methods with the
        /// cloud name and company code and read the returned rows by column name.
        /// </summary>
        bll obj = new bll();
        Spinner voucher;
        ImageButton imgbtn;
        string id;
        string cloud;
        /// <summary>
        /// Company code resolved by reports or the login button and copied into variables.code just
        /// before the login screen opens.
        /// </summary>
        string code;
        /// <summary>
        /// Name of the last saved company, filled by lastsave and shown alone in the spinner when
        /// the activity starts with exist set to "1".
        /// </summary>
        string company;
        /// <summary>
        /// Set to "1" when the activity is restarted from Cancel in the ChangeCompany dialog; the
        /// saved last company is then shown instead of the server list.
        /// </summary>
        string exist;
        string Reports;
        string VchID;
        string error;
        /// <summary>
        /// A value of "1" only stops the choice dialog for the first item selection, because
        /// s_ItemSelected sets it to "2" afterwards.
        /// </summary>
        string flag;
        string companyname;
        string companycode;
        string demo;
        string user;
        /// <summary>
        /// Backing list for the company spinner; s_ItemSelected reads it by position, so its order
        /// must match the order of the adapter's items.
        /// </summary>
        List<spinnerchardata> sdatachar = new List<spinnerchardata>();
        /// <summary>
        /// Server reader shared by the sync methods; each one overwrites it, and the catch blocks
        /// close it before asking the server again.
        /// </summary>
        SqlDataReader dr;
        ProgressDialog progressDialog;
        /// <summary>
        /// Local SQLite file in the app's personal folder, opened by both the Mono.Data.Sqlite
        /// connection and the sqlite-net connections.
        /// </summary>
        private static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");
        /// <summary>
        /// Raw SQL connection used for counts, deletes and lookups; lastcomnysave and lastsave
        /// replace it with a new connection to the same file.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);

        /// <summary>
        /// Sets up the views, chooses demo or live client settings, fills the company spinner from
        /// the server, the demo entry or the saved last company, then attaches the click and
        /// selection handlers.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        { 
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.company);
            var color = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(color);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            btnlogin = FindViewById<Button>(Resource.Id.btnlogin);
            btnReports = FindViewById<Button>(Resource.Id.btnReports);
            bar = FindViewById<ProgressBar>(Resource.Id.bar);
            s = FindViewById<Spinner>(Resource.Id.spinner1);
            voucher = FindViewById<Spinner>(Resource.Id.spinner2);
            imgbtn = FindViewById<ImageButton>(Resource.Id.imgbtn);
            // The demo setting comes from the shared variables class; "demo" switches the whole
            // activity into demo mode.
            demo = variables.demo;
            Reports = Intent.Extras?.GetString("Reports");
            flag = Intent.Extras?.GetString("flag");
            bar.Visibility = ViewStates.Gone;

            btnlogin.Visibility = ViewStates.Gone;
            btnReports.Visibility = ViewStates.Gone;
            // Outside demo mode the current client and cloud are copied from the shared variables;
            // in demo mode the shared client id, cloud name and company code are overwritten with
            // fixed values so every later server call targets the demo data.
            if (demo != "demo")
            {
                cloud = variables.cloudname;
                id = variables.clientid;
            }
            else
            {
                variables.clientid = "DEFAULT";
                variables.cloudname = "erpcloud.example,3300";
                variables.code = "EvsaVelERPDemo36";
            }
             exist = Intent.Extras?.GetString("exist");
            if (Reports == "true")
            {
                btnlogin.Visibility = ViewStates.Gone;
                cloud = variables.cloudname;
                id = variables.clientid;
            }
            // Three spinner sources: the server's list on a normal start, one fixed entry in demo
            // mode, and the locally saved company when exist is "1".
            if (demo != "demo" && exist != "1")
            {
                // The company list is requested for the current client id and cloud name; ToString
                // on either one throws if it is null.
                var companyreader = obj.viewcompany(variables.clientid.ToString(), variables.cloudname.ToString());

                List<string> names = new List<string>();
                // Placeholder at position 0 with Id "0"; selecting it still runs s_ItemSelected,
                // which stores "0" as the company code.
                sdatachar.Add(new spinnerchardata()
                {
                    Name = "Select Company",
                    Id = "0"
                });
                while (companyreader.Read())
                {
                    sdatachar.Add(new spinnerchardata()
                    {
                        Name = companyreader["COMPANYNAME"].ToString(),
                        Id = companyreader["COMPANYCODE"].ToString()
                    });
                }

                // The non-generic ArrayAdapter shows each spinnerchardata through its ToString.
                var adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleDropDownItem1Line, sdatachar);

                s.Adapter = adapter;
                s.SetSelection(0);

                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleDropDownItem1Line);
            }
            else if (demo == "demo")
            {
                // Demo mode lists the demo company only, with the same text as both name and code.
                sdatachar.Add(new spinnerchardata() { Name = "EvsaVelERPDemo36", Id = "EvsaVelERPDemo36" });
                var adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, sdatachar);
                s.Adapter = adapter;
                btnlogin.Visibility = ViewStates.Gone;
            }
            else
            {
                // Only this branch shows the login button; lastsave loads the saved row into
                // sdatachar and company, and may instead leave for MainActivity when the saved
                // company is "1".
                btnlogin.Visibility = ViewStates.Visible;
                lastsave();
                List<string> names = new List<string>();
                List<string> companys = new List<string>();
                names.Add(company);
                var adapter = new ArrayAdapter<string>(this, Resource.Layout.company_row, names);

                s.Adapter = adapter;
            }
            btnlogin.Click += btnlogin_Click; ;
            btnReports.Click += btnReports_Click; ;
            s.ItemSelected += s_ItemSelected;  
            
        

        }

        private void imgbtn_Click(object sender, EventArgs e)
        {            


            s.ItemSelected += s_ItemSelected;
        }
        /// <summary>
        /// Stores the chosen item's name and code in the fields and in the shared variables, then,
        /// for the server list and unless flag is "1", asks whether to synchronize or open reports.
        /// </summary>
        public void s_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
           


            // e.Position indexes sdatachar directly, so position 0 on the server list gives the
            // placeholder with code "0".
            companyname = sdatachar.ElementAt(e.Position).Name.ToString();
            companycode = sdatachar.ElementAt(e.Position).Id.ToString();
            variables.code = companycode;

            variables.companyname = companyname;

            if (flag != "1")
            {

                // The dialog appears only for the server list, not in demo mode or for the saved
                // last company.
                if (demo != "demo" && exist != "1")
                {
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                    alert.SetTitle("EVSAVEL ERP CONNECT");
                    alert.SetMessage("Click Synchronize Mode to make Transactions and Report to get Reports View?");
                    alert.SetPositiveButton("Syncronize", (senderAlert, args) =>
                    {
                        synchronize();

                    });
                    alert.SetNegativeButton("Report", (senderAlert, args) =>
                    {
                        reports();

                    });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                }
            }



            // Later selections in the same activity always show the dialog, even when the activity
            // started with flag "1".
            flag = "2";

        }




        /// <summary>
        /// Menu item ids 0 to 3 are the cases handled in OnOptionsItemSelected.
        /// </summary>
        override public bool OnCreateOptionsMenu(IMenu menu)
        {

            menu.Add(0, 0, 0, "Sync With Server");
            menu.Add(0, 1, 1, "ChangeClient");
            menu.Add(0, 2, 2,"ChangeCompany");
            menu.Add(0, 3, 3, "Upload TO Server");

            return true;
        }

        override public bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 0:
                    synchronize();
                    return true;

                // Returns to MainActivity with the changeclient extra and closes this activity.
                case 1:

                    Intent intent = new Intent(this, typeof(MainActivity));
                    intent.PutExtra("changeclient", "True");
                    this.Finish();
                    StartActivity(intent);

                    return true;
                // Ok restarts this activity with flag "1", so the server list loads again without
                // a dialog on the first selection; Cancel restarts it with exist "1", so the saved
                // last company is shown instead.
                case 2:

                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                    alert.SetTitle("EVSAVEL ERP CONNECT");
                    alert.SetMessage("Connect to internet and click ok");
                    alert.SetPositiveButton("Ok", (senderAlert, args) =>
                    {
                        Intent i = new Intent(this, typeof(companyactivity));
                        i.PutExtra("flag", "1");
                        this.Finish();
                      
                        StartActivity(i);
                        return;

                    });
                    alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                    {

                        Intent i = new Intent(this, typeof(companyactivity));
                        i.PutExtra("exist", "1");
                        this.Finish();
                      
                        StartActivity(i);

                    });

                    Dialog dialog = alert.Create();
                    dialog.Show();
                

                    return true;
                case 3:

               
                    return true;
                // The action bar's up arrow closes this activity and opens MainActivity.
                case Android.Resource.Id.Home:

                    this.Finish();
                    Intent inte = new Intent(this, typeof(MainActivity));  
                    Finish();
                    StartActivity(inte);
     
        return true;
    }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Resolves the selected company's code and opens the login screen with Reports set to
        /// "true"; any exception is shown as a toast and the activity stays open.
        /// </summary>
        public void reports()
        {
            try
            {
                Intent intent = new Intent(this, typeof(loginactivity));
                // The demo company's display text maps to a different fixed code instead of a
                // server lookup.
                if (s.SelectedItem.ToString() == "EvsaVelERPDemo36")
                {
                    code = "IBIZERPDemo36";
                }

                else
                {
                    // Looks up the code on the server by the spinner's display text and uses only
                    // the first returned row.
                    var dr = obj.getcompanycode(s.SelectedItem.ToString(), variables.cloudname);
                    dr.Read();
                    code = dr["COMPANYCODE"].ToString();

                    // Saves the company chosen in s_ItemSelected to memlasttable, using the
                    // companyname and companycode fields rather than the code just read.
                    lastcomnysave();
                

                }

                variables.code = code;
                intent.PutExtra("Reports", "true");

                this.Finish();
                StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                Toast.MakeText(this, error, ToastLength.Long).Show();
            }

        }
        private void btnReports_Click(object sender, EventArgs e)
        {
            reports();
        }
        
     

        /// <summary>
        /// Replaces the local vouchertable with the voucher types the server returns for the
        /// current cloud and company; insertcompany, insertcustomer, insertcategory, insertitem,
        /// vwStockQty, AppSettings and usermaster repeat this same pattern for their own tables.
        /// </summary>
        public void insertvouchertype()
        {
          

         

            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                // The server reader is fetched before any local step so the catch block can close
                // it and ask again.
                dr = obj.viewvouchertype(variables.cloudname, variables.code);
                // The shared connection may still be open from an earlier step, so it is closed
                // before it is opened again.
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from vouchertable";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    // Emptying the table first makes each sync a full replacement instead of
                    // adding rows to the ones already there.
                    cmd.CommandText = "delete from vouchertable";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        // sqlite-net creates the table here if it does not exist yet.
                        SQLconnection.CreateTable<vouchertable>();
                        // One object is reused for every row; its fields are overwritten before
                        // each Insert.
                        vouchertable d1 = new vouchertable();
                        while (dr.Read())
                        {

                            d1.VoucherType = dr["VchType"].ToString();
                            d1.VchID = dr["VchTypeID"].ToString();
                            d1.ParentID = dr["ParentID"].ToString();
                            d1.PrimaryCCIDS = dr["PrimaryCCIDS"].ToString();
                            d1.OrderNo = dr["orderno"].ToString();
                            d1.Prefix = dr["Prefix"].ToString();
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: vouchertable")
                {
                    dr.Close();
                    dr = obj.viewvouchertype(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<vouchertable>();
                    vouchertable d1 = new vouchertable();
                    while (dr.Read())
                    {

                        d1.VoucherType = dr["VchType"].ToString();
                        d1.VchID = dr["VchTypeID"].ToString();
                        d1.ParentID = dr["ParentID"].ToString();
                        d1.PrimaryCCIDS = dr["PrimaryCCIDS"].ToString();
                        d1.OrderNo = dr["orderno"].ToString();
                        d1.Prefix = dr["Prefix"].ToString();
                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }

        /// <summary>
        /// Back ends the whole process instead of returning to the previous screen.
        /// </summary>
        public override   void OnBackPressed() {
            Java.Lang.JavaSystem.Exit(0);
        }

     

        /// <summary>
        /// Handles the login button that is shown only for the saved last company; it looks up that
        /// company's code in local memlasttable, with no server call, then opens the login screen.
        /// </summary>
        private async void btnlogin_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(loginactivity));
            try
            {
                

                // The demo company's text maps to the same fixed code that reports uses.
                if (s.SelectedItem.ToString() == "EvsaVelERPDemo36")

                {
                    code = "IBIZERPDemo36";
                }

                else
                {
                    SQLiteConnection db = new SQLiteConnection(dbPath, false);
                    connection.Close();
                    using (SqliteCommand cmd = connection.CreateCommand())
                    {
                        connection.Open();
                        // The company name is bound as a parameter, and the first matching row
                        // gives the code.
                        cmd.CommandText = " select companyCode from memlasttable where company=@company";
                        cmd.Parameters.AddWithValue("@company", s.SelectedItem.ToString());
                        SqliteDataReader reader = cmd.ExecuteReader();
                        reader.Read();
                     code = reader["companyCode"].ToString();
                        cmd.Dispose();
                        connection.Close();

                    }

                }

                variables.code = code;

                this.Finish();
              

                StartActivity(intent);
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                // When the message is the null-reference text, the login screen still opens with
                // whatever value code holds; every exception ends with its message shown as a
                // toast.
                if (error == "Object reference not set to an instance of an object.")
                {


                    variables.code = code;
                    this.Finish();


                    StartActivity(intent);


                }
                Toast.MakeText(this, error, ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// Shows a spinner dialog, awaits update off the UI thread, then opens the login screen;
        /// update catches its own exceptions, so the login screen opens even after a failed sync.
        /// </summary>
        async void synchronize()
        {
            progressDialog = ProgressDialog.Show(this, string.Empty, "Please wait while updating...", true);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.Indeterminate = true;

            // Demo mode forces the demo company code before the data is copied.
            if (demo == "demo")
            {
                variables.code = "EvsaVelERPDemo36";
            }

            else
            {

            }


            await update();
            progressDialog.Dismiss();

            Intent intent = new Intent(this, typeof(loginactivity));
            this.Finish();

            StartActivity(intent);
        }
      
        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for usertable, storing user name,
        /// password, group and sales voucher type ids; exceptions other than a missing table are
        /// shown as a toast.
        /// </summary>
        public void usermaster()
        {



            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.insertusermaster(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from usertable";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from usertable";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<usertable>();
                        usertable d1 = new usertable();
                        while (dr.Read())
                        {

                            d1.UserName = dr["UserName"].ToString();
                            d1.pwd = dr["pwd"].ToString();
                            d1.GroupID = dr["GroupID"].ToString();
                            d1.SalesVchTypeIDs = dr["SalesVchTypeIDs"].ToString();
                            
                           
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: usertable")
                {
                    dr.Close();
                    dr = obj.insertusermaster(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<usertable>();
                    usertable d1 = new usertable();
                    while (dr.Read())
                    {

                        d1.UserName = dr["UserName"].ToString();
                        d1.pwd = dr["pwd"].ToString();
                        d1.GroupID = dr["GroupID"].ToString();
                        d1.SalesVchTypeIDs = dr["SalesVchTypeIDs"].ToString();
                      

                        SQLconnection.Insert(d1);

                    }
                    }
                else
                {
                    // This method runs on update's worker thread, so the toast has to be posted to
                    // the UI thread.
                    RunOnUiThread(() => Toast.MakeText(this, ex.Message.ToString(), ToastLength.Long).Show());
                }


                SQLconnection.Close();
            }
        }
        /// <summary>
        /// Runs the server sync and the local table refresh on a thread-pool thread through
        /// Task.Run, so the UI stays responsive; any UI work inside must go through RunOnUiThread.
        /// </summary>
        async System.Threading.Tasks.Task update()
        {

          
            await System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    sqconnection sd = new sqconnection();
                    try { 
                   
                    
                    // The server-side sync call is given "0" and the current user; any failure,
                    // including a null user, is swallowed so the local refresh still runs.
                    sd.sync(variables.cloudname, variables.code, "0", variables.user.ToString());
                    }
                    catch
                    {

                    }
                    // The steps run in this order; an exception that escapes one of them skips the
                    // rest and shows a "Sync Error" toast.
                    usermaster();
                    insertcategory();
                    insertcustomer();
                    insertcompany();
                    insertitem();
                    insertvouchertype();
                    vwStockQty();
                    AppSettings();
                    // Saves the selected company last, together with the state code the server
                    // returns for it.
                    lastcomnysave();
                }

                catch (System.Exception ex)
                {
                   
                    RunOnUiThread(() => Toast.MakeText(this, "Sync Error " + ex.Message, ToastLength.Long).Show());
                }

            });
        }
        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for TABLECOMPANY; some fields take
        /// differently named source columns: State from StateOrProvince, PIN from PostalCode, Phone
        /// from PhoneNumber, StateID from FaxNumber and TAXNO from kgst.
        /// </summary>
        public void insertcompany()
        {
            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.viewcompanymaster(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from TABLECOMPANY";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from TABLECOMPANY";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<TABLECOMPANY>();
                        TABLECOMPANY d1 = new TABLECOMPANY();
                        while (dr.Read())
                        {

                            d1.CompanyName = dr["CompanyName"].ToString();
                            d1.Address = dr["Address"].ToString();
                            d1.City = dr["City"].ToString();
                            d1.State = dr["StateOrProvince"].ToString();
                            d1.PIN = dr["PostalCode"].ToString();
                            d1.Country = dr["Country"].ToString();
                            d1.Phone = dr["PhoneNumber"].ToString();
                            d1.StateID = dr["FaxNumber"].ToString();
                            d1.TAXNO = dr["kgst"].ToString();
                           
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: TABLECOMPANY")
                {
                    dr.Close();
                    dr = obj.viewcompanymaster(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<TABLECOMPANY>();
                    TABLECOMPANY d1 = new TABLECOMPANY();
                    while (dr.Read())
                    {

                        d1.CompanyName = dr["CompanyName"].ToString();
                        d1.Address = dr["Address"].ToString();
                        d1.City = dr["City"].ToString();
                        d1.State = dr["StateOrProvince"].ToString();
                        d1.PIN = dr["PostalCode"].ToString();
                        d1.Country = dr["Country"].ToString();
                        d1.Phone = dr["PhoneNumber"].ToString();
                        d1.StateID = dr["FaxNumber"].ToString();
                        d1.TAXNO = dr["kgst"].ToString();
                       
                            SQLconnection.Insert(d1);
                        }
                }
                SQLconnection.Close();
            }
        }



        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for customertable, passing an empty
        /// third argument to viewcustomer; GSTIN is filled from the Fax column.
        /// </summary>
        public void insertcustomer()
        {
            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.viewcustomer(variables.cloudname, variables.code, "");
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from customertable";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from customertable";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<customertable>();
                        customertable d1 = new customertable();
                        while (dr.Read())
                        {

                            d1.Lname = dr["Lname"].ToString();
                            d1.Address = dr["Address"].ToString();
                            d1.Phone = dr["Phone"].ToString();
                            d1.LID = dr["LID"].ToString();

                       
                            d1.GSTIN = dr["Fax"].ToString();

                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: customertable")
                {
                    dr.Close();
                    dr = obj.viewcustomer(variables.cloudname, variables.code, "");
                    SQLconnection.CreateTable<customertable>();
                    customertable d1 = new customertable();
                    while (dr.Read())
                    {

                        d1.Lname = dr["Lname"].ToString();
                        d1.Address = dr["Address"].ToString();
                        d1.Phone = dr["Phone"].ToString();
                        d1.LID = dr["LID"].ToString();
                        
                        d1.GSTIN = dr["Fax"].ToString();
                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }


        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for categorytable, storing each
        /// category's name and CategoryID.
        /// </summary>
        public void insertcategory()
        {

            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.viewcategory(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from categorytable";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from categorytable";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<categorytable>();
                        categorytable d1 = new categorytable();
                        while (dr.Read())
                        {

                            var loc = SQLconnection.Table<categorytable>();
                            List<string> lod = new List<string>();
                            d1.categoryname = dr["Category"].ToString();
                            d1.cid = dr["CategoryID"].ToString();
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: categorytable")
                {
                    dr.Close();
                    dr = obj.viewcategory(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<categorytable>();
                    categorytable d1 = new categorytable();
                    while (dr.Read())
                    {

                        var loc = SQLconnection.Table<categorytable>();
                        List<string> lod = new List<string>();
                        d1.categoryname = dr["Category"].ToString();
                        d1.cid = dr["CategoryID"].ToString();
                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }

        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for itemtable; each item's cid
        /// comes from CategoryID, the same source column as categorytable's cid.
        /// </summary>
        public void insertitem()
        {

            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.insertitem(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from itemtable";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from itemtable";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<itemtable>();
                        itemtable d1 = new itemtable();
                        while (dr.Read())
                        {

                            d1.ItemID = dr["ItemID"].ToString();
                            d1.ItemCode = dr["ItemCode"].ToString();
                            d1.ItemName = dr["ItemName"].ToString();
                            d1.cid = dr["CategoryID"].ToString();
                            d1.Srate = dr["Srate"].ToString();
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: itemtable")
                {
                    dr.Close();
                    dr = obj.insertitem(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<itemtable>();
                    itemtable d1 = new itemtable();
                    while (dr.Read())
                    {

                        d1.ItemID = dr["ItemID"].ToString();
                        d1.ItemCode = dr["ItemCode"].ToString();
                        d1.ItemName = dr["ItemName"].ToString();
                        d1.cid = dr["CategoryID"].ToString();
                        d1.Srate = dr["Srate"].ToString();
                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }

        /// <summary>
        /// Asks the server for a state code for the current company, then empties memlasttable and
        /// writes the selected company's name, code and state code as its only row, which lastsave
        /// and the login button read back later.
        /// </summary>
        public void lastcomnysave()
        {

            string personalFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var dpath = System.IO.Path.Combine(personalFolder, "cloud.db3");
            SQLiteConnection SQLconnection = new SQLiteConnection(dpath, false);
            bool exist1 = File.Exists(dpath);
            string statecode = string.Empty;
            connection = new SqliteConnection("Data Source=" + dpath);
            // This server call sits outside the try, so a failure here passes to the caller;
            // inside update that means the "Sync Error" toast.
            dr = obj.InsertStatecode(variables.cloudname, variables.code);
            while (dr.Read())
            {


                // Only the last returned row's ValueName is kept; with no rows the state code
                // stays empty.
                statecode = dr["ValueName"].ToString();

            }
            try
            {


                using (SqliteCommand cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from memlasttable";
                    SqliteDataReader r = cmd.ExecuteReader();
                    int count = Convert.ToInt16(r["count"].ToString());
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    // Removing every earlier row keeps a single saved company, so the highest _Id
                    // that lastsave reads is this one.
                    cmd.CommandText = "delete from memlasttable";
                    var rd = cmd.ExecuteReader();
                    memlasttable tbl = new memlasttable();
                    // companyname and companycode come from the last spinner selection; ToString
                    // throws if no selection has set them.
                    tbl.company = companyname.ToString();
                    tbl.companyCode = companycode.ToString();
                    tbl.StateCode = statecode;
                    SQLconnection.Insert(tbl);

                    
                    cmd.Dispose();
                    connection.Close();
                }
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                // A missing memlasttable is created here, but the current selection is not written
                // on that call.
                if (error == "SQLite error\r\nno such table: memlasttable")
                    SQLconnection.CreateTable<memlasttable>();
                if (exist1)
                {

                }
            }
        }


        /// <summary>
        /// Reads the newest memlasttable row by highest _Id, adds it to sdatachar and sets company,
        /// so OnCreate can show it as the only choice.
        /// </summary>
        public void lastsave()
        {



            try
            {
                string personalFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                Directory.CreateDirectory(personalFolder);
                var dbPath = System.IO.Path.Combine(personalFolder, "cloud.db3");
                bool exist = File.Exists(dbPath);
                connection = new SqliteConnection("Data Source=" + dbPath);
                // On an empty table max(_Id) is NULL, which reads as an empty string that
                // Convert.ToInt16 rejects; the catch then leaves the spinner list empty.
                int id = 0;
                using (SqliteCommand cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT max(_Id) as id from memlasttable";
                    SqliteDataReader r = cmd.ExecuteReader();
                    while (r.Read())
                    {
                        id = Convert.ToInt16(r["id"].ToString());
                    }
                    cmd.Dispose();
                    connection.Close();
                }
                using (SqliteCommand comq = connection.CreateCommand())
                {
                    connection.Open();
                    comq.CommandText = "SELECT company,voucher,companyCode from memlasttable where _id="+id.ToString()+"";
                    SqliteDataReader dr = comq.ExecuteReader();
                    while (dr.Read())
                    {
                        sdatachar.Add(new spinnerchardata()
                        {
                            Name = dr["company"].ToString(),
                            Id = dr["companyCode"].ToString()
                        });
                           company = dr["company"].ToString();
                           
                        // A saved company value of "1" sends the user to MainActivity in
                        // change-client mode instead of showing the company.
                        if (company == "1")
                        {
                            Intent intent = new Intent(this, typeof(MainActivity));
                            intent.PutExtra("changeclient", "True");
                            this.Finish();
                      
                            StartActivity(intent);
                        }
                        

                    }
                    comq.Dispose();
                    connection.Close();

                }

            }
            catch (System.Exception ex)

            {
                // Every exception is swallowed, so OnCreate continues with whatever sdatachar and
                // company hold.
                string error = ex.Message;

            }
        }

        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for TABLEVWSTOCKQTY, copying twenty
        /// stock columns per row under the same names, all stored as strings.
        /// </summary>
        public void vwStockQty()
        {

          
            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.vwstockqty(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from TABLEVWSTOCKQTY";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from TABLEVWSTOCKQTY";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<TABLEVWSTOCKQTY>();
                        TABLEVWSTOCKQTY d1 = new TABLEVWSTOCKQTY();
                        while (dr.Read())
                        {
                            d1.itemmrp = dr["itemmrp"].ToString();
                            d1.blnexpiryitem = dr["blnexpiryitem"].ToString();
                            d1.ccid = dr["ccid"].ToString();
                            d1.itemid = dr["itemid"].ToString();
                            d1.activestatus = dr["activestatus"].ToString();
                            d1.batchcode = dr["batchcode"].ToString();
                            d1.expiry = dr["expiry"].ToString();
                            d1.srate = dr["srate"].ToString();
                            d1.prate = dr["prate"].ToString();
                            d1.mrp = dr["mrp"].ToString();
                            d1.qoh = dr["qoh"].ToString();
                            d1.itemname = dr["itemname"].ToString();
                            d1.itemcode = dr["itemcode"].ToString();
                            d1.RateInclusive = dr["RateInclusive"].ToString();
                            d1.gstper = dr["gstper"].ToString();
                            d1.cstper = dr["cstper"].ToString();
                            d1.blncessontax = dr["blncessontax"].ToString();
                            d1.crate = dr["crate"].ToString();
                            d1.categoryid = dr["categoryid"].ToString();
                            d1.taxclassid = dr["taxclassid"].ToString();
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: TABLEVWSTOCKQTY")
                {
                    dr.Close();
                    dr = obj.vwstockqty(variables.cloudname, variables.code);

                    SQLconnection.CreateTable<TABLEVWSTOCKQTY>();
                    TABLEVWSTOCKQTY d1 = new TABLEVWSTOCKQTY();
                    while (dr.Read())

                    {
                        d1.itemmrp = dr["itemmrp"].ToString();
                        d1.blnexpiryitem = dr["blnexpiryitem"].ToString();
                        d1.ccid = dr["ccid"].ToString();
                        d1.itemid = dr["itemid"].ToString();
                        d1.activestatus = dr["activestatus"].ToString();
                        d1.batchcode = dr["batchcode"].ToString();
                        d1.expiry = dr["expiry"].ToString();
                        d1.srate = dr["srate"].ToString();
                        d1.prate = dr["prate"].ToString();
                        d1.mrp = dr["mrp"].ToString();
                        d1.qoh = dr["qoh"].ToString();
                        d1.itemname = dr["itemname"].ToString();
                        d1.itemcode = dr["itemcode"].ToString();
                        d1.RateInclusive = dr["RateInclusive"].ToString();
                        d1.gstper = dr["gstper"].ToString();
                        d1.cstper = dr["cstper"].ToString();
                        d1.blncessontax = dr["blncessontax"].ToString();
                        d1.crate = dr["crate"].ToString();
                        d1.categoryid = dr["categoryid"].ToString();
                        d1.taxclassid = dr["taxclassid"].ToString();

                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }

        /// <summary>
        /// Same replace-and-refill pattern as insertvouchertype for TABLEAPPSETTINGS, storing each
        /// setting as a KeyName and ValueName pair.
        /// </summary>
        public void AppSettings()
        {
            SQLiteConnection SQLconnection = new SQLiteConnection(dbPath, false);
            try
            {
                dr = obj.viewAppSettings(variables.cloudname, variables.code);
                connection.Close();
                using (var cmd = connection.CreateCommand())
                {
                    connection.Open();
                    cmd.CommandText = "SELECT count(_Id) as count from TABLEAPPSETTINGS";
                    var re = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    connection.Open();
                    cmd.CommandText = "delete from TABLEAPPSETTINGS";
                    var rd = cmd.ExecuteReader();
                    cmd.Dispose();
                    connection.Close();
                    {

                        SQLconnection.CreateTable<TABLEAPPSETTINGS>();
                        TABLEAPPSETTINGS d1 = new TABLEAPPSETTINGS();
                        while (dr.Read())
                        {

                            d1.KeyName = dr["KeyName"].ToString();
                            d1.ValueName = dr["ValueName"].ToString();
                            
                            SQLconnection.Insert(d1);

                        }
                    }
                }
                SQLconnection.Close();
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                if (error == "SQLite error\r\nno such table: TABLEAPPSETTINGS")
                {
                    dr.Close();
                    dr = obj.viewAppSettings(variables.cloudname, variables.code);
                    SQLconnection.CreateTable<TABLEAPPSETTINGS>();
                    TABLEAPPSETTINGS d1 = new TABLEAPPSETTINGS();
                    while (dr.Read())
                    {

                        d1.KeyName = dr["KeyName"].ToString();
                        d1.ValueName = dr["ValueName"].ToString();
                        
                        SQLconnection.Insert(d1);

                    }
                }
                SQLconnection.Close();
            }
        }

    }


}
