/*
 * Routes from the logged-in menu to other screens. Report, order and sales move on and finish this
 * screen, while enquiry opens on top of it. Sales also creates the local SQLite sales tables. Both
 * the Up button and a confirmed back press return to the login screen.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SQLite;

namespace EVSAVEL
{
	/// <summary>
	/// Home menu after login; it opens the report, order, sales and enquiry screens.
	/// </summary>
	[Activity(Label = "EVSAVEL ERPCONNECT")]
	public class headingactivity : Activity
	{
		Button report, order,enquiry; 
		LinearLayout layout;
		Button btnordertaking, btnsales, btnreceipt;
		string cloud,code,id,VchID,Reports,demo,user;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.heading);

			ColorDrawable colorDrawable = new ColorDrawable(Android.Graphics.Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
			ActionBar.SetDisplayHomeAsUpEnabled(true);
			report = FindViewById<Button>(Resource.Id.btnreport);
			order = FindViewById<Button>(Resource.Id.btnorder);
			btnsales = FindViewById<Button>(Resource.Id.btnsales);
			enquiry = FindViewById<Button>(Resource.Id.btnenquiry);
			
			// When "Reports" is "true" this screen goes straight to the report menu.
			Reports= Intent.Extras?.GetString("Reports");
			// The null-conditional read tolerates a launch without extras. After Finish and
			// StartActivity, OnCreate still carries on and wires the buttons of the screen being
			// closed.
			if(Reports=="true")
			{
				Intent inte = new Intent(this, typeof(reportheadingactivity));
				Finish();
				StartActivity(inte);
			}

			layout = FindViewById<LinearLayout>(Resource.Id.layout1);

			report.Click += report_Click;
			order.Click += order_Click;
			btnsales.Click += btnsales_Click;
			enquiry.Click += enquiry_Click;

		}

		void btnsales_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(orderheadingactivity));
			// The voucher extra tells orderheadingactivity which flow to run; order_Click sends
			// "order" to the same screen.
			intent.PutExtra("voucher", "sales");
			Finish();
			StartActivity(intent);

			// This runs on the UI thread before the handler returns, so the new screen cannot
			// start until the tables have been created.
			CreateTables();
		}

		void CreateTables()
		{
			var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			var dbPath = Path.Combine(folder, "cloud.db3");
			// The database file lives in the app's personal folder. sqlite-net's CreateTable
			// creates each table only if it is missing, so repeated sales clicks keep existing
			// rows.
			var db = new SQLiteConnection(dbPath, false);

			db.CreateTable<TABLESALES>();
			db.CreateTable<TABLESALESITEMTOSYNC>();
			db.CreateTable<TABLESALESITEM>();

		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			switch (id)
			{
				// Up leads back to the login screen rather than to a parent screen.
				case Android.Resource.Id.Home:
					Finish();
					Intent intent = new Intent(this, typeof(loginactivity));
					Finish(); StartActivity(intent);
					return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
			// Asks for confirmation before logging out. Cancel does nothing, so the dialog closes
			// and this screen stays.
			AlertDialog.Builder alert = new AlertDialog.Builder(this);
			alert.SetTitle("EVSAVEL ERP CONNECT");
			alert.SetMessage("Are you sure you want to logout");

			alert.SetPositiveButton("Yes", (senderAlert, args) =>
			{
				Intent intent = new Intent(this, typeof(loginactivity));
				Finish();
				StartActivity(intent);
			});

			alert.SetNegativeButton("Cancel", (senderAlert, args) =>
			{
			});

			Dialog dialog = alert.Create();
			dialog.Show();
		}

		private void order_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(orderheadingactivity));
			intent.PutExtra("voucher", "order");
			Finish();
			StartActivity(intent);
		}

		private void report_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(reportheadingactivity));
			Finish();
			StartActivity(intent);
		}

		private void enquiry_Click(object sender, EventArgs e)
		{
			// Unlike the other buttons, this one does not call Finish, so pressing back from the
			// enquiry screen returns here.
			StartActivity(new Intent(this, typeof(enquirystaffactivity)));
		}
	}
}
