/*
 * Staff enquiry screen. OnCreate binds three spinners to fixed staff, hospital and doctor lists
 * and wires the view button, which opens the appointment list screen. That intent carries no
 * extras, so the spinner selections are not passed on. This screen stays on the back stack because
 * it does not call Finish.
 */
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
	[Activity(Label = "EVSAVEL ERPCONNECT")]
	public class enquirystaffactivity : Activity
	{
		Spinner staff, hospital, doctor;
		Button btnview;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.enquirystafflist);
			
			// The controls must be found before the fill methods run, because each fill method
			// assigns an adapter to one of these fields.
			staff = FindViewById<Spinner>(Resource.Id.staff);
			hospital = FindViewById<Spinner>(Resource.Id.hospital);
			doctor = FindViewById<Spinner>(Resource.Id.doctor);
			btnview = FindViewById<Button>(Resource.Id.btnview);

			filldoctor(); fillhospital(); fillstaff();

			btnview.Click += btnview_Click;
		}

		private void btnview_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(enquiryviewappointmentactivity));
			StartActivity(intent);
		}

		/// <summary>
		/// Shows four fixed names with the platform's simple spinner item layout; the first is
		/// selected by default.
		/// </summary>
		public void fillstaff()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("Staff1");
			accountlist.Add("Staff2");
			accountlist.Add("Staff3");
			accountlist.Add("Staff4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			staff.Adapter = adapter;
		}

		public void fillhospital()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("Hospital1");
			accountlist.Add("Hospital2");
			accountlist.Add("Hospital3");
			accountlist.Add("Hospital4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			hospital.Adapter = adapter;
		}

		public void filldoctor()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("Doctor1");
			accountlist.Add("Doctor2");
			accountlist.Add("Doctor3");
			accountlist.Add("Doctor4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			doctor.Adapter = adapter;
		}
	}
}
