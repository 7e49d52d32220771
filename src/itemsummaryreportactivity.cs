/*
 * Report of amounts by voucher type. The activity takes cloud name and code from the shared
 * variables and fdate, todate, ccid and voucher from the extras. It runs bll.itemsummary and turns
 * each row into an immutable ItemSummaryModel. ItemSummaryAdapter then shows one ItemSummarytrn
 * row per model, with its name and amount.
 */
using System;
using System.Collections.Generic;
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

namespace EVSAVEL
{
	class ItemSummaryAdapter : ArrayAdapter
{
	List<ItemSummaryModel> ItemSummaryModels;

	public ItemSummaryAdapter(Context Context, int RowLayoutId, List<ItemSummaryModel> ItemSummaryModelS)
		: base(Context, RowLayoutId, ItemSummaryModelS)
	{
		ItemSummaryModels = ItemSummaryModelS;
	}

		public override int Count { get { return ItemSummaryModels.Count; } }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView; // re-use an existing view, if one is available

			// Inflates ItemSummarytrn regardless of the constructor's row layout id. An existing
			// convertView is reused, and only its two fields are rewritten.
			view = view ?? ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.ItemSummarytrn, parent, false);

			view.FindViewById<TextView>((Resource.Id.itemname)).Text = ItemSummaryModels[position].Name;
			// Decimal ToString keeps the stored scale, so the null fallback 0.00m displays as 0.00
			// while database values show their own digits.
			view.FindViewById<TextView>((Resource.Id.amount)).Text = ItemSummaryModels[position].Amount.ToString();

			return view;
		}
	}

	/// <summary>
	/// Immutable pair: the private setters fix both values at construction.
	/// </summary>
	class ItemSummaryModel
	{
		public string Name { get; private set; }
		public decimal Amount { get; private set; }

		public ItemSummaryModel(string Name, decimal Amount)
		{
			this.Name = Name;
			this.Amount = Amount;
		}
	}

	/// <summary>
	/// Needs the extras fdate, todate, ccid and voucher.
	/// </summary>
	[Activity(Label = "SUMMARY")]
	public class ItemSummaryReportActivity : Activity
	{
		List<ItemSummaryModel> itemSummaryModels = new List<ItemSummaryModel>();
		string cloud,code,fdate,todate,voucher,ccid;
		ListView ls; private bll obj = new bll();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ItemSummaryreport);
			
			ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
			ActionBar.SetBackgroundDrawable(colorDrawable);

			cloud = variables.cloudname;
			code = variables.code;
			fdate = Intent.Extras.GetString("fdate");
			todate = Intent.Extras.GetString("todate");
			ccid = Intent.Extras.GetString("ccid");
			voucher = Intent.Extras.GetString("voucher");

			ls = FindViewById<ListView>(Resource.Id.list);
			// getItemSummary runs synchronously on the UI thread during OnCreate, so the query
			// must finish before the screen appears.
			ls.Adapter = new ItemSummaryAdapter(this, Resource.Layout.ItemSummarytrn, getItemSummary());
		}

		private List<ItemSummaryModel> getItemSummary()
		{
				var dr = obj.itemsummary(cloud,code,fdate,todate,voucher,ccid);
						 
				// Each row yields one model. The amount goes through its string form and
				// Convert.ToDecimal, which parses with the current culture's number format.
				while (dr.Read())
				{
					// A null BILLAMT (a voucher type whose bills have no amount) is shown as 0.00.
					itemSummaryModels.Add(new ItemSummaryModel(dr["VCHTYPE"].ToString(), dr["BILLAMT"] == DBNull.Value ? 0.00m : Convert.ToDecimal(dr["BILLAMT"].ToString())));
				}
				// Closing after the loop releases the reader once every row has been copied into
				// the list.
				dr.Close();

			return itemSummaryModels;
		}
	}
}
