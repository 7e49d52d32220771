/*
 * sqlite-net table of settings, stored as KeyName and ValueName string pairs, one per row.
 */
using SQLite;

namespace EVSAVEL
{
    class TABLEAPPSETTINGS
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string KeyName { get; set; }
        [MaxLength(30)]
        public string ValueName { get; set; }

    }
}
