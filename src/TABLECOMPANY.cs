/*
 * sqlite-net row describing a company: name, address parts, phone, a state identifier and a tax
 * number, all kept as strings under an auto-incremented _Id key.
 */
using SQLite;

namespace EVSAVEL
{
    class TABLECOMPANY
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string CompanyName { get; set; }
        [MaxLength(30)]
        public string Address { get; set; }
        [MaxLength(30)]
        public string City { get; set; }
        [MaxLength(30)]
        public string State { get; set; }
        [MaxLength(30)]
        public string PIN { get; set; }
        [MaxLength(30)]
        public string Country { get; set; }
        [MaxLength(30)]
        public string Phone { get; set; }
        /// <summary>
        /// StateID is stored as text, not as an integer.
        /// </summary>
        [MaxLength(30)]
        public string StateID { get; set; }
        [MaxLength(30)]
        public string TAXNO { get; set; }

    }
}
