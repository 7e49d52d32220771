/*
 * Stores a MaxOrderNo value in a sqlite-net row keyed by an auto-incremented _Id.
 */
using SQLite;
namespace EVSAVEL
{
    class OrderNoTable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public int MaxOrderNo { get; set; }

    }
}
