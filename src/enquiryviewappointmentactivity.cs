/*
 * Lists appointments built in memory from parallel fixed lists and binds them with
 * superawesomemodelAdapter using the appointmentrows layout. Tapping any row opens the appointment
 * form with edit "1", which reveals its extra sections. The new button opens the form with edit
 * "2", which keeps those sections hidden. Both handlers finish this screen first, so pressing back
 * from the form does not return here.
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
	public class enquiryviewappointmentactivity : Activity
	{
		ListView ls; Button btnnew;
		List<SuperAwesomeModel> SuperAwesomeModels = new List<SuperAwesomeModel>();
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.enquiryviewappointment);
			ls = FindViewById<ListView>(Resource.Id.list);
			btnnew = FindViewById<Button>(Resource.Id.button1);
			ls.Adapter = new superawesomemodelAdapter(this, Resource.Layout.appointmentrows, getAppointments());
			btnnew.Click += btnnew_Click; ls.ItemClick += ls_ItemClick;
		}

		private void ls_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Intent intent = new Intent(this, typeof(enquiryappointmentactivity));
			// The tapped position is not sent; the form only learns that it is in edit mode.
			intent.PutExtra("edit", "1");
			Finish();
			StartActivity(intent);
		}

		private void btnnew_Click(object sender, EventArgs e)
		{
			Intent intent = new Intent(this, typeof(enquiryappointmentactivity));
			intent.PutExtra("edit", "2");
			Finish();
			StartActivity(intent);
		}

		private List<SuperAwesomeModel> getAppointments()
		{
			List<string> appointmenttype = new List<string>();
			appointmenttype.Add("APPOINTMENT1");
			appointmenttype.Add("APPOINTMENT2");
			appointmenttype.Add("APPOINTMENT3");
			appointmenttype.Add("APPOINTMENT4");

			List<string> department = new List<string>();
			department.Add("MANAGEMENT");
			department.Add("HOSPITAL");
			department.Add("MANAGEMENT");
			department.Add("HOSPITAL");

			List<string> status = new List<string>();
			status.Add("WARM");
			status.Add("COLD");
			status.Add("HOT");
			status.Add("COLD");

			// Clearing first keeps the field list from doubling if this method runs again.
			SuperAwesomeModels.Clear();
			// The loop is bounded by appointmenttype, so department and status need at least as
			// many entries. Index 2, for example, yields APPOINTMENT3, MANAGEMENT and HOT.
			for (int i = 0; i < appointmenttype.Count; i++)
			{
				SuperAwesomeModels.Add(new SuperAwesomeModel(appointmenttype[i], "", status[i], department[i], "", "", ""));
			}
			return SuperAwesomeModels;
		}
	}
}
