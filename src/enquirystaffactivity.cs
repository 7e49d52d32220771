using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Data.SqlClient;

namespace EVSAVEL
{
	/// <summary>
	/// Filter screen for staff, hospital and doctor; the view button opens the appointment list
	/// without passing any selection.
	/// </summary>
	[Activity(Label = "EVSAVEL ERPCONNECT")]
	public class enquirystaffactivity : Activity
	{
		Spinner staff, hospital, doctor;
		Button btnview;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.enquirystafflist);
			
			staff = FindViewById<Spinner>(Resource.Id.staff);
			hospital = FindViewById<Spinner>(Resource.Id.hospital);
			doctor = FindViewById<Spinner>(Resource.Id.doctor);
			btnview = FindViewById<Button>(Resource.Id.btnview);

			filldoctor(); fillhospital(); fillstaff();

			btnview.Click += btnview_Click;
		}

		private void btnview_Click(object sender, EventArgs e)
		{
			// No extras are put here, and the appointment list does not read any.
			Intent intent = new Intent(this, typeof(enquiryviewappointmentactivity));
			StartActivity(intent);
		}

		public void fillstaff()
		{
			List<string> items = new List<string>();
			items.Add("Staff1");
			items.Add("Staff2");
			items.Add("Staff3");
			items.Add("Staff4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
			staff.Adapter = adapter;
		}

		public void fillhospital()
		{
			List<string> items = new List<string>();
			items.Add("Hospital1");
			items.Add("Hospital2");
			items.Add("Hospital3");
			items.Add("Hospital4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
			hospital.Adapter = adapter;
		}

		public void filldoctor()
		{
			List<string> items = new List<string>();
			items.Add("Doctor1");
			items.Add("Doctor2");
			items.Add("Doctor3");
			items.Add("Doctor4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, items);
			doctor.Adapter = adapter;
		}
	}
}
