/*
 * Maps user rows for SQLite-net. Rows get an auto-increment integer key stored as _Id and
 * length-limited string columns.
 */
using Android.Sax;
using SQLite;


namespace EVSAVEL
{
    class usertable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string UserName { get; set; }
        [MaxLength(30)]
        public string pwd { get; set; }
        [MaxLength(30)]
        public string GroupID { get; set; }
        [MaxLength(30)]
        public string SalesVchTypeIDs { get; set; }

    }
}
