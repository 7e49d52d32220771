/*
 * Binds a list of cart entries to rows of the salesaddeditems layout, showing each entry's name,
 * quantity, rate and total in four text views. The constructor gives the same list to the base
 * ArrayAdapter and keeps its own reference, which Count and GetView read.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace EVSAVEL
{
    class SalesviewAdapter : ArrayAdapter
    {
        private List<CartViewModel> CartViewModels;

        public SalesviewAdapter(Context Context, int RowLayoutId, List<CartViewModel> CartViewModelS) :
            base(Context, RowLayoutId, CartViewModelS)
        {
            this.CartViewModels = CartViewModelS;
        }

        public override int Count
        {
            get { return this.CartViewModels.Count; }
        }


        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;
            if (view == null) // no view to re-use, create new
            {
                var Inflater = (Android.Views.LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // attachToRoot is false because the list view attaches the row itself; parent is
                // still passed so the layout's parameters apply.
                view = Inflater.Inflate(Resource.Layout.salesaddeditems, parent, false);
            }

            // All four fields are set on every call, because a recycled row still holds the
            // previous entry's text.
            view.FindViewById<TextView>(Resource.Id.textView1).Text = CartViewModels[position].Name;
            view.FindViewById<TextView>(Resource.Id.textView2).Text = CartViewModels[position].qty;
            view.FindViewById<TextView>(Resource.Id.textView3).Text = CartViewModels[position].rate;
            view.FindViewById<TextView>(Resource.Id.textView4).Text = CartViewModels[position].total;
            return view;
        }
    }
}
