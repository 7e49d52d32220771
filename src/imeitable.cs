/*
 * sqlite-net row type for a local table: an auto-incremented key stored in column _Id, plus six
 * text fields with declared maximum lengths.
 */
using Android.Database.Sqlite;

using SQLite;
namespace EVSAVEL {
	class imeitable{

		[PrimaryKey, AutoIncrement, Column("_Id")]
		public int id { get; set; }

		[MaxLength(15)]
		public string clientid { get; set; }
		[MaxLength(30)]
		public string imei { get; set; }
		[MaxLength(30)]
		public string date { get; set; }
		[MaxLength(30)]
		public string mobile { get; set; }
		[MaxLength(30)]
		public string email { get; set; }
		[MaxLength(30)]
		public string status { get; set; }
	 
	}

}
