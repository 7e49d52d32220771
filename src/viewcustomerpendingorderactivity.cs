/*
 * Lists orders that were saved locally but are still in OrderTable, showing each with its customer
 * name. Tapping one opens viewcartlistactivity1 as a read-only view of that order. bindcustomer
 * fills sdata, which is also the adapter's data, so a grid position indexes straight into sdata.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.IO;
using Mono.Data.Sqlite;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EVSAVEL
{
    [Activity(Label = "VIEW PENDING ORDERS")]
    public class viewcustomerpendingorderactivity : Activity
    {
        string cloud;
        string code;
        string VchID;
        string id;
        string user;
        GridView list;
        /// <summary>
        /// Indexed by grid position in List_ItemClick, so it must match the adapter's contents in
        /// order.
        /// </summary>
        List<griddata> sdata = new List<griddata>();
        /// <summary>
        /// Replaced with a new connection on each bindcustomer call.
        /// </summary>
        public static SqliteConnection connection;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.viewcustomerpendingorder);
            ColorDrawable cdactionbar = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(cdactionbar);
            // These extras are only kept so they can be forwarded to the order view.
            cloud = Intent.Extras.GetString("cloudname");
            code = Intent.Extras.GetString("code");
            id = Intent.Extras.GetString("clientid");
            VchID = Intent.Extras.GetString("VchID");
            user = Intent.Extras.GetString("user");

            list = FindViewById<GridView>(Resource.Id.listcategory);

            bindcustomer();
            list.ItemClick += List_ItemClick;
        }

        private void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            
                // click "0" selects viewcartlistactivity1's read-only order view.
                var i = new Intent(this, typeof(viewcartlistactivity1));
                // Id holds the customer's LID, and together with OrderNo it picks which saved
                // order the next screen reads.
                var LID = sdata[e.Position].Id;
            var OrderNo = sdata[e.Position].OrderNo;
            i.PutExtra("cloudname", cloud);
                i.PutExtra("code", code);
                i.PutExtra("clientid", id);
                i.PutExtra("LID", LID.ToString());
                i.PutExtra("click", "0");
                i.PutExtra("VchID", VchID);
                i.PutExtra("OrderNo", OrderNo.ToString());
                i.PutExtra("user", user);
                Finish();
                this.StartActivity(i);
        }

        

        public void bindcustomer()
        {
            try
            {
                string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // CreateDirectory leaves an existing folder alone.
                System.IO.Directory.CreateDirectory(folderPath);
                string pathToDatabase = System.IO.Path.Combine(folderPath, "cloud.db3");

                var db = new SQLiteConnection(pathToDatabase, false);
                bool exists = System.IO.File.Exists(pathToDatabase);

                connection = new SqliteConnection("Data Source=" + pathToDatabase);
                TableQuery<OrderTable> table = db.Table<OrderTable>();
                db.Close();

                using (var command = connection.CreateCommand())
                {
                   
                    connection.Open();
                    command.CommandText = "SELECT upper(name) FROM sqlite_master WHERE type='table' AND name='cloud.db3'";
                    var r2 = command.ExecuteReader();
                    r2.Read();

                    command.Dispose();
                    connection.Close();

                    using (var command1 = connection.CreateCommand())
                    {
                        connection.Open();

                        // There is no DISTINCT, so an order with three item rows appears three
                        // times. Orders whose LID has no customertable row do not appear.
                        command1.CommandText = "select  o.LID,Lname,o.OrderNo from OrderTable o  inner join customertable c on o.LID=c.LID order by o.LID ";

                        var r = command1.ExecuteReader();


                        // With no rows a toast is shown and the grid is left without an adapter.
                        if (!r.HasRows)
                        {
                            Toast.MakeText(this, "No Pending Orders", ToastLength.Long).Show();
                            command1.Dispose();
                            connection.Close();
                            return;
                        }

                        while (r.Read())
                        {
                            sdata.Add(new griddata
                            {
                                Name = r["Lname"].ToString(),
                                Id = Convert.ToInt32(r["LID"].ToString()),
                                OrderNo = Convert.ToInt32(r["OrderNo"].ToString()),
                            });
                        }
                        // SimpleListItem1 displays each griddata's ToString() text.
                        var adapter = new ArrayAdapter(this,
                        Android.Resource.Layout.SimpleListItem1, sdata);

                        list.Adapter = adapter;
                        command1.Dispose();
                        connection.Close();
                    }



                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed. The null-conditional close covers a failure before the
                // connection was created.
                string err = ex.Message;
                connection?.Close();
            }


            
        }
    }
}
