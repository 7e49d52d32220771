/*
 * Shows a fixed menu of eight report names under the company code and opens datefilteractivity for
 * the tapped one, passing its text as the position extra. Home and Back both finish this screen
 * and start headingactivity; only Home adds the exist extra.
 */
using Java.Interop;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Database;
using System;
using System.Collections.Generic;

namespace EVSAVEL
{
    [Activity(Label = "EVSAVEL ERP CONNECT")]
    public class reportheadingactivity : ListActivity
    {

        ListView lv;
        string cloud;
        string code;

        string id;
        string demo;
        string VchID;

        LinearLayout layout;

        TextView lblcompany;

        string user;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            SetContentView(Resource.Layout.reportmenu);

            var ad = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(ad);

            ActionBar.SetDisplayHomeAsUpEnabled(true);


            // ListActivity needs a ListView with the id android:id/list in the layout; it is
            // looked up here to attach the click handler.
            lv = FindViewById<ListView>(Android.Resource.Id.List);
            layout = FindViewById<LinearLayout>(Resource.Id.linearLayout1);


            lblcompany = FindViewById<TextView>(Resource.Id.lblcompany);

            // variables.code is read once here, so later changes to it do not refresh the label.
            lblcompany.Text = "Company : " + variables.code;


            List<string> items = new List<string>();
            items.Add("Sales Service Summary");
            items.Add("Sales Summary");
            items.Add("Sales ItemSummary");
            items.Add("Stock ItemSummary");
            items.Add("Transaction Statistics");
            items.Add("Debits List");
            items.Add("Purchase Summary");
            items.Add("Purchase ItemSummary");

            // Setting ListAdapter on the ListActivity fills the same list view found above, one
            // string per SimpleListItem1 row.
            ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, items.ToArray());
            lv.ItemClick += lv_ItemClick;



        }




        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                this.Finish();

                Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(headingactivity));
                nextScreen.PutExtra("exist", "1");
                this.Finish();

                StartActivity(nextScreen);

                return true;
            }
            return base.OnOptionsItemSelected(item);
        }



        public override void OnBackPressed()
        {
            Android.Content.Intent nextScreen = new Android.Content.Intent(this, typeof(headingactivity));
            this.Finish();

            StartActivity(nextScreen);
        }

        #region lv_ItemClick()
        /// <summary>
        /// The chosen report is passed on as position to datefilteractivity.
        /// </summary>
        private void lv_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent intent = new Intent(this, typeof(datefilteractivity));
            // The extra carries the row's text, e.g. "Sales Summary", not its index, so renaming a
            // menu entry changes what datefilteractivity receives.
            Java.Lang.Object o = lv.GetItemAtPosition(e.Position);
            intent.PutExtra("position", o.ToString());
            // In demo mode the shared cloud name and code are overwritten before the next screen
            // reads them.
            if (demo == "demo")
            {
                variables.cloudname = "erpcloud.example,3300";
                variables.code = "EvsaVelERPDemo36";
            }

            // Finishing first keeps this screen off the back stack, so leaving the report does not
            // return here.
            Finish();


            StartActivity(intent);
        }
        #endregion


    }

}
