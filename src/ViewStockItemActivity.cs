/*
 * Shows the stock rows stored for variables.PrimaryCCIDS in a ListView and prints them as a text
 * receipt over Bluetooth. OnCreate calls getStockItems, which fills the SuperAwesomeModels field
 * from the local cloud.db3 file, and binds that same list to the adapter. The Print menu item
 * calls print. print clears printBuilder and has getPrintItem append a header, one row per item
 * from SuperAwesomeModels and a footer. It then connects to a bonded device and writes the text.
 * Printing therefore uses whatever the last load left in the list; the list and the builder are
 * shared fields, not locals.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using SQLite;
using System.IO;
using Android.Bluetooth;
using Java.Util;
using Java.IO;
using System.Threading;
using System.Text;


namespace EVSAVEL
{
    [Activity(Label = "ViewStockItemActivity")]
   
    public class ViewStockItemActivity : Activity
    {
        ListView ls;
        /// <summary>
        /// getStockItems returns this list itself, so the adapter and getPrintItem both work on
        /// this one instance.
        /// </summary>
        List<SuperAwesomeModel> SuperAwesomeModels = new List<SuperAwesomeModel>();
        sqconnection sqobj = new sqconnection();
        /// <summary>
        /// Static, so every instance shares it; each getStockItems call replaces it with a new
        /// connection before opening.
        /// </summary>
        public static SqliteConnection connection;
       /// <summary>
       /// Receipt text: print clears it, getPrintItem appends to it, and print sends its contents.
       /// </summary>
       public StringBuilder printBuilder = new StringBuilder();


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ViewStockItem);

            ColorDrawable actionBarColor = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(actionBarColor);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            // AdjustPan pans the window when the soft keyboard appears instead of resizing the
            // layout.
            Window.SetSoftInputMode(SoftInput.AdjustPan);
            ls = FindViewById<ListView>(Resource.Id.listView1);
            // The stock query runs here on the UI thread before the list is first shown.
            ls.Adapter = new superawesomemodelAdapter(this, Resource.Layout.superawesomemodelRow, getStockItems());
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
           
            // Item id 0 is the value OnOptionsItemSelected matches to start print.
            menu.Add(0, 0, 0, "Print");

            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            switch (item.ItemId)
            {
                case 0:
                    print();
                    return true;
                // Home is the up arrow enabled in OnCreate; this activity is finished and
                // MainActivity started in its place.
                case Android.Resource.Id.Home:
                    this.Finish();

                    Intent main = new Intent(this, typeof(MainActivity));
                    StartActivity(main);
                    return true;

            }


            return base.OnOptionsItemSelected(item);
        }
       
        /// <summary>
        /// Reloads SuperAwesomeModels from TABLEVWSTOCKQTY for variables.PrimaryCCIDS, using an
        /// empty string when it is null. A failure shows its message and an empty list.
        /// </summary>
        List<SuperAwesomeModel> getStockItems()
        {
            try
            {
                string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                // CreateDirectory does nothing when the folder already exists, so this only makes
                // sure the folder for cloud.db3 is there.
                Directory.CreateDirectory(folderPath);
                string dbPath = System.IO.Path.Combine(folderPath, "cloud.db3");
                // This sqlite-net connection is opened but never used, and closed with the other;
                // the query below runs through Mono.Data.Sqlite.
                SQLiteConnection database1 = new SQLiteConnection(dbPath, false);
                connection = new SqliteConnection("Data Source=" + dbPath);
                using (SqliteCommand searchCommand = connection.CreateCommand())
                {
                    connection.Open();
                    searchCommand.CommandText = "SELECT itemname,itemcode,srate,qoh from TABLEVWSTOCKQTY where ccid=@ccid order by itemname ";
                    searchCommand.Parameters.AddWithValue("@ccid", variables.PrimaryCCIDS ?? "");
                    SqliteDataReader reader = searchCommand.ExecuteReader();
                    List<string> v = new List<string>();

                    // Cleared before reading so a reload replaces the rows the adapter shows
                    // instead of appending to them.
                    SuperAwesomeModels.Clear();

                    while (reader.Read())
                    {
                       
                        // Each row keeps itemcode, srate and qoh as strings in the constructor's
                        // first, third and fourth positions, with empty strings elsewhere; a NULL
                        // column becomes an empty string through DBNull.ToString.
                        SuperAwesomeModels.Add(new SuperAwesomeModel(reader["itemcode"].ToString(), "",  reader["srate"].ToString(), reader["qoh"].ToString(), "", "", ""));

                    }
                    reader.Close();
                    searchCommand.Dispose();
                    connection.Close();
                    database1.Close();
                }
            }
            catch (Exception e)
            {
                string str = e.Message;
                // The connection can still be null if the failure came before its first
                // assignment, hence the null-conditional close.
                connection?.Close();
                Toast.MakeText(this, str, ToastLength.Long).Show();
            }




            // After a failure the list may be empty or hold only the rows read before the error.
            return SuperAwesomeModels;
        }



      /// <summary>
      /// Builds the receipt text, then writes it over RFCOMM to a bonded device. Any failure,
      /// including having no bonded device, is shown to the user as a toast.
      /// </summary>
      public async void print()
        {
            try
            {

                // Cleared so a second print does not repeat the previous receipt's text.
                printBuilder.Clear();
                getPrintItem();
                BluetoothAdapter mAdapter = BluetoothAdapter.DefaultAdapter;

                ICollection<BluetoothDevice> bondedDevices = mAdapter.BondedDevices;
                List<string> s = new List<string>();


                // Get adress
                string adress = string.Empty;

                if (bondedDevices.Count > 0)
                {
                    // After the loop adress holds the address of the last device in the bonded
                    // set's enumeration order, so with several paired devices that last one is the
                    // one written to.
                    foreach (BluetoothDevice device in bondedDevices)
                    {
                        s.Add(device.Name + "\n" + device.Address);
                        adress = device.Address;


                    }
                }

                // Connect serial port

                ICollection<BluetoothDevice> BondedDevices = Android.Bluetooth.BluetoothAdapter.DefaultAdapter.BondedDevices;
                BluetoothSocket socket = null;
                BufferedReader reader = null;
                BufferedWriter writer = null;
                BluetoothDevice device1 = Android.Bluetooth.BluetoothAdapter.DefaultAdapter.GetRemoteDevice(adress);
                // This is the standard Serial Port Profile UUID used for RFCOMM serial links.
                Java.Util.UUID uuid = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");


                socket = device1.CreateRfcommSocketToServiceRecord(uuid);
                // Connect blocks until the RFCOMM link is up or throws, and the catch turns the
                // exception into a toast.
                socket.Connect();
                reader = new BufferedReader(new InputStreamReader(socket.InputStream));
                writer = new BufferedWriter(new OutputStreamWriter(socket.OutputStream));
                // Write(int) writes one character, so this sends 27 and 33 (ESC and '!') followed
                // by 32 and 8 before the title.
                writer.Write(27);
                writer.Write(33);
                writer.Write(32);
                writer.Write(8);
                writer.Write("SAMPLE WHOLESALE STORES");
                // Character 10 is a line feed ending the title; 27, 33, 0 follow before the body
                // text.
                writer.Write(10);
                writer.Write(27);
                writer.Write(33);
                writer.Write(0);
                // The body is the text getPrintItem built, ended with a carriage return and then a
                // line feed.
                writer.Write(printBuilder.ToString() + "\r");
                writer.Write(10);
               
                // The writer is flushed only after a 5-second wait, which is awaited so the UI
                // thread stays free meanwhile.
                await System.Threading.Tasks.Task.Delay(5000);
                writer.Flush();

                bool readystate = reader.Ready();
                reader.Skip(0);



                reader.Close();
                socket.Close();
                writer.Close();

            }
            catch (Exception e)
            {
                string st = e.Message;
                Toast.MakeText(this, st, ToastLength.Long).Show();
            }

        }
      
        /// <summary>
        /// Appends three indented address lines, a column header, one numbered row per item and a
        /// closing rule to printBuilder. Rows keep Rate after 29 characters: a name of at most 23
        /// characters gives "1 ", a space, the name and 26 minus its length spaces. It returns
        /// SuperAwesomeModels, and print ignores the result.
        /// </summary>
        List<SuperAwesomeModel> getPrintItem()
        {
            try
            {
             
                // The 9, 11 and 3 leading spaces indent the three address lines by different
                // amounts.
                for (int i = 0; i < 9; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("P.O Box :00000,Sample_Town");
                printBuilder.Append("\n");
                for (int i = 0; i < 11; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Sample City, Country");
                printBuilder.Append("\n");
                for (int i = 0; i < 3; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Tel:000-0000000,000-0000000,000-0000000");
                printBuilder.Append("\n");
                printBuilder.Append("No");
                printBuilder.Append(" ");
                printBuilder.Append("ItemName");
                // "No ItemName" is 11 characters, so 18 spaces put Rate after 29 characters,
                // matching item rows whose number has one digit.
                for (int i = 0; i < 18; i++)
                {
                    printBuilder.Append(" ");
                }
                printBuilder.Append("Rate");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("Qty");
                printBuilder.Append(" ");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append("_______________________________________________");
                for (int i = 0; i < SuperAwesomeModels.Count; i++)
                {
                    printBuilder.Append("\n");
                    // Row numbers start at 1; from 10 upward the extra digit shifts the rest of
                    // that row one column right.
                    printBuilder.Append(i + 1);
                    printBuilder.Append(" ");
                    string itemnamerow = SuperAwesomeModels[i].Name.ToString();
                    int y = itemnamerow.Length;
                    int v = 0;
                    int m = 23;
                    int j = 0;
                    // Names over 23 characters are cut into 23-character pieces plus a shorter
                    // last piece. For a 50-character name, u=0 takes Substring(0,23) and jumps u
                    // to 23. The next pass (u=24, j=2) finds 50-46 below 23, sets v to 27, caps it
                    // at 23 and steps u back to 23, taking Substring(23,23). The third pass (j=3)
                    // sets v to 4 and takes Substring(46,4), then 69 >= 50 ends the loop.
                    if (y > 23)
                    {
                        List<string> x = new List<string>();
                        for (int u = 0; u <= y; u++)
                        {
                            j++;
                            v = 23 * j;
                            if (y - v < 23 && u != 0)
                            {
                                v = y - 23 * (j - 1);
                                if (v > 23)
                                {
                                    if (v != 23)
                                    {

                                        v = 23;

                                    }
                                }
                                u--;
                            }
                            else
                            {
                                v = 23;
                                if (u != 0)
                                    u--;
                            }
                            x.Add(itemnamerow.Substring(u, v));

                            u = m * j;
                            if (m * j >= y)
                            {
                                break;
                            }
                        }
                        // The first piece follows the row number after one space; each later piece
                        // starts a new line indented by three spaces, so all pieces line up. No
                        // newline follows the last piece.
                        int t = 1;
                        for (int i1 = 0; i1 < x.Count; i1++)
                        {
                          
                            printBuilder.Append(" ");
                            printBuilder.Append(x[i1].ToString());
                            if (t < x.Count)
                            {
                                printBuilder.Append("\n");
                                printBuilder.Append(" ");
                                printBuilder.Append(" ");

                            }
                            t++;
                        }
                    }
                    else
                    {
                        printBuilder.Append(" ");
                        printBuilder.Append(SuperAwesomeModels[i].Name.ToString());
                        v = 23 - y;
                    }
                    // After wrapping, v holds the last piece's length, and 26-v spaces bring that
                    // line to 29 characters: for the 50-character name v is 4, giving 3 + 4 + 22.
                    // For short names v was set to 23-y, so v+3 spaces give the same 29.
                    if (y > 23)
                    {
                        for (int i2 = 0; i2 < 23 - (v - 3); i2++)
                        {
                            printBuilder.Append(" ");
                        }

                    }
                    else
                    {
                        for (int i2 = 0; i2 < v + 3; i2++)
                        {
                            printBuilder.Append(" ");
                        }
                    }
                    printBuilder.Append(SuperAwesomeModels[i].rate.ToString());

                    int rateLength = SuperAwesomeModels[i].rate.ToString().Length;
                    // The rate is padded to five characters; a rate of five or more characters
                    // gets no padding, and a longer one pushes the last column right.
                    int padding = 5 - rateLength;

                    for (int j2 = 0; j2 < padding; j2++)
                    {
                        printBuilder.Append(" ");
                    }
                    // The tax field fills the last column, under the Qty heading.
                    printBuilder.Append(SuperAwesomeModels[i].tax.ToString());
                }
                // A closing rule and two lines holding a single space end the text.
                printBuilder.Append("\n");
                printBuilder.Append("===============================================");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");
                printBuilder.Append(" ");
                printBuilder.Append("\n");

             
            }


            catch (Exception e)
            {
                // On an exception, such as a null Name or rate, the text built so far stays in
                // printBuilder and print still sends it.
                string n = e.Message;
                Toast.MakeText(this, n, ToastLength.Long).Show();
            }

            return SuperAwesomeModels;




        }
        }
}
