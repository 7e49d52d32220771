/*
 * Defines the sqlite-net row for an order line: an order number, a LID and an item ID, rate and
 * quantity kept as text, a VchID, a timestamp and the user name.
 */
using System;
using Android.App;
using SQLite;
using Java.Interop;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;

namespace EVSAVEL
{
    class OrderTable
    {


        /// <summary>
        /// sqlite-net assigns this on insert and stores it under the column _Id.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }

        [MaxLength(15)]
        public int OrderNo { get; set; }

        [MaxLength(15)]
        public int LID { get; set; }

        [MaxLength(15)]
        public string ItemID { get; set; }

        /// <summary>
        /// Rate and qty are strings, so any arithmetic on them needs parsing first.
        /// </summary>
        [MaxLength(30)]
        public string Rate { get; set; }

        [MaxLength(30)]
        public string qty { get; set; }

        [MaxLength(30)]
        public int VchID { get; set; } 
        public DateTime Date { get; set; }
        [MaxLength(30)]
        public string UserName { get; set; } 

    }
}
