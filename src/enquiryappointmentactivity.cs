/*
 * Drives an appointment entry form. OnCreate looks up the controls and hides the expected-order
 * and expected-date sections unless the "edit" extra is "1". It then fills five spinners from
 * fixed in-code lists and wires the two date fields to pickers. Each picker opens on today, blocks
 * earlier days, and writes the picked day back through appDateSet or appfollowupDateSet. The save
 * button only shows a "Saved" toast; nothing on the form is read or stored.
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
	[Activity(Label = "enquiryappointmentactivity")]
	public class enquiryappointmentactivity : Activity
	{
		Button saveAppointment; Spinner sptype; Spinner spdepartment; Spinner spstatus; Spinner hospital; Spinner doctor; 
		EditText txtdate; EditText txttime; EditText txtFollowupdate; EditText txtFollowuptime;
		LinearLayout layoutexpectedorder; LinearLayout layoutexpecteddate;
		Button save; string edit;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.enquiryappointment);
			sptype = FindViewById<Spinner>(Resource.Id.sptype);
			spdepartment = FindViewById<Spinner>(Resource.Id.spdepartment);
			spstatus = FindViewById<Spinner>(Resource.Id.spstatus);
			saveAppointment = FindViewById<Button>(Resource.Id.saveAppointment);

			txtdate = FindViewById<EditText>(Resource.Id.txtdate);
			txttime = FindViewById<EditText>(Resource.Id.txttime);
			save = FindViewById<Button>(Resource.Id.saveAppointment);

			txtFollowupdate = FindViewById<EditText>(Resource.Id.txtFollowupdate);
			txtFollowuptime = FindViewById<EditText>(Resource.Id.txtFollowuptime);

			hospital = FindViewById<Spinner>(Resource.Id.hospital);
			doctor = FindViewById<Spinner>(Resource.Id.doctor);

			layoutexpectedorder = FindViewById<LinearLayout>(Resource.Id.layoutexpectedorder);
			layoutexpecteddate = FindViewById<LinearLayout>(Resource.Id.layoutexpecteddate);

			layoutexpecteddate.Visibility = ViewStates.Gone;
			layoutexpectedorder.Visibility = ViewStates.Gone;
			// The sections are hidden first and reopened only for "1". Any other value, such as
			// "2" from the new-appointment button, or null keeps them hidden. The extras must
			// exist, or this line throws.
			edit = Intent.Extras.GetString("edit");
			if (edit == "1")
			{
				// user come to edit existing row.
				layoutexpecteddate.Visibility = ViewStates.Visible;
				layoutexpectedorder.Visibility = ViewStates.Visible;
			}

			// The fill calls must follow the FindViewById lookups above, because each fill method
			// assigns an adapter to a field set there.
			filldoctor(); fillhospital();
			fillType(); fillDepartment(); fillStatus();

			saveAppointment.Click += saveAppointment_Click;

			txtdate.Click += delegate
			{
				DateTime date = DateTime.Today;
				// Android's DatePicker counts months from zero, so DateTime's Month is reduced by
				// one: March, month 3, is passed as 2.
				DatePickerDialog datePickerDialog = new DatePickerDialog(this, appDateSet, date.Year, date.Month - 1, date.Day);
				// MinDate takes milliseconds since the Unix epoch in UTC. Today's local midnight
				// is converted to UTC before the epoch is subtracted, so today stays selectable
				// and earlier days are blocked.
				datePickerDialog.DatePicker.MinDate = (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
				datePickerDialog.Show();
			};

			txtFollowupdate.Click += delegate
			{
				DateTime date = DateTime.Today;
				DatePickerDialog datePickerDialog = new DatePickerDialog(this, appfollowupDateSet, date.Year, date.Month - 1, date.Day);
				datePickerDialog.DatePicker.MinDate = (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
				datePickerDialog.Show();
			};

		}

		void appDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			// Formats the date as a two-digit day, an abbreviated month name and a four-digit
			// year, joined by hyphens, using the current culture's month names.
			txtdate.Text = e.Date.ToString("dd-MMM-yyyy");
		}

		void appfollowupDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			txtFollowupdate.Text = e.Date.ToString("dd-MMM-yyyy");
		}

		void saveAppointment_Click(object sender, EventArgs e)
		{
			Toast.MakeText(this, "Saved", ToastLength.Long).Show();
		}


		/// <summary>
		/// Each fill method builds a fixed list and binds it with the platform's simple spinner
		/// item layout. The first entry becomes the spinner's default selection.
		/// </summary>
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


		public void fillType()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("APPOINTMENT1");
			accountlist.Add("APPOINTMENT2");
			accountlist.Add("APPOINTMENT3");
			accountlist.Add("APPOINTMENT4");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			sptype.Adapter = adapter;
		}

		public void fillDepartment()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("MANAGEMENT");
			accountlist.Add("HOSPITAL");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			spdepartment.Adapter = adapter;
		}

		public void fillStatus()
		{
			List<string> accountlist = new List<string>();
			accountlist.Add("WARM");
			accountlist.Add("COLD");
			accountlist.Add("HOT");
			accountlist.Add("CLOSED");

			ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, accountlist);
			spstatus.Adapter = adapter;
		}

	}
}
