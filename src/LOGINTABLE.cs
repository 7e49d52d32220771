/*
 * Row shape for the local SQLite table LOGINTABLE, which holds the saved registration: mobile,
 * cloud name, client id and email.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using SQLite;

namespace EVSAVEL
{
    class LOGINTABLE
    {
        /// <summary>
        /// Auto-numbered key stored in column _Id, which save1 counts.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string mobile { get; set; }
        [MaxLength(30)]
        public string cloudname { get; set; }
        [MaxLength(30)]
        public string clientid { get; set; }
        [MaxLength(15)]
        public string email { get; set; }
    }
}
