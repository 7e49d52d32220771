/*
 * Maps voucher rows to a sqlite-net table whose auto-incrementing integer primary key is stored in
 * column _Id; VoucherType is declared with length 15 and the other strings with 30.
 */
using SQLite;

namespace EVSAVEL
{
    class vouchertable
    {
        [PrimaryKey]
        [AutoIncrement]
        [Column("_Id")]

        public int id { get; set; }


        [MaxLength(15)]
        public string VoucherType { get; set; }
        [MaxLength(30)]
        public string VchID { get; set; }
        [MaxLength(30)]
        public string ParentID { get; set; }
        [MaxLength(30)]
        public string PrimaryCCIDS { get; set; }
        [MaxLength(30)]
        public string OrderNo { get; set; }
        [MaxLength(30)]
        public string Prefix { get; set; }
    }
}
