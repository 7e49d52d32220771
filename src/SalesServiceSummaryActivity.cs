/*
 * Shows sales and service amounts per voucher type for a date range. OnCreate reads the dates,
 * ccid and voucher from the launching intent and runs the query before binding. getItemSummary
 * reads every row of the service summary for the current cloud name and code into CartViewModel
 * entries. A _4ListAdapter then draws these entries with the SalesServiceSummaryLayout row layout.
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
 
    using System.Text;
    using System.Data.SqlClient;
    using System.Data;

    [Activity(Label = "SALES SERVICE SUMMARY")]
    public class SalesServiceSummaryActivity : Activity
    {
        /// <summary>
        /// Rows are only appended and never cleared, so each call of getItemSummary adds another
        /// copy of the results.
        /// </summary>
        private List<CartViewModel> ServiceSummaryModels = new List<CartViewModel>();
        bll obj = new bll();
        string cloud, code, fdate, todate,voucher,ccid;
        ListView ls;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            

            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.SalesServiceSummaryReport);

            ColorDrawable colour = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(colour);
            fdate = Intent.Extras.GetString("fdate");
            todate = Intent.Extras.GetString("todate");
            ccid = Intent.Extras.GetString("ccid");
            voucher = Intent.Extras.GetString("voucher");
            ls = FindViewById<ListView>(Resource.Id.listView);
            var adapter = new _4ListAdapter(this, Resource.Layout.SalesServiceSummaryLayout, getItemSummary());

            ls.Adapter = adapter;


        }
        private List<CartViewModel> getItemSummary()
        {
            // The reader is read to the end and then closed; a null reader would throw on
            // Read.
            SqlDataReader r = obj.selectservicesummary(variables.cloudname, variables.code, fdate, todate,ccid);
            while (r.Read())
            {
                // VCHTYPE, SERVICEAMOUNT, SALEAMOUNT and BILLAMT go into the second, fourth, fifth
                // and sixth arguments; all other fields are empty strings.
                ServiceSummaryModels.Add(new CartViewModel(
                    "",
                    r["VCHTYPE"].ToString(),
                    "",
                    r["SERVICEAMOUNT"].ToString(),
                    r["SALEAMOUNT"].ToString(),
                    r["BILLAMT"].ToString(),
                    "", "", "", "", "", "", "", "", "", "", "", "", ""));
            }
            r.Close();
            return ServiceSummaryModels;
        }
    }
}
