/*
 * Row shape for the local SQLite table memlasttable; lastcomnysave clears it and inserts one row
 * with company set to "1".
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using SQLite;

namespace EVSAVEL
{
    class memlasttable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string company { get; set; }
        [MaxLength(15)]
        public string voucher { get; set; }
        [MaxLength(15)]
        public string StateCode { get; set; }
        [MaxLength(15)]
        public string companyCode { get; set; }
    }
}
