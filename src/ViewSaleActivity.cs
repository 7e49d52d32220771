/*
 * Shows a list of transaction summaries as rows in an Android list. TransactionAdapter holds the
 * list of TransactionModel objects, reports its size through Count, and fills one row per position
 * in GetView. GetView reuses a recycled row when one is passed in, otherwise it inflates
 * TransactionRow. It then copies the sixteen string properties of the model at that position into
 * the TextViews with matching ids. TransactionModel receives all sixteen values in its
 * constructor, and its private setters stop later changes from outside the class.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using System;
using Android.Content;
using Android.Views;
using System.Net.Mail;
using Android.Runtime;
using Java.Util.Zip;
using Android.Graphics.Drawables;
using Android.Icu.Text;

namespace EVSAVEL
{
    /// <summary>
    /// TransactionAdapter Adapter for showing transaction summaries
    /// </summary>
    class TransactionAdapter : ArrayAdapter
    {
        /// <summary>
        /// The list given to the constructor. Count and GetView both index into it, so it must not
        /// be null.
        /// </summary>
        private List<TransactionModel> TransactionModels;

        /// <summary>
        /// RowLayoutId goes only to the base constructor; GetView always inflates
        /// Resource.Layout.TransactionRow itself.
        /// </summary>
        public TransactionAdapter(Android.Content.Context Context, int RowLayoutId, List<TransactionModel> TransactionModelS) : base(Context, RowLayoutId, TransactionModelS)
        {

            // The adapter keeps a reference to the same list object the base class receives. It
            // does not make its own copy.
            this.TransactionModels = TransactionModelS;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            // Reads the list's size on each call, so a list of 3 models yields 3 rows.
            get
            {
                return TransactionModels.Count;
            }
        }




        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {

            View view = convertView; //re-use an existing view, if one is available

            if (view == null) // otherwise create a new one
            {
                // The inflater comes from the adapter's own context, which is the context passed
                // to the constructor.
                var inflater = (Android.Views.LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // Passing parent lets the row take its layout parameters from the list. The false
                // argument leaves attaching the row to the list itself.
                view = inflater.Inflate(Resource.Layout.TransactionRow, parent, false); // normal android layout
            }


            // Every id looked up here must exist as a TextView in TransactionRow. Each model
            // property must be non-null, because ToString is called on it.
            view.FindViewById<TextView>(Resource.Id.CASHSALE).Text = TransactionModels[position].CASHSALE.ToString();
            view.FindViewById<TextView>(Resource.Id.CREDITESALE).Text = TransactionModels[position].CREDITESALE.ToString();
            view.FindViewById<TextView>(Resource.Id.SALETOTAL).Text =TransactionModels[position].SALETOTAL.ToString();
            view.FindViewById<TextView>(Resource.Id.QUICKCASH).Text = TransactionModels[position].QUICKCASH.ToString();
            view.FindViewById<TextView>(Resource.Id.SALESRETURNCASH).Text = TransactionModels[position].SALESRETURNCASH.ToString();
            view.FindViewById<TextView>(Resource.Id.SALESRETURNCREDIT).Text = TransactionModels[position].SALESRETURNCREDIT.ToString();
            view.FindViewById<TextView>(Resource.Id.SALESRETURNTOTAL).Text = TransactionModels[position].SALESRETURNTOTAL.ToString();
            view.FindViewById<TextView>(Resource.Id.CASHPURCHASE).Text = TransactionModels[position].CASHPURCHASE.ToString();
            view.FindViewById<TextView>(Resource.Id.CREDITPURCHASE).Text = TransactionModels[position].CREDITPURCHASE.ToString();
            view.FindViewById<TextView>(Resource.Id.PURCHASETOTAL).Text = TransactionModels[position].PURCHASETOTAL.ToString();
            view.FindViewById<TextView>(Resource.Id.PURCHASERETURNCASH).Text = TransactionModels[position].PURCHASERETURNCASH.ToString();
            view.FindViewById<TextView>(Resource.Id.PURCHASERETURNCREDIT).Text = TransactionModels[position].PURCHASERETURNCREDIT.ToString();
            view.FindViewById<TextView>(Resource.Id.PURCHASERETURNTOTAL).Text = TransactionModels[position].PURCHASERETURNTOTAL.ToString();
            view.FindViewById<TextView>(Resource.Id.RECEIPTAMOUNT).Text = TransactionModels[position].RECEIPTAMOUNT.ToString();
            view.FindViewById<TextView>(Resource.Id.PAYMENTAMOUNT).Text = TransactionModels[position].PAYMENTAMOUNT.ToString();
            view.FindViewById<TextView>(Resource.Id.BALANCEAMOUNT).Text = TransactionModels[position].BALANCEAMOUNT.ToString();
          

            // A recycled view comes back as the same object, now holding the values for this
            // position.
            return view;
        }


    }


    /// <summary>
    /// Transaction summary model.
    /// </summary>
    class TransactionModel
    {

        /// <summary>
        /// All values are stored as strings. They are set only by the constructor and shown as they
        /// are by the adapter.
        /// </summary>
        public string CASHSALE { get; private set; }
        public string CREDITESALE { get; private set; }
        public string SALETOTAL { get; private set; }
        public string QUICKCASH { get; private set; }
        public string SALESRETURNCASH { get; private set; }
        public string SALESRETURNCREDIT { get; private set; }
        public string SALESRETURNTOTAL { get; private set; }
        public string CASHPURCHASE { get; private set; }
        public string CREDITPURCHASE { get; private set; }
        public string PURCHASETOTAL { get; private set; }
        public string PURCHASERETURNCASH { get; private set; }
        public string PURCHASERETURNCREDIT { get; private set; }
        public string PURCHASERETURNTOTAL { get; private set; }
        public string RECEIPTAMOUNT { get; private set; }
        public string PAYMENTAMOUNT { get; private set; }
        public string BALANCEAMOUNT { get; private set; }
     


        /// <summary>
        /// The arguments are positional and all strings, so swapping two of them compiles and puts
        /// a value under the wrong field.
        /// </summary>
        public TransactionModel(string CASHSALE, string CREDITESALE, string SALETOTAL, string QUICKCASH, string SALESRETURNCASH, string SALESRETURNCREDIT,
            string SALESRETURNTOTAL, string CASHPURCHASE, string CREDITPURCHASE, string PURCHASETOTAL, string PURCHASERETURNCASH, string PURCHASERETURNCREDIT,
            string PURCHASERETURNTOTAL, string RECEIPTAMOUNT , string PAYMENTAMOUNT , string BALANCEAMOUNT )
        {
            this.CASHSALE = CASHSALE;
            this.CREDITESALE = CREDITESALE;
            this.SALETOTAL = SALETOTAL;
            this.QUICKCASH = QUICKCASH;
            this.SALESRETURNCASH = SALESRETURNCASH;
            this.SALESRETURNCREDIT = SALESRETURNCREDIT;
            this.SALESRETURNTOTAL = SALESRETURNTOTAL;
            this.CASHPURCHASE = CASHPURCHASE;
            this.CREDITPURCHASE = CREDITPURCHASE;
            this.PURCHASETOTAL = PURCHASETOTAL;
            this.PURCHASERETURNCASH = PURCHASERETURNCASH;
            this.PURCHASERETURNCREDIT = PURCHASERETURNCREDIT;
            this.PURCHASERETURNTOTAL = PURCHASERETURNTOTAL;
            this.RECEIPTAMOUNT = RECEIPTAMOUNT;
            this.PAYMENTAMOUNT = PAYMENTAMOUNT;
            this.BALANCEAMOUNT = BALANCEAMOUNT;
   
        }
    
    }



}
