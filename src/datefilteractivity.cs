/*
 * Collects a date range and a set of cost centres for one report, named by the "position" extra,
 * and launches that report's activity. Unless the "demo" extra is "demo", it loads cost-centre
 * names through bll into a multi-choice list. It also wires both date boxes to date picker dialogs
 * and fills them with today's date. On Show, checkeditems turns the checked names into a
 * comma-separated CCID string in str, or "0" when none is checked. Each report branch then
 * forwards fdate, todate, ccid and a sales or purchase voucher flag. Back and up return to
 * reportheadingactivity with Reports set to "true".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EVSAVEL;
using SQLite;
using Mono.Data.Sqlite;
using System.Data.SqlClient;
namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERP CONNECT")]
    public class datefilteractivity : ListActivity
    {

        bll obj = new bll();
        DatePicker dt;
        EditText txtfdate, txttodate;
        Button btnshow;
        string cloud, id, code;
        string demo;
        LinearLayout layout;
        /// <summary>
        /// Report name from the launching intent. It decides which controls are hidden here and
        /// which activity the Show handler opens.
        /// </summary>
        string position;
        Spinner s;
        string cost;
        ListView list;
        /// <summary>
        /// Comma-separated CCIDs built by checkeditems, or "0" when nothing is checked. It is
        /// passed on as the ccid extra.
        /// </summary>
        string str;
        TextView lblcostcentre;
        TextView textview1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.datepicker);
            var color = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(color);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            txtfdate = FindViewById<EditText>(Resource.Id.txtfdate);
            txttodate = FindViewById<EditText>(Resource.Id.txttodate);
            btnshow = FindViewById<Button>(Resource.Id.btnshow);
            btnshow.SetBackgroundColor(Color.White);
            // Both extras are read from Intent.Extras, so the launching intent must carry a bundle
            // or this line throws.
            position = Intent.Extras.GetString("position");
            demo = Intent.Extras.GetString("demo");
            layout = FindViewById<LinearLayout>(Resource.Id.linearLayout3);
            list = FindViewById<ListView>(Android.Resource.Id.List);
            lblcostcentre = FindViewById<TextView>(Resource.Id.textView1);
            textview1 = FindViewById<TextView>(Resource.Id.textview1);
            // For Debits List, textview1, the from-date box, the cost-centre list and
            // lblcostcentre are hidden, leaving the to-date box and the Show button.
            if (position == "Debits List")
            {
                textview1.Visibility = ViewStates.Gone;
                txtfdate.Visibility = ViewStates.Gone;
                list.Visibility = ViewStates.Gone;
                lblcostcentre.Visibility = ViewStates.Gone;
            }
            // Cheque register keeps both date boxes but hides the cost-centre list and its label.
            if (position == "Cheque register")
            {
                list.Visibility = ViewStates.Gone;
                lblcostcentre.Visibility = ViewStates.Gone;
            }
            // In demo mode none of this block runs: the list stays empty and the date boxes get
            // neither pickers nor default dates. The Show handler below is still attached.
            if (demo != "demo")
            {
                SqlDataReader costReader;
                // Each row of the bll reader contributes its CCName as one list entry, in reader
                // order. The reader is closed once all rows are read.
                costReader = obj.viewcostcentre(variables.cloudname, variables.code);
                var costNames = new List<string>();
                while (costReader.Read())
                {
                    costNames.Add(costReader["CCName"].ToString());
                }
                costReader.Close();

                // ListAdapter drives the ListActivity's built-in list, which is the same view as
                // list, and shows a checkbox per row. checkeditems later maps checked names back
                // to IDs.
                ListAdapter = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleListItemMultipleChoice, costNames.ToArray());
                list.ChoiceMode = ChoiceMode.Multiple;
                list.IsItemChecked(1);

                btnshow.SetBackgroundColor(Color.White);
                txtfdate.Click += delegate
                {
                    DateTime today = DateTime.Today;
                    // DatePickerDialog takes a zero-based month, hence the minus one; for example,
                    // March is passed as 2.
                    DatePickerDialog _date = new DatePickerDialog(this, fromDateSet, today.Year, today.Month - 1, today.Day);
                    _date.DatePicker.MinDate = today.Millisecond;
                    _date.Show();
                };
                txttodate.Click += delegate
                {
                    DateTime today = DateTime.Today;
                    DatePickerDialog _date = new DatePickerDialog(this, toDateSet, today.Year, today.Month - 1, today.Day);
                    _date.DatePicker.MinDate = today.Millisecond;
                    _date.Show();
                };
                // dd-MMM-yyyy gives a two-digit day, an abbreviated month name from the current
                // culture, and a four-digit year. The same format is used when a date is picked.
                txtfdate.Text = DateTime.Today.ToString("dd-MMM-yyyy");
                txttodate.Text = DateTime.Today.ToString("dd-MMM-yyyy");
            }

            // Each branch calls checkeditems first so str matches the current checks, then
            // finishes this screen and starts the report. A position with no branch here, such as
            // Cheque register, leaves the button doing nothing.
            btnshow.Click += delegate
            {
                if (position == "Sales Service Summary")
                {
                    checkeditems();

                    var intent = new Intent(this, typeof(SalesServiceSummaryActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Sales Summary")
                {
                    checkeditems();
                    // Sales Summary and Purchase Summary both open ItemSummaryReportActivity and
                    // differ only in the voucher extra.
                    var intent = new Intent(this, typeof(ItemSummaryReportActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Sales ItemSummary")
                {
                    checkeditems();
                    // Sales ItemSummary and Purchase ItemSummary share SalesItemActivity in the
                    // same way.
                    var intent = new Intent(this, typeof(SalesItemActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Stock ItemSummary")
                {
                    checkeditems();
                    var intent = new Intent(this, typeof(StockItemActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Transaction Statistics")
                {
                    checkeditems();
                    var intent = new Intent(this, typeof(TransactionActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Debits List")
                {

                    // The cost-centre list is hidden for this report, so it normally has no
                    // checked items and str becomes "0". The hidden from-date box still carries
                    // its default text.
                    checkeditems();
                    var intent = new Intent(this, typeof(LedgerActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "sales");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Purchase Summary")
                {
                    checkeditems();
                    var intent = new Intent(this, typeof(ItemSummaryReportActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "purchase");
                    this.Finish();
                    StartActivity(intent);
                }
                else if (position == "Purchase ItemSummary")
                {
                    checkeditems();
                    var intent = new Intent(this, typeof(SalesItemActivity));
                    intent.PutExtra("fdate", txtfdate.Text);
                    intent.PutExtra("todate", txttodate.Text);
                    intent.PutExtra("ccid", str);
                    intent.PutExtra("voucher", "purchase");
                    this.Finish();
                    StartActivity(intent);
                }


            };

        }
        /// <summary>
        /// Up navigation mirrors OnBackPressed, reopening the report heading screen with Reports
        /// set to "true".
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                this.Finish();
                Intent intent = new Intent(this, typeof(reportheadingactivity));
                intent.PutExtra("Reports", "true");
                this.Finish();
                StartActivity(intent);
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            var intent = new Intent(this, typeof(reportheadingactivity));
            intent.PutExtra("Reports", "true");
            this.Finish();
            StartActivity(intent);
        }
        /// <summary>
        /// CheckedItemPositions is a sparse map from position to checked state. It can hold false
        /// entries for rows that were checked and then unchecked, so each value is tested. Every
        /// checked name is looked up through bll to get its CCID. If no checked name finds a row,
        /// str keeps its previous value.
        /// </summary>
        public void checkeditems()
        {
            var selected = new List<string>();
            if (list.CheckedItemCount > 0)
            {
                var checkedItems = list.CheckedItemPositions;
                var count = checkedItems.Size();

                for (var i = 0; i < count; i++)
                {
                    var key = checkedItems.KeyAt(i);
                    // Get the current value (i.e. checked/unchecked?) of the key
                    var item = checkedItems.Get(key);

                    if (item == true)
                    {
                        string costName = list.GetItemAtPosition(key).ToString();
                        SqlDataReader idReader = obj.viewcostcentrename(variables.cloudname, variables.code, costName);
                        // Only the first row returned for a name is used.
                        idReader.Read();
                        if (idReader.HasRows == true)
                        {
                            selected.Add(idReader["CCID"].ToString());
                            // str is rebuilt from the whole selected list after each match. For
                            // IDs 3 and 7, the loop yields "3,7,", and Remove drops the trailing
                            // comma to give "3,7".
                            str = String.Empty;
                            foreach (String s in selected)
                                str += s + ",";
                            str = str.Remove(str.Length - 1);
                        }
                        idReader.Close();
                    }
                }
            }
            else
            {
                str = "0";
            }
        }
        /// <summary>
        /// Both date handlers write the picked date back in the same dd-MMM-yyyy format as the
        /// defaults.
        /// </summary>
        void fromDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            txtfdate.Text = e.Date.ToString("dd-MMM-yyyy");
        }
        void toDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            txttodate.Text = e.Date.ToString("dd-MMM-yyyy");
        }

    }
}
