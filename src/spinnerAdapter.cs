/*
 * Binds a list of spinnerdata to spinner rows. The same list goes to the base ArrayAdapter and is
 * kept in a field. Count and GetView read from that field. Each row shows only the entry's Name,
 * in the txtname view of the spinnerview layout.
 */
namespace EVSAVEL
{
    using System.Collections.Generic;

    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    class spinnerAdapter : ArrayAdapter
    {
        List<spinnerdata> spinnerdatas;

        public spinnerAdapter(Context context, int RowLayoutId, List<spinnerdata> spinnerdataS)
            : base(context, RowLayoutId, spinnerdataS)
        {
            spinnerdatas = spinnerdataS;
        }

        public override int Count
        {
            get
            {
                return spinnerdatas.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            // A recycled row is reused as is, and only its text is replaced; a layout is inflated
            // only when there is none.
            if (view == null)
            {
                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                view = inflater.Inflate(Resource.Layout.spinnerview, parent, false);
            }

            var nameTextView = view.FindViewById<TextView>(Resource.Id.txtname);
            nameTextView.Text = spinnerdatas[position].Name;
            
            return view;
        }

    }
}
