/*
 * Declares the row shape of a local SQLite company table: an auto-incrementing integer key stored
 * in the _Id column, plus length-capped text fields for name, code and ID.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;
using Mono.Data.Sqlite;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Data.SqlClient;
namespace EVSAVEL
{
    class companytable
    {
        [PrimaryKey, AutoIncrement, Column("_Id")]
        public int id { get; set; }
        [MaxLength(15)]
        public string CompanyName { get; set; }
        [MaxLength(30)]
        public string CompanyCode { get; set; }
        [MaxLength(30)]
        public string CompanyID { get; set; } 
    }
}
