/*
 * Shows item summary rows for one ccid value, and declares a row model, its list adapter and three
 * local SQLite table mappings. StockItemActivity takes ccid from the launching intent and asks bll
 * for a SqlDataReader on the server chosen by variables.cloudname and variables.code. It copies
 * each row into a _7ListModel and binds the rows to the ListView through _7ListAdapter.
 * superawesomemodelAdapter renders SuperAwesomeModel rows and shows three of their seven values.
 * The SQLite classes define the columns that the local database code queries by name.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ProgressDialog = Android.App.ProgressDialog;
using System.Collections.Generic;
using System.Data;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using InputTypes = Android.Text.InputTypes;
using System.Data.SqlClient;

namespace EVSAVEL
{
    /// <summary>
    /// Android registers this activity with the given label as its title. It must be started with
    /// an intent whose extras hold fdate, todate and ccid.
    /// </summary>
    [Activity(Label = "StockItemDetails")]
    public class StockItemActivity : Activity
    {
        string cloud;
        string code;     
        string fdate;
        string todate;
        string voucher;
        string ccid;
        /// <summary>
        /// Each activity instance creates its own bll, and only the single query run from OnCreate
        /// uses it.
        /// </summary>
        bll obj = new bll();
        ListView ls;
        /// <summary>
        /// getItemSummary appends rows to this field instead of a fresh list, so the adapter holds
        /// this same list object. Calling getItemSummary again would add the rows a second time
        /// after the existing ones.
        /// </summary>
        List<_7ListModel> _7ListModels = new List<_7ListModel>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.StockItemSummary);

            // Color.ParseColor takes a #RRGGBB string, and the resulting drawable becomes the
            // action bar background.
            ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            this.ActionBar.SetBackgroundDrawable(colorDrawable);
            // Intent.Extras is null when the intent carries no extras, so starting the activity
            // without them throws here. A missing key only makes GetString return null.
            fdate = Intent.Extras.GetString("fdate");
            todate = Intent.Extras.GetString("todate");
            ccid = Intent.Extras.GetString("ccid");
            ls = FindViewById<ListView>(Resource.Id.listView1);
            // getItemSummary runs synchronously inside OnCreate, so the screen waits for the whole
            // server query before the list appears.
            ls.Adapter = new _7ListAdapter(this, Resource.Layout._7List_Item, getItemSummary());
        }
        /// <summary>
        /// The global cloud name and code choose the server database, and ccid is passed along with
        /// them. Every reader row becomes one _7ListModel in reader order.
        /// </summary>
        private List<_7ListModel> getItemSummary()
        {
            SqlDataReader dr;
            dr = obj.selectstockitemsummury(variables.cloudname, variables.code, ccid);

            // The reader is read to the end and then closed.
            while (dr.Read())
            {

                // Columns are read by name and passed positionally, so their order must match the
                // _7ListModel constructor's parameters. A NULL column arrives as DBNull, whose
                // ToString is an empty string, so it shows as blank text. A column name absent
                // from the result throws IndexOutOfRangeException.
                _7ListModels.Add(new _7ListModel(dr["CCNAME"].ToString(), dr["ITEMNAME"].ToString(), dr["UNIT"].ToString(), dr["PRATE"].ToString(), dr["SRATE"].ToString(), dr["MRP"].ToString(), dr["QOH"].ToString()));
            }
            dr.Close();

            return _7ListModels;

        }

        
		
    }
	
	/// <summary>
	/// Holds one list row as seven strings that are set once through the constructor. The private
	/// setters keep them read-only outside the class.
	/// </summary>
	class SuperAwesomeModel
    {
        // This properties is the name that shows in the listview
        public string Name { get; private set; }

        public string code { get; private set; }
        public string rate { get; private set; }
        public string tax { get; private set; }
        public string RateInclusive { get; private set; }
        public string taxclassid { get; private set; }
        public string qoh { get; private set; }

        /// <summary>
        /// Each argument goes to the property of the same name, so callers must pass them in this
        /// order: Name, code, rate, tax, RateInclusive, taxclassid, qoh.
        /// </summary>
        public SuperAwesomeModel(string Name, string code, string rate, string tax, string RateInclusive, string taxclassid, string qoh)
        {
            this.Name = Name;
            this.code = code;
            this.rate = rate;
            this.tax = tax;
            this.RateInclusive = RateInclusive;
            this.taxclassid = taxclassid;
            this.qoh = qoh;
        }
    }
	
	/// <summary>
	/// Binds a list of SuperAwesomeModel to rows built from the _4NoteRow layout. The base
	/// ArrayAdapter is given the same list, but Count and GetView read the field directly.
	/// </summary>
	class superawesomemodelAdapter : ArrayAdapter
    {
        // ListView構成用のリストです
        List<SuperAwesomeModel> SuperAwesomeModels;

        public superawesomemodelAdapter(Context Context, int RowLayoutId, List<SuperAwesomeModel> SuperAwesomeModelS)
            : base(Context, RowLayoutId, SuperAwesomeModelS)
        {
            this.SuperAwesomeModels = SuperAwesomeModelS;
        }

        /// <summary>
        /// Count reads the list every time it is asked, so items added to that list show up once
        /// the adapter is notified of the change.
        /// </summary>
        public override int Count
        {
            get
            {
                return SuperAwesomeModels.Count;
            }
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            // This function defines how the ListView will put our elements in the right place
            // ListView構成用の関数です。要素を適正なポジションに配置します。
            // If the convertView is null, we initialize the controls in the row
            // convertView = null の場合、その行のコントロールを初期化します
            View view = convertView;

            if (view == null)
            {
                LayoutInflater Inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // Inflating with attachToRoot set to false lets the ListView attach the row itself
                // while the parent's layout parameters still apply.
                view = Inflater.Inflate(Resource.Layout._4NoteRow, parent, false);
            }

            // A recycled view still holds another row's text, so all three fields are set on every
            // call, whether the view is new or reused. The noteContents view receives tax and
            // time_created receives rate, whatever their ids suggest.
            TextView titleTV = (TextView)view.FindViewById(Resource.Id.noteTitle);
            titleTV.Text = SuperAwesomeModels[position].Name;
            TextView taxTV = (TextView)view.FindViewById(Resource.Id.noteContents);
            taxTV.Text = SuperAwesomeModels[position].tax;
            TextView rateTV = (TextView)view.FindViewById(Resource.Id.time_created);
            rateTV.Text = SuperAwesomeModels[position].rate;

            // We return the view so the ListView can insert it into
            // the right place.
            // ListViewが適正な場所に組み込んでいけるように、Viewを返します
            return view;
        }


    }




	
	/// <summary>
	/// sqlite-net table for item lines waiting to be uploaded. sqconnection.sync selects these
	/// columns by name and joins InvID to the _Id of TABLESALES, so renaming a property renames its
	/// column and breaks that query.
	/// </summary>
	class TABLESALESITEMTOSYNC
    {
        /// <summary>
        /// The id property is stored in a column named _Id, the name the SQL elsewhere uses.
        /// AutoIncrement lets SQLite assign it on insert.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement, SQLite.Column("_Id")]
        public int id { get; set; }

        /// <summary>
        /// sqlite-net uses MaxLength to size string columns only, so on int and decimal properties
        /// like this one it does not change the column type.
        /// </summary>
        [SQLite.MaxLength(15)]
        public int InvID { get; set; }

        [SQLite.MaxLength(15)]
        public string InvNo { get; set; }

        [SQLite.MaxLength(15)]
        public int ItemId { get; set; }

        [SQLite.MaxLength(15)]
        public string ItemName { get; set; }

        [SQLite.MaxLength(15)]
        public int Qty { get; set; }

        [SQLite.MaxLength(15)]
        public decimal Rate { get; set; }

        [SQLite.MaxLength(30)]
        public int TaxPer { get; set; }

        [SQLite.MaxLength(30)]
        public decimal TaxAmount { get; set; }

        [SQLite.MaxLength(30)]
        public decimal Amount { get; set; }

        [SQLite.MaxLength(30)]
        public string BatchCode { get; set; }

        [SQLite.MaxLength(30)]
        public decimal OriginalRate { get; set; }

        [SQLite.MaxLength(15)]
        public int ItemDiscountPer { get; set; }

        [SQLite.MaxLength(15)]
        public decimal ItemDiscountAmt { get; set; }

        /// <summary>
        /// RateInclusive is an int here, and sync sends it to the server in its string form.
        /// </summary>
        [SQLite.MaxLength(15)]
        public int RateInclusive { get; set; }

        [SQLite.MaxLength(15)]
        public decimal SRate { get; set; }

        [SQLite.MaxLength(15)]
        public decimal ITaxableAmount { get; set; }

        [SQLite.MaxLength(15)]
        public decimal INetAmount { get; set; }

        [SQLite.MaxLength(15)]
        public int TaxClassID { get; set; }

        [SQLite.MaxLength(15)]
        public int LID { get; set; }
    }
	
	 /// <summary>
	 /// Every column except id is a string. getbatchcode and getcompanycode read its _Id (as _id)
	 /// and batchcode for one itemid, and SQLite matches column names without regard to case.
	 /// </summary>
	 class TABLEVWSTOCKQTY
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement, SQLite.Column("_Id")]
        public int id { get; set; }

        [SQLite.MaxLength(15)]
        public string active { get; set; }

        [SQLite.MaxLength(30)]
        public string cessper { get; set; }

        [SQLite.MaxLength(30)]
        public string cgsttaxper { get; set; }

        [SQLite.MaxLength(15)]
        public string sgsttaxper { get; set; }
        [SQLite.MaxLength(15)]
        public string igsttaxper { get; set; }

        [SQLite.MaxLength(15)]
        public string cessper1 { get; set; }
        [SQLite.MaxLength(15)]
        public string gstcesssale { get; set; }
        [SQLite.MaxLength(15)]
        public string itemmrp { get; set; }
        [SQLite.MaxLength(15)]
        public string blnexpiryitem { get; set; }
        [SQLite.MaxLength(15)]
        public string ccid { get; set; }
        /// <summary>
        /// itemid is text, but the batch queries compare it with an unquoted integer. SQLite's TEXT
        /// affinity turns that number into text for the comparison, so a stored "5" matches itemid
        /// 5 while "05" does not.
        /// </summary>
        [SQLite.MaxLength(15)]
        public string itemid { get; set; }

        [SQLite.MaxLength(15)]
        public string activestatus { get; set; }
        [SQLite.MaxLength(15)]
        public string batchcode { get; set; }
        [SQLite.MaxLength(15)]
        public string expiry { get; set; }
        [SQLite.MaxLength(15)]
        public string srate { get; set; }

        [SQLite.MaxLength(15)]
        public string prate { get; set; }

        [SQLite.MaxLength(15)]
        public string mrp { get; set; }

        [SQLite.MaxLength(15)]
        public string qoh { get; set; }

        [SQLite.MaxLength(15)]
        public string itemname { get; set; }

        [SQLite.MaxLength(15)]
        public string itemcode { get; set; }
        [SQLite.MaxLength(15)]
        public string RateInclusive { get; set; }
        [SQLite.MaxLength(15)]
        public string gstper { get; set; }
        [SQLite.MaxLength(15)]
        public string cstper { get; set; }
        [SQLite.MaxLength(15)]
        public string blncessontax { get; set; }
        [SQLite.MaxLength(15)]
        public string crate { get; set; }
        [SQLite.MaxLength(15)]
        public string categoryid { get; set; }

        [SQLite.MaxLength(15)]
        public string taxclassid { get; set; }

     

    }
	
	 /// <summary>
	 /// sqlite-net mapping that keeps every value as a string, including Rate, qty and the ids.
	 /// Only id is numeric, and SQLite assigns it.
	 /// </summary>
	 class temptable
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement, SQLite.Column("_Id")]
        public int id { get; set; }

        [SQLite.MaxLength(15)]
        public string ItemName { get; set; }

        [SQLite.MaxLength(30)]
        public string Rate { get; set; }
       

        [SQLite.MaxLength(30)]
        public string qty { get; set; }

        [SQLite.MaxLength(15)]
        public string ItemId { get; set; }

        [SQLite.MaxLength(15)]
        public string LID { get; set; }

        [SQLite.MaxLength(15)]
        public string Lname { get; set; }

        [SQLite.MaxLength(15)]
        public string VchID { get; set; }


     
    }
}
