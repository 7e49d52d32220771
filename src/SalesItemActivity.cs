/*
 * Shows sales totals per item for a date range. OnCreate reads the from and to dates, ccid and
 * voucher from the launching intent. It then calls getItemSummary, which queries the item summary
 * for the current cloud name and code and turns each row into a CartViewModel. The list is bound
 * through a _4ListAdapter using the salesitemlayout row layout.
 */
namespace EVSAVEL
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    [Activity(Label = "ITEM DETAILS")]

    public class SalesItemActivity : Activity
    {
        string cloud, code, fdate, todate, ccid, voucher;
        bll obj = new bll();
        private List<CartViewModel> itemSummaryModels = new List<CartViewModel>();
        ListView ls;
        protected override void OnCreate(Bundle savedInstanceState)
        {


            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.salesitemreport);

            ColorDrawable colour = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(colour);
            // The launching intent must carry these extras; Intent.Extras is null when none were
            // sent, and GetString would then throw.
            fdate = Intent.Extras.GetString("fdate");
            todate = Intent.Extras.GetString("todate");
            ccid = Intent.Extras.GetString("ccid");
            voucher = Intent.Extras.GetString("voucher");
            ls = FindViewById<ListView>(Resource.Id.listView);
            var adapter = new _4ListAdapter(this, Resource.Layout.salesitemlayout, getItemSummary());

            ls.Adapter = adapter;


        }
        private List<CartViewModel> getItemSummary()
        {
            // The reader is consumed to the end here and closed once read.
            SqlDataReader r = obj.selectsalesitemsummury(variables.cloudname, variables.code, fdate, todate,voucher,ccid);
            while (r.Read())
            {
                // Only ITEMCODE, MRP, RATE and INETAMOUNT are mapped, into the second, fourth,
                // fifth and sixth arguments; every other slot is an empty string.
                itemSummaryModels.Add(new CartViewModel(
                    "",
                    r["ITEMCODE"].ToString(),
                    "",
                    r["MRP"].ToString(),
                    r["RATE"].ToString(),
                    r["INETAMOUNT"].ToString(),
                    "", "", "", "", "", "", "", "", "", "", "", "", ""));
            }
            r.Close();
            return itemSummaryModels;
        }


    }
}
