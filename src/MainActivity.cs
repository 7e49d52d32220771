/*
 * Launcher screen that registers the device for a client. It reads any saved registration from the
 * local SQLite file cloud.db3, checks the entered client id and cloud name through obj, and hands
 * over to companyactivity. OnCreate calls save first. save either forwards a stored registration
 * straight on or, when the changeclient extra is exactly "True", fills the form from it and sets
 * registered. The register button then takes one of two paths: a filled form is checked remotely
 * and written locally by save1, while a partly empty form on a registered device is checked by its
 * device id. online works out that device id and, unless update is 1, records it both remotely and
 * in the local imeitable.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;
using Java.Util.Regex;
using System.IO;
using Android.Util;
using SQLite;
using Android.Content.Res;
using Java.Lang;
using System.Data.SqlClient;
using Android.Graphics;
using Android.Locations;
using Android.Telephony;
using System.Net.NetworkInformation;
using static Android.App.Notification;
using Android.Graphics.Drawables;

namespace EVSAVEL
{
    [Activity(Label = "IBIZERP CONNECT", MainLauncher = true, Icon = "@drawable/icon")]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Remote calls used here: countcompany and getclientwithimei return an SqlDataReader, and
        /// insertimei returns an int.
        /// </summary>
        bll obj = new bll();
        Button demo;
        /// <summary>
        /// Count read from the countcompany result; each register path goes on only when it is
        /// above zero.
        /// </summary>
        int i = 0;
        /// <summary>
        /// Local database file in the Personal folder; save, save1, lastcomnysave and online all
        /// open this same path.
        /// </summary>
        static readonly string dbPath = System.IO.Path.Combine(
                      System.Environment.GetFolderPath(
                          System.Environment.SpecialFolder.Personal), "cloud.db3");
        /// <summary>
        /// Device identifier chosen by online and sent with each device record; it starts empty,
        /// and the fallbacks in online apply only while it is still empty.
        /// </summary>
        string telephonyDeviceID = string.Empty;

        /// <summary>
        /// Connection for raw SQL commands; save replaces it with a new connection on the same file
        /// before use.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        LinearLayout layout;
        EditText txtcloudname;
        EditText txtclientid;
        EditText txtmobile;
        EditText txtemail;
        /// <summary>
        /// Set by save: true once LOGINTABLE could be read, false on the missing-table message; the
        /// register button's second path needs it true.
        /// </summary>
        bool registered;
        /// <summary>
        /// id, name and mobile hold the saved client id, cloud name and mobile, filled by save from
        /// LOGINTABLE and by save1 from the form.
        /// </summary>
        string id;
        string name;
        string mobile;
        /// <summary>
        /// When 1, online only picks the device id and skips both inserts; the register button's
        /// second path sets it because that path records its own "update" entry.
        /// </summary>
        int update = 0;
        /// <summary>
        /// Copied from the changeclient extra; only the exact text "True" makes save fill the form
        /// instead of forwarding.
        /// </summary>
        string changeclient = "False"; 
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);
            var colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
            layout = FindViewById<LinearLayout>(Resource.Id.MainLayout);
            Button register = FindViewById<Button>(Resource.Id.btnregister);
            demo = FindViewById<Button>(Resource.Id.demo);
            demo.Click += demo_Click;

            txtcloudname = FindViewById<EditText>(Resource.Id.cloudname);
            txtclientid = FindViewById<EditText>(Resource.Id.clientid);
            txtmobile = FindViewById<EditText>(Resource.Id.txtmobile);
            txtemail = FindViewById<EditText>(Resource.Id.txtemail);
            // With no extras, Intent.Extras is null and the lookup throws. The catch still runs
            // save, with a value that never equals "True", so any saved registration is forwarded
            // at once.
            try
            {
                changeclient = Intent.Extras.GetString("changeclient");
                save();
            }
            catch(System.Exception)
            {
                changeclient = "false";
                save();
            }

            Window.SetSoftInputMode(SoftInput.StateHidden);
            // The remote count for the entered client id and cloud name decides whether either
            // path continues. Any exception, including a count too large for an Int16, ends in a
            // toast.
            register.Click += delegate
            {
                variables.demo = "OK";
                Intent intent = new Intent(this, typeof(companyactivity));
                try
                {

                    // Read is called once, so only the first row's id column counts; for example,
                    // an id of 0 stops both paths.
                    SqlDataReader countReader = obj.countcompany(txtclientid.Text,txtcloudname.Text);
                    countReader.Read();
                    i = Convert.ToInt16(countReader["id"].ToString());
                    // Cloud name, client id and mobile must all be filled; if i is 0 or less this
                    // path does nothing and shows no message.
                    if (txtcloudname.Text != "" && txtclientid.Text != "" && txtmobile.Text!="")
                    {
                            if (i > 0)
                            {
                                // save1 has to run before the copies below, because it sets id and
                                // name from the form.
                                save1();
                                variables.clientid = id;
                                variables.cloudname = name;
                                intent.PutExtra("flag", "1");
                            Finish();
                                StartActivity(intent);
                              
                            }

                    }
                    else if (registered && i > 0)
                    {
                            intent.PutExtra("exist", "1");

                            // This path runs when some field is empty but save found LOGINTABLE.
                            // With update at 1, online only fills telephonyDeviceID for the lookup
                            // below.
                            update = 1;
                            online();

                            // Looks up this device for the entered client id; when no row comes
                            // back nothing further happens.
                            SqlDataReader clientReader = obj.getclientwithimei(telephonyDeviceID,txtclientid.Text);
                            clientReader.Read();
                            if (clientReader.HasRows)
                            {
                                string Blocked = clientReader["BLNBlocked"].ToString();
                                // A BLNBlocked value of "1" stops here with a toast and records
                                // nothing.
                                if (Blocked == "1")
                                {
                                    Toast.MakeText(this, "Blocked", ToastLength.Long).Show();
                                }
                                else
                                {
                                    string status = "update";
                                    // hh is the 12-hour field and no AM/PM marker is written, so
                                    // 14:05 and 02:05 give the same time text.
                                    string date = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss");

                                    // Records an "update" entry for the device, with empty mobile
                                    // and email, before the saved details are compared.
                                    int imeiinsert = obj.insertimei(txtclientid.Text, telephonyDeviceID.ToString(), date.ToString(), "", "", status.ToString());

                                    // The entered values must match those last set by save or
                                    // save1. If neither has set id, the ToString call throws and
                                    // the outer catch shows the message.
                                    if (txtclientid.Text == id.ToString() && txtcloudname.Text == name)
                                    {

                                        Finish();
                                        StartActivity(intent);
                                    }
                                    else
                                    {
                                        Toast.MakeText(this, "Please Correct the Registration details", ToastLength.Long).Show();
                                    }
                                }
                            }

                    }
                    else
                    {
                        // Shown when a field is empty and either LOGINTABLE could not be read or
                        // the remote count is not above zero.
                        Toast.MakeText(this, "Check CloudDetails , ClientID & MobileNumber ", ToastLength.Long).Show();
                    }
                }
                catch (System.Exception e)
                {
                    string error = e.Message;
                    Toast.MakeText(this, error, ToastLength.Long).Show();
                }
            };

        }

        /// <summary>
        /// Back ends the whole process instead of returning to an earlier screen.
        /// </summary>
        public override void OnBackPressed()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            JavaSystem.Exit(0);
        }
        

        /// <summary>
        /// Demo entry: marks variables.demo as "demo" and opens companyactivity with no
        /// registration check.
        /// </summary>
        private void demo_Click(object sender, EventArgs e)
        {
            Intent i = new Intent(this, typeof(companyactivity));
            variables.demo = "demo";
            Finish();
            StartActivity(i);
        }
        /// <summary>
        /// Returns the device id that TelephonyManager reports for slot index 1.
        /// </summary>
        public string imei()
        {
            TelephonyManager mTelephonyMgr = (TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);

            string IMEINumber = mTelephonyMgr.GetDeviceId(1);
            return IMEINumber;

        }
        /// <summary>
        /// Replaces the saved registration with the form. It counts LOGINTABLE, deletes all its
        /// rows and inserts one row built from the four text boxes, so the table holds only the
        /// latest entry. On both the success and error paths, id, name and mobile are then taken
        /// from the form and online records the device.
        /// </summary>
        public void save1()
        {
            SQLiteConnection conn = new SQLiteConnection(dbPath, false);
            try
            {
                using (var command2 = connection.CreateCommand())
                {
                    connection.Close();
                    connection.Open();
                    command2.CommandText = "SELECT count(_Id) as count from LOGINTABLE";
                    SqliteDataReader countReader = command2.ExecuteReader();
                    int count = Convert.ToInt16(countReader["count"].ToString());
                    command2.Dispose();
                    connection.Close();
                    // count is never negative, so once the read above succeeds the
                    // delete-and-insert always runs.
                    if (count >= 0)
                    {
                        using (var command3 = connection.CreateCommand())
                        {
                            command3.CommandText = "delete from LOGINTABLE";
                            connection.Open();
                            SqliteDataReader deleteReader = command3.ExecuteReader();



                            // CreateTable on the sqlite-net connection keeps an existing table, so
                            // the insert lands in the table just emptied.
                            conn.CreateTable<LOGINTABLE>();

                            LOGINTABLE tbl = new LOGINTABLE();

                            tbl.mobile = txtmobile.Text;
                            tbl.email = txtemail.Text;
                            tbl.cloudname = txtcloudname.Text;
                            tbl.clientid = txtclientid.Text;
                            conn.Insert(tbl);

                        }
                    }

                }
            }
            catch (System.Exception e)
            {
                string error = e.Message;
                // Only this exact message creates the table and writes the row; any other error
                // becomes a toast and no row is written.
                if (error == "SQLite error\r\nno such table: LOGINTABLE")
                {
                    conn.CreateTable<LOGINTABLE>();

                    LOGINTABLE tbl = new LOGINTABLE();

                    tbl.mobile = txtmobile.Text;
                    tbl.email = txtemail.Text;
                    tbl.cloudname = txtcloudname.Text;
                    tbl.clientid = txtclientid.Text;
                    conn.Insert(tbl);
                }
                else
                {
                    Toast.MakeText(this, error, ToastLength.Long).Show();
                }
                // lastcomnysave runs only on this error path, not after a successful save.
                lastcomnysave();

            }
            // These copies are taken on both paths, so online below and the register button see
            // the entered values.
            id = txtclientid.Text;
            name = txtcloudname.Text;
            mobile = txtmobile.Text;
            online();
        }
        /// <summary>
        /// Leaves memlasttable with one row whose company is "1": it deletes all rows and inserts
        /// that row.
        /// </summary>
        public void lastcomnysave()
        {
            SQLiteConnection conn = new SQLiteConnection(dbPath, false);
            // Read here so the catch inserts the row only when cloud.db3 exists.
            bool file = File.Exists(dbPath);
            try
            {
                using (var command2 = connection.CreateCommand())
                {
                    connection.Close();
                    connection.Open();
                    command2.CommandText = "SELECT count(_Id) as count from memlasttable";
                    SqliteDataReader countReader = command2.ExecuteReader();
                    int j = Convert.ToInt16(countReader["count"].ToString());
                    command2.Dispose();
                    connection.Close();

                    connection.Open();
                    command2.CommandText = "delete from memlasttable";
                    SqliteDataReader deleteReader = command2.ExecuteReader();
                    memlasttable tbl = new memlasttable();
                    tbl.company = "1";
                    conn.Insert(tbl);
                    command2.Dispose();
                    connection.Close();
                }

            }
            catch (System.Exception e)
            {
                string error = e.Message;
                // A missing table is created first; after any failure the insert is still tried if
                // the file existed.
                if (error == "SQLite error\r\nno such table: memlasttable")
                    conn.CreateTable<memlasttable>();
                if (file == true)
                {
                    memlasttable tbl = new memlasttable();
                    tbl.company = "1";
                    conn.Insert(tbl);
                }
            }


        }
        /// <summary>
        /// Picks the device identifier in this order: TelephonyManager DeviceId, then SIM serial
        /// number, then the saved mobile, then the mobile text box. For example, with an empty
        /// DeviceId and a SIM serial present, the serial is used. Unless update is 1, the chosen id
        /// is then recorded remotely and in the local imeitable with status "insert".
        /// </summary>
        public void online()
        {
            string tel = string.Empty;

            TelephonyManager teleMgr = (TelephonyManager)GetSystemService(Context.TelephonyService);
            if (teleMgr != null)
            {
                if (!string.IsNullOrEmpty(teleMgr.DeviceId))
                    telephonyDeviceID = teleMgr.DeviceId;

                if (!string.IsNullOrEmpty(teleMgr.SimSerialNumber))
                    tel = teleMgr.SimSerialNumber;
            }
            // A value left from an earlier call is kept when both telephony lookups give nothing,
            // since these branches need the field to be empty.
            if (telephonyDeviceID == "" && tel != "")
            {
                telephonyDeviceID = tel;
            }
            else if (telephonyDeviceID == "" && tel == "")
            {
                if (!string.IsNullOrEmpty(mobile))
                {
                    telephonyDeviceID = mobile.ToString();
                }
                else
                {
                    telephonyDeviceID = txtmobile.Text;
                }
            }
            string status = "insert";
            string date = System.DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss");
                if (update != 1)//update mean already inserted
                {
                    // This remote record carries the form's mobile and email, unlike the "update"
                    // record in the register handler.
                    int imeiinsert = obj.insertimei(txtclientid.Text, telephonyDeviceID.ToString(), date.ToString(), txtmobile.Text, txtemail.Text, status.ToString());

                    string dpath= System.IO.Path.Combine(
                         System.Environment.GetFolderPath(
                             System.Environment.SpecialFolder.Personal), "cloud.db3");
                    SQLiteConnection conn = new SQLiteConnection(dpath, false);
                    bool file = File.Exists(dpath);
                    // The table is created if needed, but the row goes in only when cloud.db3
                    // existed at the check above.
                    conn.CreateTable<imeitable>();
                    imeitable ime = new imeitable();
                    if (file == true)
                    {
                        ime.clientid = txtclientid.Text;
                        ime.imei = telephonyDeviceID.ToString();
                        ime.date = date;
                        ime.mobile = txtmobile.Text;
                        ime.email = txtemail.Text;
                        ime.status = status.ToString();
                        conn.Insert(ime);
                    }
                }

        }

            /// <summary>
            /// Loads the saved registration from LOGINTABLE. For each row it keeps client id, cloud
            /// name and mobile. With changeclient "True" it fills the form for editing; otherwise
            /// it publishes the values through variables and forwards to companyactivity with exist
            /// set to "1". registered becomes true once the read finishes, even with zero rows, and
            /// false only on the missing-table message; other errors leave it as it was.
            /// </summary>
            public void save()
        {
            try
            {
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                System.IO.Directory.CreateDirectory(path);
                string dpath = System.IO.Path.Combine(path, "cloud.db3");
                SQLiteConnection conn = new SQLiteConnection(dpath, false);
                connection = new SqliteConnection("Data Source=" + dpath);


                using (var command2 = connection.CreateCommand())
                {
                    connection.Open();
                    command2.CommandText = "SELECT upper(name) FROM sqlite_master WHERE type='table' AND name='cloud.db3'";
                    SqliteDataReader tableReader = command2.ExecuteReader();




                    tableReader.Read();
                        // A fresh connection on the same file runs the LOGINTABLE query.
                        connection = new SqliteConnection("Data Source=" + dpath);

                        using (var command = connection.CreateCommand())
                        {
                            connection.Open();
                            command.CommandText = "SELECT cloudname,clientid,mobile,email from LOGINTABLE";
                            var reader = command.ExecuteReader();

                            // Every row is read; save1 keeps the table at one row, so normally at
                            // most one forward happens.
                            while (reader.Read())
                            {
                                id = reader["clientid"].ToString();
                                name = reader["cloudname"].ToString();
                                mobile = reader["mobile"].ToString();
                                if (changeclient == "True")
                                {
                                    txtclientid.Text = reader["clientid"].ToString();
                                    txtcloudname.Text = reader["cloudname"].ToString();
                                    txtmobile.Text = reader["mobile"].ToString();
                                    txtemail.Text = reader["email"].ToString();
                                }
                                else
                                {
                                    Intent i = new Intent(this, typeof(companyactivity));
                                    variables.clientid = id;
                                    variables.cloudname = name;
                                    i.PutExtra("exist", "1");
                                    Finish();
                                    StartActivity(i);
                                }
                            }
                            command.Dispose();
                            connection.Close();
                        }

                        registered = true;
                }
            }
            catch (System.Exception e)
            {
                string error = e.Message;
                if (error == "SQLite error\r\nno such table: LOGINTABLE")
                {
                    registered = false;
                }
            }
        }
    }
}
