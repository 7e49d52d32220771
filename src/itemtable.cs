/*
 * sqlite-net row type for a local item table: an auto-incremented key in column _Id, plus name,
 * id, code, cid and Srate text columns.
 */
using SQLite;
namespace EVSAVEL {
	class itemtable{

		[PrimaryKey, AutoIncrement, Column("_Id")]
		public int id { get; set; }

		[MaxLength(15)]
		public string ItemName { get; set; }
		[MaxLength(30)]
		public string ItemID { get; set; }
		[MaxLength(30)]
		public string ItemCode { get; set; }
		[MaxLength(30)]
		public string cid { get; set; }
		[MaxLength(30)]
		public string Srate { get; set; }

	}

}
