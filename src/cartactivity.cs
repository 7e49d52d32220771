/*
 * Lets the user set quantity, rate, discount percentage and batch for one item passed in through
 * Intent extras, shows the gross, discount, taxable, tax and net amounts, and writes the line into
 * the local SQLite table TABLESALESITEM. OnCreate reads the extras, wires the buttons, runs
 * display() once, and only then attaches the text-change handlers, so every later edit of
 * quantity, rate or discount percentage recalculates through display(). A rate change first passes
 * through inclusivecheck(). The save in tempsaletable() reads the figures back from the text views
 * that display() filled, replaces any existing row for the line inside a transaction, and sets
 * flag to stop further recalculation. Save, delete and the navigation buttons finish this screen
 * and start another activity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Content.PM;
using Android.Net;
using Mono.Data.Sqlite;
using System.Data;
using static Android.Widget.AdapterView;
using Android.Views.InputMethods;
using Android.Media;

namespace EVSAVEL
{
    /// <summary>
    /// Label is the title Android shows for this activity.
    /// </summary>
    [Activity(Label = "EVSAVEL ERPCONNECT")]
    public class cartactivity : Activity
    {

        #region MyRegion
        Button btnUpdateCart, btnViewCart, btnCancel, btndelete,btnplus,btnminus;
        TextView txtitemename, txtQOD , txtgross, txttax, txtdiscdispaly, txttaxableamount, txttaxamount, txtcgstdisplay, txtsgstdisplay, txtigstdisplay, txtNetAmt,txtbatch;
        EditText txtrate, txtqty, txtdisc, txtdiscper;
        Spinner spinnerBatch;
        /// <summary>
        /// Most values from the Intent extras are kept as strings and converted where they are
        /// used; whether edit, qty and _Id are null decides which buttons show and whether the save
        /// replaces an existing row.
        /// </summary>
        string ItemName, LID, rate, _Id, TaxMode ,tax, ItemNo, ItemID, cloud, code, cid, qty, id, clientid, edit, VchID, user, cname ,RateInclusive,interstate,taxclassid,batchcodevalue ,editable, QOD;
        List<CartViewModel> CartViewModels = new List<CartViewModel>();
        /// <summary>
        /// Set to 1 after a successful save, so that clearing the quantity box afterwards does not
        /// trigger another recalculation.
        /// </summary>
        int flag;
        /// <summary>
        /// originalrate is the rate as typed and is what display() multiplies by quantity;
        /// actualrate is the rate with tax removed when RateInclusive is "1", and display() does
        /// not read it.
        /// </summary>
        decimal actualrate, originalrate, gross ,discount , discper, taxable , taxAmt ;
        /// <summary>
        /// Supplies the batch-code setting and fills sdata, the batch list that both the spinner
        /// and spinnerBatch_ItemSelected index into.
        /// </summary>
        sqconnection sqobj = new sqconnection();
        variables variableobj = new variables();
        #endregion

        #region sqlite connection
        /// <summary>
        /// The static path to cloud.db3 in the app's Personal folder is shared by every instance of
        /// this activity.
        /// </summary>
        static string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cloud.db3");
        /// <summary>
        /// One connection per activity instance; each database method closes and then reopens it so
        /// that it starts from a known state.
        /// </summary>
        SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
        #endregion

        #region main
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.cart);
            ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
            // The up arrow this enables is handled in OnOptionsItemSelected.
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            #region textview intilizations

            btnUpdateCart = FindViewById<Button>(Resource.Id.btnupdatecart);
            btnplus = FindViewById<Button>(Resource.Id.giqty1);
            btnminus = FindViewById<Button>(Resource.Id.giqty2);
            btnViewCart = FindViewById<Button>(Resource.Id.btnviewcart);
            btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            btndelete = FindViewById<Button>(Resource.Id.btndelete);
            txtqty = FindViewById<EditText>(Resource.Id.txtqty);
            txtitemename = FindViewById<TextView>(Resource.Id.txtitemname);
            txtgross = FindViewById<TextView>(Resource.Id.txtgross);
            txtdiscdispaly = FindViewById<TextView>(Resource.Id.txtdiscdispaly);
            txttaxableamount = FindViewById<TextView>(Resource.Id.txttaxableamt);
            txttaxamount = FindViewById<TextView>(Resource.Id.txttaxableamount);
            txttax = FindViewById<TextView>(Resource.Id.txttax);
            txtNetAmt = FindViewById<TextView>(Resource.Id.txtnetamt);
            txtrate = FindViewById<EditText>(Resource.Id.txtrate);
            txtdisc = FindViewById<EditText>(Resource.Id.txtdisc);
            txtdiscper = FindViewById<EditText>(Resource.Id.txtdiscper);
            spinnerBatch = FindViewById<Spinner>(Resource.Id.spinnerbatch);
            txtbatch = FindViewById<TextView>(Resource.Id.batchtextview);
            txtQOD = FindViewById<TextView>(Resource.Id.QOD);
            #endregion

            #region button clicks
            btnUpdateCart.Click += btnUpdateCart_Click;
            btnViewCart.Click += btnViewCart_Click;
            btnCancel.Click += btnCancel_Click;
            btndelete.Click += btndelete_Click;
            btnminus.Click += btnminus_Click;
            btnplus.Click += btnplus_Click;
            #endregion

            #region passed item values from columnarreport details

            // ItemName, tax and ItemID are dereferenced or converted further down, so the caller
            // must supply these extras.
            ItemName = Intent.Extras.GetString("ItemName");
            rate = Intent.Extras.GetString("rate");
            // An empty rate extra becomes "0", so the decimal conversions below succeed.
            if (rate == "") {
                rate = "0";
            }
            tax = Intent.Extras.GetString("tax");
            ItemNo = Intent.Extras.GetString("ItemNo");
            ItemID = Intent.Extras.GetString("ItemID");
            // cname and cid come from static fields on variables, not from the intent.
            cname = variables.cname;
            cid = variables.cid;
            _Id = Intent.Extras.GetString("_Id");
            id = Intent.Extras.GetString("id");
            qty = Intent.Extras.GetString("qty");
            LID = Intent.Extras.GetString("LID");
            edit = Intent.Extras.GetString("edit");
            RateInclusive = Intent.Extras.GetString("RateInclusive");
            taxclassid = Intent.Extras.GetString("taxclassid");
            TaxMode = Intent.Extras.GetString("TaxMode");
            QOD = Intent.Extras.GetString("QOD");
            editable = Intent.Extras.GetString("editable");

            // The quantity starts at 1 and is replaced by the qty extra when an existing cart line
            // is opened.
            txtqty.Text = "1";
            txtitemename.Text = ItemName.ToString();
            txttax.Text = tax.ToString();
            txtrate.Text = rate.ToString();
            // discount is still 0 at this point, so the label shows 0 until display() runs.
            txtdiscdispaly.Text = discount.ToString();

            actualrate = Convert.ToDecimal(txtrate.Text);
            originalrate = Convert.ToDecimal(txtrate.Text);
            txtQOD.Text = QOD;

            // A tax-inclusive rate is reduced to its pre-tax value: rate 118 with tax 18 gives 118
            // / 118 * 100 = 100.00.
            if (RateInclusive == "1")
            {
                actualrate = actualrate / (100 + Convert.ToDecimal(tax)) * 100;
                actualrate = Math.Round(actualrate, 2);
            }

            // Keeps the soft keyboard hidden when the screen first opens.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);


            // An edit extra with any value hides the add and view-cart buttons.
            if (edit != null)
            {
                btnUpdateCart.Visibility = ViewStates.Gone;
                btnViewCart.Visibility = ViewStates.Gone;
            }
            // A qty extra marks an existing cart line: its quantity and stored discount percentage
            // are restored and the delete button is shown.
            if (qty != null)
            {
                txtqty.Text = qty.ToString();
                txtdiscper.Text = Intent.Extras.GetString("ItemDiscountPer");
                btndelete.Visibility = ViewStates.Visible;
            }
            // This runs before the TextChanged handlers are attached, so the text set above does
            // not trigger a recalculation of its own.
            display();

            #region batchcode

            // A value of 1 shows the batch spinner in place of the batch text view.
            int batchcodebln = sqobj.getblnbatchcode();
            // Fills sqobj.sdata with this item's batches; the spinner gets an adapter over that
            // list even when it stays hidden. ItemID must fit in Int16.
            sqobj.getbatchcode(Convert.ToInt16(ItemID.ToString()));
            var spinnerArrayAdapterBatch = new ArrayAdapter(this, Android.Resource.Layout.SimpleExpandableListItem1, sqobj.sdata);
            spinnerBatch.Adapter = spinnerArrayAdapterBatch;
            spinnerBatch.SetSelection(0);

            if (batchcodebln == 1)
            {
                spinnerBatch.Visibility = ViewStates.Visible;
                txtbatch.Visibility = ViewStates.Invisible;
                sqobj.getbatchcode(Convert.ToInt16(ItemID.ToString()));
                var spinnerArrayAdapterbatch = new ArrayAdapter(this, Android.Resource.Layout.SimpleExpandableListItem1, sqobj.sdata);
                spinnerBatch.Adapter = spinnerArrayAdapterbatch;
                spinnerBatch.SetSelection(0);
                // The visible spinner reloads the same list and adds a one-line drop-down layout.
                spinnerArrayAdapterbatch.SetDropDownViewResource(Android.Resource.Layout.SimpleDropDownItem1Line);


            }
            // A line opened from the cart keeps its batch.
            spinnerBatch.SetSelection(Math.Max(0, sqobj.sdata.FindIndex(b => b.Name == Intent.Extras.GetString("BatchCode"))));
            #endregion

            #region TextChanged
            // From this point, each edit of quantity, rate or discount percentage recalculates the
            // totals.
            txtqty.TextChanged += txtqty_TextChanged;
            txtrate.TextChanged += txtrate_TextChanged;
            txtdiscper.TextChanged += txtdiscper_TextChanged;
            #endregion

            #region dropdown
            // The selection sets batchcodevalue, which the save writes as BatchCode; until an
            // ItemSelected event fires it stays null and the save writes an empty string.
            spinnerBatch.ItemSelected += spinnerBatch_ItemSelected;
            #endregion

            #region btneditsettings
            // The discount amount box only displays a value; display() fills it from the
            // percentage.
            txtdisc.Focusable = false;
            txtdisc.Enabled = false;

            // Only the exact string "false" locks the rate; any other value, null included, leaves
            // it editable.
            if (editable == "false")
            {
                txtrate.Enabled = false;
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Looks up the batch name by position in the same sdata list the adapter shows; any
        /// exception is caught, and batchcodevalue then keeps its previous value.
        /// </summary>
        private void spinnerBatch_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            try
            {
                Spinner spinner = (Spinner)sender;
                batchcodevalue = sqobj.sdata.ElementAt(e.Position).Name.ToString();

            }
            catch (Exception ex)
            {
                string exception = ex.Message;
            }
        }

        private void txtqty_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // display() is not called while the quantity box is empty (it would throw on the empty
            // string), nor after a save, when flag is 1.
            if (flag != 1 && txtqty.Text != "")
            {
                display();
            }
        }

        /// <summary>
        /// Recomputes every amount label from the quantity, rate and discount boxes and the tax
        /// extra. Tax-exclusive example: qty 2, rate 50, discount 10%, tax 18 gives gross 100,
        /// discount 10, taxable 90, tax 16.20 and net 106.20.
        /// </summary>
        public void display()
        {
            #region discountbinding 
            // Quantity is parsed with Convert.ToInt16, so an empty box, a decimal such as "1.5",
            // or a value above 32767 throws here. The TextChanged handler skips display() while
            // the box is empty.
            gross = Convert.ToInt16(txtqty.Text) * originalrate;
            // The net amount is later computed from this rounded text, not from the gross field.
            txtgross.Text = Math.Round((gross), 2).ToString();
            // A blank box or a lone "." counts as 0, so a decimal point typed first does not
            // throw.
            if (txtdiscper.Text == "" || txtdiscper.Text == ".")
            {
                discper = 0;
            }
            else
            {
                discper = Convert.ToDecimal(txtdiscper.Text);
            }
            // The discount is a percentage of rate times quantity, the same base as gross; here
            // the quantity is parsed as a decimal.
            discount = (((originalrate * Convert.ToDecimal(txtqty.Text.ToString())) / 100) * discper);
            discount = Math.Round(discount, 2);
            if (RateInclusive == "1")
            {
                // For an inclusive rate, tax is taken out of the price: qty 1, rate 118, no
                // discount, tax 18 gives taxable 100.00 and tax 118 - 100 = 18.00.
                taxable = ((gross - discount) / (100 + Convert.ToDecimal(tax))) * 100;
                taxable = Math.Round(taxable, 2);
                txttaxableamount.Text = taxable.ToString();
                taxAmt = (gross - discount) - (((gross - discount) / (100 + Convert.ToDecimal(tax))) * 100);
                taxAmt = Math.Round(taxAmt, 2);
                txttaxamount.Text = taxAmt.ToString();
                txtdisc.Text = (discount).ToString();
                txtdiscdispaly.Text = discount.ToString();
                // The net is gross minus discount only, because the tax is already inside the
                // price.
                txtNetAmt.Text = ((Convert.ToDecimal(txtgross.Text)) - Convert.ToDecimal(txtdisc.Text)).ToString();
            }
            else
            {
                taxable = (gross - discount);
                taxable = Math.Round(taxable, 2);
                txttaxableamount.Text = taxable.ToString();
                // The tax is a percentage of the rounded taxable amount and is added on top of it
                // in the net below.
                taxAmt = (Convert.ToDecimal(tax) / 100)  * taxable;
                taxAmt = Math.Round(taxAmt, 2);
                txttaxamount.Text = taxAmt.ToString();
                txtdisc.Text = (discount).ToString();
                txtdiscdispaly.Text = discount.ToString();
                txtNetAmt.Text = ((Convert.ToDecimal(txtgross.Text)) + taxAmt - Convert.ToDecimal(txtdisc.Text)).ToString();
            }
            #endregion
        }

        /// <summary>
        /// Blank or "." values are handled inside display().
        /// </summary>
        private void txtdiscper_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            display();
        }

        /// <summary>
        /// The rate is only reduced to its pre-tax value when the per-item RateInclusive extra is
        /// "1", the same flag display() checks.
        /// </summary>
        public void inclusivecheck() {
            if (RateInclusive == "1")
            {
                actualrate = actualrate / (100 + Convert.ToDecimal(tax)) * 100;
                actualrate = Math.Round(actualrate, 2);
                // originalrate stays the typed, tax-inclusive price that display() multiplies by
                // quantity; a blank box gives 0.
                if (txtrate.Text != "")
                {
                    originalrate = Convert.ToDecimal(txtrate.Text);
                }
                else
                {
                    originalrate = 0;
                }
            }
        }

        /// <summary>
        /// A blank box or a lone "." sets both rates to 0; otherwise both take the typed value.
        /// inclusivecheck() then strips tax from actualrate, and display() recomputes.
        /// </summary>
        private void txtrate_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (txtrate.Text == "" || txtrate.Text==".")
            {
                actualrate = 0;
                originalrate = 0;
            }
            else {
                actualrate = Convert.ToDecimal(txtrate.Text);
                originalrate = Convert.ToDecimal(txtrate.Text);
            }
            inclusivecheck();

            display();
        }

        private void btnplus_Click(object sender, EventArgs e)
        {
            // An empty box counts as 0. Nothing stops the minus button from taking the quantity to
            // zero or below (the save refuses it), or the plus button from going past
            // Int16.MaxValue, where the conversion throws on the next parse.
            int qty = txtqty.Text == "" ? 0 : Convert.ToInt16(txtqty.Text);
            qty++;
            txtqty.Text = qty.ToString();
            // Setting Text already fires txtqty_TextChanged, which calls display(); this explicit
            // call computes the same figures again.
            display();
        }

        /// <summary>
        /// Mirrors the plus button. From 1, a tap gives 0 and every amount shows 0; a further tap
        /// gives negative amounts.
        /// </summary>
        private void btnminus_Click(object sender, EventArgs e)
        {
            int qty = txtqty.Text == "" ? 0 : Convert.ToInt16(txtqty.Text);
            qty--;
            txtqty.Text = qty.ToString();
            display();
        }

        /// <summary>
        /// The action-bar up arrow finishes this screen and starts columnarsalereportactivity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                Finish();
                Intent intent = new Intent(this, typeof(columnarsalereportactivity));
                Finish();
                StartActivity(intent);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Back asks first. The positive button, labelled "No", leaves for
        /// columnarsalereportactivity without saving; "Cancel" only closes the dialog.
        /// </summary>
        public override void OnBackPressed()
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");
            alert.SetMessage("Dont want to add "+ ItemName + " to the cart?");
            alert.SetPositiveButton("No", (senderAlert, args) => {

                Intent intent = new Intent(this, typeof(columnarsalereportactivity));
                Finish();
                StartActivity(intent);
            });

            alert.SetNegativeButton("Cancel", (senderAlert, args) => {


            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }

        /// <summary>
        /// After confirmation, deleteitem() removes the line. Navigation then goes to
        /// viewcartlistactivity1 when VchID is "14", otherwise to viewcartlistactivity with edit
        /// set to "0".
        /// </summary>
        private void btndelete_Click(object sender, EventArgs e)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("EVSAVEL ERP CONNECT");
            alert.SetMessage("Are you sure you want to delete " + ItemName + "");
            alert.SetPositiveButton("Yes", (senderAlert, args) => {
                deleteitem(id);
                if (VchID == "14")
                {
                    Intent intent = new Intent(this, typeof(viewcartlistactivity1));
                    Finish();
                    StartActivity(intent);
                }
                else
                {
                    Intent intent = new Intent(this, typeof(viewcartlistactivity));
                    intent.PutExtra("edit", "0");
                    Finish();
                    StartActivity(intent);
                }
            });

            alert.SetNegativeButton("Cancel", (senderAlert, args) => {


            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }

        /// <summary>
        /// Leaves for the item list without writing anything.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(columnarsalereportactivity));
            Finish();
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the cart list with partygstin "1" and does not save the item on screen.
        /// </summary>
        private void btnViewCart_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(viewcartlistactivity));
            intent.PutExtra("partygstin", "1");
            Finish();
            StartActivity(intent);
        }

        /// <summary>
        /// Saves only when VchID is not "14", then returns to the item list whether or not
        /// tempsaletable() wrote a row.
        /// </summary>
        private void btnUpdateCart_Click(object sender, EventArgs e)
        {
            if (VchID == "14")
            {
            }
            else
            {
                tempsaletable();
            }
            Intent intent = new Intent(this, typeof(columnarsalereportactivity));
            Finish();
            StartActivity(intent);
        }

        #endregion
        #region methods

        /// <summary>
        /// Stores the line as a delete followed by an insert. It first finds an existing row, by
        /// the _Id extra when a cart line is edited or else by ItemId and LID. A match is deleted
        /// inside the same transaction as the new insert, so the line is replaced rather than
        /// updated in place.
        /// </summary>
        public void tempsaletable()
        {
            connection.Close();
            connection.Open();
            SqliteCommand cmd1 = new SqliteCommand(connection);
            try
            {
                // Any exception from here to the write, such as an ItemID outside the Int16 range,
                // is caught by the outer handler below.
                int itemid = Convert.ToInt16(ItemID.ToString());
                // An empty, zero or negative quantity is rejected before any write.
                if (txtqty.Text == "" || Convert.ToInt16(txtqty.Text) <= 0)
                {
                    Toast.MakeText(this, "Please Atleast One Quantity", ToastLength.Long).Show();
                    return;
                }
                int _id = 0;
                // An _Id extra means a cart line is being edited; the value is parsed as an int
                // before it is placed into the SQL.
                if (Intent.Extras.GetString("_Id") != null)
                {
                    _id = Convert.ToInt32(Intent.Extras.GetString("_Id").ToString());
                    cmd1.CommandText = "select * from  TABLESALESITEM  where _Id=" + _id + "";
                }
                else
                {
                    cmd1.CommandText = "select * from  TABLESALESITEM  where ItemId=" + itemid + " and LID=@LID";
                    cmd1.Parameters.AddWithValue("@LID", LID);

                }
                var itemname = "";
                var qty = "";
                int found = 0;
                // Only the first matching row is used.
                SqliteDataReader reader = cmd1.ExecuteReader();
                if (reader.HasRows && reader.Read())
                {
                    itemname = reader["ItemName"].ToString();
                    _id = Convert.ToInt32(reader["_Id"].ToString());
                    qty = reader["qty"].ToString();
                    found = 1;
                    reader.Dispose();
                    cmd1.Connection.Close();
                    cmd1.Connection.Dispose();
                }
                // Closing and reopening gives the write an open connection whether or not the
                // lookup found a row.
                connection.Close();
                connection.Open();
                SqliteCommand cmd = new SqliteCommand(connection);
                // The delete and the insert share this transaction, so both commit or neither
                // does.
                SqliteTransaction sqlitetransaction = connection.BeginTransaction();
                try
                {
                    if (found == 1)
                    {
                        // If the quantity is unchanged, a new add of the item is refused (an edit
                        // of a cart line, with its _Id, goes ahead). The connection is then
                        // closed without a commit or rollback of the transaction that was started.
                        if (qty == txtqty.Text.ToString() && Intent.Extras.GetString("_Id") == null)
                        {
                            Toast.MakeText(this, "Item is already added", ToastLength.Long).Show();
                            connection.Close();
                            return;
                        }
                        // Both branches delete the row with the matched _Id; the batch value does
                        // not change which row is removed.
                        if (batchcodevalue == null)
                        {
                            cmd.CommandText = "delete from TABLESALESITEM  where _Id=" + _id + "";
                        }
                        else
                        {
                            cmd.CommandText = "delete from  TABLESALESITEM where _Id=" + Convert.ToInt16(_id);
                        }
                        cmd.ExecuteNonQuery();
                    }

                    // The IGST columns stay 0 unless the interstate branch sets them.
                    decimal sgstper = 0;
                    decimal sgstbill = 0;
                    int igstper = 0;
                    decimal igstbill = 0;
                    // Interstate sales put the whole rate into the IGST columns. Otherwise the
                    // rate and the tax amount are split in half between CGST and SGST. For
                    // example, 18% with tax 18.00 gives 9% and 9.00 each, and 5% gives 2.5% each.
                    if (interstate=="true")
                    {
                        sgstper = 0;
                        sgstbill = 0;
                        igstper = Convert.ToInt16(tax.ToString());
                        igstbill = Convert.ToDecimal(txtigstdisplay.Text);
                    }
                    else
                    {
                        sgstper = Convert.ToDecimal(tax.ToString()) / 2;
                        sgstbill = Convert.ToDecimal(txttaxamount.Text) / 2;
                    }

                    // Blank discount fields are filled with "0" before the insert, because the
                    // decimal conversions below would throw on an empty string.
                    if (txtdiscper.Text == "")
                    {
                        txtdiscper.Text = "0";
                    }
                    if (txtdiscdispaly.Text == "")
                    {
                        txtdiscdispaly.Text = "0";
                    }
                    // When the LID and RateInclusive extras are both non-empty, they are parsed
                    // and used. Otherwise the RateInclusive field and the static variables.LID are
                    // used.
                    if (Intent.Extras.GetString("LID") != "" && Intent.Extras.GetString("RateInclusive") != "")
                    {
                        int i = Convert.ToInt32(Intent.Extras.GetString("RateInclusive").ToString());
                        int j = Convert.ToInt32(Intent.Extras.GetString("LID").ToString());

                        // Rate and SRate both get the typed rate, OriginalRate gets the gross,
                        // Amount and ITaxableAmount get the taxable amount, and INetAmount gets
                        // the net. The CGST and SGST columns get the same halved values. Only
                        // ItemName and BatchCode are bound as parameters.
                        cmd.CommandText = "Insert into TABLESALESITEM(ItemId,ItemName,Qty,Rate,TaxPer,TaxAmount,Amount,BatchCode,OriginalRate,ItemDiscountPer,ItemDiscountAmt," +
                            "RateInclusive,SRate,ITaxableAmount,INetAmount,TaxClassID,LID,CGSTTaxPer,CGSTTaxAmt,SGSTTaxPer,SGSTTaxAmt,IGSTTaxPer,IGSTTaxAmt)" +
                            "values(" + itemid + ",@ItemName," + Convert.ToInt16(txtqty.Text) + "," + Convert.ToDecimal(txtrate.Text) + ", " + Convert.ToInt16(tax.ToString()) + "," + Convert.ToDecimal(txttaxamount.Text) + "," + Convert.ToDecimal(txttaxableamount.Text) + ",@BatchCode," + Convert.ToDecimal(txtgross.Text) + "," + Convert.ToDecimal(txtdiscper.Text) + "," + Convert.ToDecimal(txtdiscdispaly.Text) + "," + Convert.ToInt16(i) +
                            "," + Convert.ToDecimal(txtrate.Text) + "," + Convert.ToDecimal(txttaxableamount.Text) + "," + Convert.ToDecimal(txtNetAmt.Text) + "," + Convert.ToInt16(taxclassid.ToString()) + ","
                            + j + "," + (sgstper) + "," + sgstbill + "," + (sgstper) + "," + sgstbill + "," + (igstper) + "," + igstbill + ")";
                    }
                    else
                    {
                        cmd.CommandText = "Insert into TABLESALESITEM(ItemId,ItemName,Qty,Rate,TaxPer,TaxAmount,Amount,BatchCode,OriginalRate,ItemDiscountPer,ItemDiscountAmt," +
                            "RateInclusive,SRate,ITaxableAmount,INetAmount,TaxClassID,LID,CGSTTaxPer,CGSTTaxAmt,SGSTTaxPer,SGSTTaxAmt,IGSTTaxPer,IGSTTaxAmt)" +
                            "values(" + itemid + ",@ItemName," + Convert.ToInt16(txtqty.Text) + "," + Convert.ToDecimal(txtrate.Text) + ", " + Convert.ToInt16(tax.ToString()) + "," + Convert.ToDecimal(txttaxamount.Text) + "," + Convert.ToDecimal(txttaxableamount.Text) + ",@BatchCode," + Convert.ToDecimal(txtgross.Text) + "," + Convert.ToDecimal(txtdiscper.Text) + "," + Convert.ToDecimal(txtdiscdispaly.Text) + "," + Convert.ToInt16(RateInclusive) +
                            "," + Convert.ToDecimal(txtrate.Text) + "," + Convert.ToDecimal(txttaxableamount.Text) + "," + Convert.ToDecimal(txtNetAmt.Text) + "," + Convert.ToInt16(taxclassid.ToString()) + ","
                            + Convert.ToInt32(variables.LID.ToString()) + "," + (sgstper) + "," + sgstbill + "," + (sgstper) + "," + sgstbill + "," + (igstper) + "," + igstbill + ")";
                    }
                    cmd.Parameters.AddWithValue("@ItemName", ItemName.ToString());
                    // A batch that was never selected is stored as an empty string.
                    cmd.Parameters.AddWithValue("@BatchCode", batchcodevalue ?? "");
                    cmd.ExecuteNonQuery();

                    sqlitetransaction.Commit();
                    sqlitetransaction.Dispose();
                    connection.Close();
                    // With flag at 1, clearing the box does not call display(); the box is cleared
                    // only after the commit.
                    flag = 1;
                    txtqty.Text = "";
                }
                catch (Exception ex)
                {
                    // A failed insert rolls back the delete as well, so the old line is not lost
                    // without its replacement.
                    sqlitetransaction.Rollback();
                    sqlitetransaction.Dispose();
                    connection.Close();
                    Toast.MakeText(this, ex.Message.ToString(), ToastLength.Long).Show();
                }
            }
            catch (Exception ex)
            {
                // Catches conversion and lookup errors raised before the transaction starts; the
                // connection is closed and the message is shown.
                var message = ex.Message;

                connection.Close();
                Toast.MakeText(this, message.ToString(), ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// The argument is ignored. The cart line is matched by its _Id, so only that line is
        /// removed.
        /// </summary>
        public void deleteitem(string itemaname)
        {
            connection.Close();
            connection.Open();
            SqliteCommand cmd = new SqliteCommand(connection);
            SqliteTransaction sqlitetransaction = connection.BeginTransaction();
            try
            {
                int itemid = Convert.ToInt16(ItemID.ToString());
                // With VchID "14" the row is removed from temptable by ItemId and LID; otherwise
                // the row is removed from TABLESALESITEM by the _Id extra.
                if (VchID == "14")
                {
                    cmd.CommandText = "delete from temptable where ItemId=" + itemid + " and LID=@LID";
                }
                else
                {
                    cmd.CommandText = "delete from TABLESALESITEM where _Id=@_Id";
                }
                // Both parameters are added whichever statement was chosen.
                cmd.Parameters.AddWithValue("@LID", LID);
                cmd.Parameters.AddWithValue("@_Id", _Id);
                CartViewModels.Clear();
                // ExecuteReader runs the delete statement, and the commit that follows makes it
                // permanent.
                SqliteDataReader reader1 = cmd.ExecuteReader();
                sqlitetransaction.Commit();
                sqlitetransaction.Dispose();
                connection.Close();

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // On failure, the rollback leaves the line in place and the message is shown.
                sqlitetransaction.Rollback();
                sqlitetransaction.Dispose();
                connection.Close();
                Toast.MakeText(this, message.ToString(), ToastLength.Long).Show();
            }
        }

        #endregion

    }
}
