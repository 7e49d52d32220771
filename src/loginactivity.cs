/*
 * Login screen shown after a company is chosen. It takes the client code and cloud name from
 * variables and checks the user name and password in one of three ways. The demo code skips
 * checking; when the Reports extra is "true" the credentials go to obj.readlogin; otherwise they
 * are matched against the local usertable in cloud.db3. Both checked paths first turn the password
 * into digits with decript and send that digit text. The back key and home button open a dialog
 * that returns to companyactivity.
 */
using System;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;
using Java.Util.Regex;
using Android.Views.InputMethods;
using static Android.Views.View;
using Android.Graphics.Drawables;
using System.Data;
using System.Data.SqlClient;
using Android.Graphics;

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERP CONNECT")]
    public class loginactivity : Activity
    {
        string id;
        string cloud;
        string VchID;
        Button login;
        EditText uname;
        EditText pwd;
        Spinner s;
        LinearLayout layout;
        string code;
        ProgressBar bar;
        bool usernotfound;
        string privilege;
        string user;
        string Reports;
        SqliteConnection connection;


        /// <summary>
        /// Any failure while building the screen is shown as a toast.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.login);

                var colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));  
                ActionBar.SetBackgroundDrawable(colorDrawable);
                
                ActionBar.SetDisplayHomeAsUpEnabled(true);

                login = FindViewById<Button>(Resource.Id.loginbutton);
                uname = FindViewById<EditText>(Resource.Id.username);
                pwd = FindViewById<EditText>(Resource.Id.password);
                
                layout = FindViewById<LinearLayout>(Resource.Id.loginlayout);
                bar = FindViewById<ProgressBar>(Resource.Id.progressbar1);
                login.Click += login_Click;
                bar.Visibility = ViewStates.Gone;
                // Extras can be null, so the null-conditional leaves Reports null instead of
                // throwing; a null Reports sends logins to the local usertable branch.
                Reports = Intent.Extras?.GetString("Reports");
                code = variables.code;
                cloud = variables.cloudname;
                // With the demo code both fields are fixed to ADMIN and locked, and login1 lets
                // that code through with no lookup.
                if (code == "EvsaVelERPDemo36")
                {
                    uname.Text = "ADMIN";
                    pwd.Text = "ADMIN";
                    uname.Enabled = false;
                    pwd.Enabled = false;
                }
                login.Visibility = ViewStates.Visible;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message,ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Back does not leave directly; only the dialog's Exit button returns to companyactivity,
        /// carrying exist and the current Reports value.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");
            alert.SetMessage("Connect to internet and  exit to change company");
            alert.SetPositiveButton("Exit", (senderAlert, args) => {
                Intent g = new Intent(this, typeof(companyactivity));
                g.PutExtra("exist", "1");
                g.PutExtra("Reports", Reports);

                Finish();
                StartActivity(g);
            });
            Dialog dialog = alert.Create();
            dialog.Show();
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("EVSAVEL ERP CONNECT");
                alert.SetMessage("Connect to internet and  exit to change company");
                alert.SetPositiveButton("Exit", (senderAlert, args) => {
                    Intent i = new Intent(this, typeof(companyactivity));
                    i.PutExtra("exist", "1");
                    i.PutExtra("Reports", Reports);

                    // flag is put here as an int, while MainActivity puts flag as the string "1".
                    i.PutExtra("flag", 1);
                    Finish();
                    StartActivity(i);
                });
                Dialog dialog = alert.Create();
                dialog.Show();

                // Returning true marks the home press as handled; other items go to the base
                // class.
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public void login_Click(object sender, EventArgs e)
        {
            login1();
       
        }
         
        /// <summary>
        /// Chooses the branch by code first and Reports second. usernotfound is set true before
        /// each lookup and cleared when a matching row is found, so the message at the end follows
        /// a lookup with no match.
        /// </summary>
        public void login1()
        {
            try
            {
                if (code == "EvsaVelERPDemo36")
                {
                    Intent i = new Intent(this, typeof(headingactivity));
                    variables.user = uname.Text;
                    variables.SalesVchTypeIDs = "1";
                    Finish();
                    StartActivity(i);
                }
                else if (Reports == "true")
                {
                    Intent i = new Intent(this, typeof(headingactivity));
                    variables.user = uname.Text;
                    
                    i.PutExtra("Reports", Reports);
                    decript(pwd.Text);
                    {
                        // The password goes out in decript's digit form, and encodedpwd is emptied
                        // right after because decript appends to it.
                        SqlDataReader privilegereader = obj.readlogin(cloud,code, uname.Text, encodedpwd);
                        encodedpwd = "";
                        privilegereader.Read();
                        usernotfound = true;
                        if (privilegereader.HasRows)
                        {
                            // A row whose GroupID is not "1" only sets privilege to admin and
                            // stays on this screen; a GroupID of "1" opens headingactivity.
                            if (privilegereader["GroupID"].ToString() != "1")
                            {
                                privilege = "admin";
                                usernotfound = false;

                            }
                            else
                            {
                                Finish();
                                StartActivity(i);
                                usernotfound = false;
                                privilege = "";
                            }
                        }
                        privilegereader.Close();
                    }
                }
                else
                {
                    Intent i = new Intent(this, typeof(headingactivity));
                    i.PutExtra("user", uname.Text);
                    variables.user = uname.Text;
                    decript(pwd.Text);
                    string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    Directory.CreateDirectory(dir);
                    string dpath = System.IO.Path.Combine(dir, "cloud.db3");
                    connection = new SqliteConnection("Data Source=" + dpath);
                    using (var commandu = connection.CreateCommand())
                    {
                        connection.Open();
                        // The user name and digit password go in as the parameters @user and @pwd,
                        // not in the SQL text.
                        commandu.CommandText = "select * from usertable where UserName=@user and pwd=@pwd";
                        commandu.Parameters.AddWithValue("@user", uname.Text);
                        commandu.Parameters.AddWithValue("@pwd", encodedpwd);

                        var reader = commandu.ExecuteReader();

                        encodedpwd = "";
                        usernotfound = true;
                        // Each matching row stores its SalesVchTypeIDs and starts headingactivity;
                        // with several matches the last row's value stays in variables.
                        while (reader.Read())
                        {

                            variables.SalesVchTypeIDs = reader["SalesVchTypeIDs"].ToString();

                                Finish();
                                StartActivity(i);
                                usernotfound = false;
                                privilege = "";
                        }
                        reader.Close();
                        commandu.Dispose();


                    }
                    connection.Close();

                }

            }



            catch (Exception e)
            {
                // The digit password is cleared on any error too, so the next attempt starts from
                // an empty string.
                encodedpwd = "";
                connection?.Close();
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
            }

            // The demo branch does not touch usernotfound, so there it keeps whatever the previous
            // attempt left.
            if (usernotfound)
            {
                Toast.MakeText(this, "Check Username and password",ToastLength.Long).Show();
                // Restores the login button and hides the progress bar.
                login.Visibility = ViewStates.Visible;
                bar.Visibility = ViewStates.Gone;

            }



        }
        private bll obj = new bll();
        string encodedpwd = "";
        /// <summary>
        /// Turns the text into ASCII bytes and appends each byte's decimal value to encodedpwd with
        /// no separators. For example, "AB" gives bytes 65 and 66, so "6566" is appended.
        /// Characters outside ASCII become byte 63, the '?' replacement. Because it appends,
        /// callers reset encodedpwd to "" after each use.
        /// </summary>
        public void decript(string word)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(word);
            for (int i = 0; i < bytes.Length; i++)
            {

                encodedpwd = encodedpwd + bytes[i].ToString();
            }
        }

       
    }
}
