/*
 * Item picker. OnCreate reads cloud name, code, client id, LID and cid from the extras, then
 * binditem fills the list from bll.viewitem. The search button switches binditem from listing all
 * items to filtering by the typed text. Tapping a row opens columnarsalereportactivity with cid
 * and the row's text. Up returns to categoryactivity carrying the same extras this screen
 * received.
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
	[Activity(Label = "EVSAVEL ERPCONNECT")]
	public class itemactivity : ListActivity
	{
		string cloud, code, LID, cid;
		EditText txtitem; ImageButton imgbtn;
		bool search; ListView ls; string id;
		private bll obj = new bll();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.itemsearchpage);
			ColorDrawable colorDrawable = new ColorDrawable(Color.ParseColor("#08678a"));
            ActionBar.SetBackgroundDrawable(colorDrawable);
			ActionBar.SetDisplayHomeAsUpEnabled(true);
			cloud = Intent.Extras.GetString("cloudname");
			code = Intent.Extras.GetString("code");
			id = Intent.Extras.GetString("clientid");
			LID = Intent.Extras.GetString("LID");
			cid = Intent.Extras.GetString("cid");

			txtitem = FindViewById<EditText>(Resource.Id.txtitem);
			imgbtn = FindViewById<ImageButton>(Resource.Id.btn);
			// Uses the platform list id, since ListActivity binds its ListAdapter to the ListView
			// with that id.
			ls = FindViewById<ListView>(Android.Resource.Id.List);

			ls.ItemClick += ls_ItemClick;
			imgbtn.Click += imgbtn_Click;

			search = false;

			binditem();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			int id = item.ItemId;
			switch (id)
			{
				case Android.Resource.Id.Home:
					Finish();
					Intent intent = new Intent(this, typeof(categoryactivity));
					intent.PutExtra("cloudname", cloud);
					intent.PutExtra("code", code);
					intent.PutExtra("cid", cid);
					// this.id reaches the clientid field, which is hidden by the local id that
					// holds the menu item id.
					intent.PutExtra("clientid", this.id);
					intent.PutExtra("LID", LID);
					StartActivity(intent);
					return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		public void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Intent intent = new Intent(this, typeof(columnarsalereportactivity));
			var value = ls.GetItemAtPosition(e.Position);
			intent.PutExtra("CID", cid);
			// The value is the whole displayed row, the name plus a hyphen plus the item id (for
			// example Soap-12), not the bare item name.
			intent.PutExtra("ItemName",value.ToString());
			Finish();
			StartActivity(intent);
		}

		public void imgbtn_Click(object sender, EventArgs e)
		{
			search = true;
			binditem();
		}

		public void binditem()
		{
			System.Data.SqlClient.SqlDataReader dr;
			// Without search, the call passes "0" and empty text. With search, it passes an empty
			// fourth argument and the typed text. An empty search box still takes the search
			// branch.
			if (search)
			{
				dr = obj.viewitem(cloud, code, cid, "", txtitem.Text);
			}
			else
			{
				dr = obj.viewitem(cloud, code, cid, "0", "");
			}
			List<string> items = new List<string>();
			while (dr.Read())
			{
				items.Add(dr["ItemName"].ToString() + "-" + dr["ItemID"].ToString()) ;
			}
			// Each call replaces the previous adapter; no rows leaves the list empty.
			ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, items.ToArray());
		}
	}
}
