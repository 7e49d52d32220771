/*
 * Keeps shared values in public static fields of variables, so any code can read or change them
 * without an instance. stateid copies its argument into the static state field and returns it
 * unchanged.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;


namespace EVSAVEL
{
    class variables
    {
        public static int state;
       
        public static string PrimaryCCIDS;
        public static string VchID;
        public static string SalesVchTypeIDs;
        public static string RateInclusive;
        public static string Orderno;
        public static string LID;
        public static string LName;
        public static string GSTIN;
        public static string TaxMode;
        public static string ParentId;
        public static string clientid;
        public static string cloudname;
        public static string code;
        public static string companyname;
        public static string user;
        public static string cid;
        public static string cname;
        public static string demo;

        /// <summary>
        /// Although this is an instance method, it writes the static state, so the value is shared
        /// by all instances; for example, new variables().stateid(5) sets variables.state to 5 and
        /// returns 5.
        /// </summary>
        public int stateid(int id)
        {
            state = id;
            return id;
        }
    }
}
