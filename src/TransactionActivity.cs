/*
 * Shows transaction figures for a period. The activity takes fdate, todate and ccid from the
 * launching intent and the server name and database code from variables, then passes all five to
 * bll.transaction. Each returned row becomes a TransactionModel, which TransactionAdapter renders
 * in the ListView.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace EVSAVEL
{
    [Activity(Label = "TransactionStatitics")]
    public class TransactionActivity : Activity
    {
        string cloud;
        string code;  
        string fdate;
        string todate;
        string ccid;
        bll obj = new bll();
        List<TransactionModel> translist = new List<TransactionModel>();
        ListView ls;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TransactionSummary);

            ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(colorDrawable);
            // variables.cloudname and variables.code pick the server and database. fdate and todate set the
            // reporting period.
            cloud = variables.cloudname;
            code = variables.code;
            fdate = Intent.Extras.GetString("fdate");
            todate = Intent.Extras.GetString("todate");
            ccid = Intent.Extras.GetString("ccid");
            ls = FindViewById<ListView>(Resource.Id.listView1);
            // getTransactions runs inside OnCreate, so the server query finishes before the
            // adapter exists and the list shows all rows at once.
            ls.Adapter = new TransactionAdapter(this, Resource.Layout.Transaction_Item, getTransactions());

        }

        /// <summary>
        /// Rows are appended to the translist field, so the adapter holds that same list object.
        /// </summary>
        private List<TransactionModel> getTransactions()
        {
          

            SqlDataReader dr;
            dr = obj.transaction(fdate, todate, cloud, code, ccid);

            while (dr.Read())
            {

                // Sixteen columns are read by name and passed positionally, so their order must
                // match the TransactionModel constructor. NULL values become empty strings through
                // DBNull.ToString, and a column name missing from the result throws
                // IndexOutOfRangeException.
                translist.Add(new TransactionModel(dr["SALESCASH"].ToString(), dr["SALESCREDIT"].ToString(), dr["Salestotal"].ToString(), dr["QUICKCASH1"].ToString(), dr["SALESRETURNCASH"].ToString(), dr["SALESRETURNCREDIT"].ToString(), dr["SALESRETURNTOTAL"].ToString(), dr["PURCHASECASH"].ToString(), dr["PURCHASECREDIT"].ToString(), dr["PURCHASEtotal"].ToString(), dr["PurchaseReturnCASH"].ToString(), dr["PurchaseReturnCREDIT"].ToString(), dr["PurchaseReturntotal"].ToString(), dr["ReceiptAmt"].ToString(), dr["PaymentAmt"].ToString(), dr["BalanceAmt"].ToString()));
            }
            dr.Close();





            return translist;

        }


        }
}
