/*
 * Shows a list of debit entries. OnCreate reads fdate, todate and ccid from the launching intent.
 * getDebits pulls rows from bll.debits and wraps each one in a CartViewModel, and LedgerAdapter
 * renders one cartgridrows row per model. The activity and the adapter hold the same list
 * instance, so the adapter's Count follows whatever getDebits put into debitlist.
 */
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
	/// <summary>
	/// Binds CartViewModel items to list rows. It keeps its own reference to the list given to the
	/// base ArrayAdapter, so GetView can read typed fields without casting.
	/// </summary>
	class LedgerAdapter : ArrayAdapter
	{
		List<CartViewModel> CartViewModels;

		public LedgerAdapter(Context Context, int RowLayoutId, List<CartViewModel> CartViewModelS)
			: base(Context, RowLayoutId, CartViewModelS)
		{
			CartViewModels = CartViewModelS;
		}

		/// <summary>
		/// Count comes from the typed list, which is the same instance the base class holds.
		/// </summary>
		public override int Count { get { return CartViewModels.Count; } }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView; // re-use an existing view, if one is available

			// Inflates cartgridrows whatever RowLayoutId was given to the constructor. Passing
			// parent with attachToRoot false gives the row the list's layout params without adding
			// it to the parent.
			view = view ?? ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.cartgridrows, parent, false);

			// All five text fields are overwritten on every call, so a recycled row never shows
			// values left from its previous position.
			view.FindViewById<TextView>(Resource.Id.sno).Text = CartViewModels[position].id;
			view.FindViewById<TextView>(Resource.Id.itemname).Text = CartViewModels[position].Name;
			view.FindViewById<TextView>(Resource.Id.qty).Text = CartViewModels[position].qty;
			view.FindViewById<TextView>(Resource.Id.rate).Text = CartViewModels[position].rate;
			view.FindViewById<TextView>(Resource.Id.amount).Text = CartViewModels[position].total;

			return view;
		}
	}

	[Activity(Label = "DEBIT LIST")]
	public class LedgerActivity : Activity
	{
		List<CartViewModel> debitlist = new List<CartViewModel>();
		string cloud, code, fdate, todate, ccid;
		ListView ls;
		private bll obj = new bll();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.outstandingamount);
			ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
			ActionBar.SetBackgroundDrawable(colorDrawable);
			// Intent.Extras is dereferenced directly, so launching this screen without extras
			// throws here.
			fdate = Intent.Extras.GetString("fdate");
			todate = Intent.Extras.GetString("todate");
			ccid = Intent.Extras.GetString("ccid");

			ls = FindViewById<ListView>(Resource.Id.list);
			ls.Adapter = new LedgerAdapter(this, Resource.Layout.cartgridrows, getDebits());
		}

		private List<CartViewModel> getDebits()
		{
			// Only todate goes into the query. The cloud name and code come from the shared
			// variables class rather than from the intent.
			var dr = obj.debits(todate, variables.cloudname, variables.code);

			// Reads every row the reader returns. An empty result leaves the list empty, and the
			// screen shows no rows.
			while (dr.Read())
			{
				// Only LID, LedgerName, Phone, MobileNo and Amount are copied from the row; every
				// other constructor slot gets an empty string.
				debitlist.Add(new CartViewModel(dr["LID"].ToString(), dr["LedgerName"].ToString(), "", dr["Phone"].ToString(), dr["MobileNo"].ToString(), dr["Amount"].ToString(), "", "", "", "", "", "", "", "", "", "", "", "", ""));
			}

			// Returns the field list itself, which the adapter then reads directly.
			return debitlist;
		}
	}
}
