/*
 * Declares the row shape of a local SQLite customer table: an auto-incrementing key in the _Id
 * column plus capped text fields. customeractivity reads the Lname, LID and GSTIN columns.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;
namespace EVSAVEL
{
    class customertable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string Lname { get; set; }
        [MaxLength(30)]
        public string LID { get; set; }
        [MaxLength(30)]
        public string Address { get; set; }
        [MaxLength(30)]
        public string Phone { get; set; }
        [MaxLength(30)]
        public string GSTIN { get; set; }
    }

}
