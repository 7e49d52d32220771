/*
 * Binds each CartViewModel in the list to one row, filling textView1 to textView4 with its Name,
 * qty, rate and total. The list itself is kept, not copied, so Count follows later changes to that
 * same list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace EVSAVEL
{
    /// <summary>
    /// Four-column report rows: the second, fourth, fifth and sixth slots of CartViewModel in the
    /// row layout the caller gives.
    /// </summary>
    class _4ListAdapter : ArrayAdapter
    {
        List<CartViewModel> CartViewModels;
        int RowId;

        public _4ListAdapter(Context Context, int RowLayoutId, List<CartViewModel> CartViewModelS)
            : base(Context, RowLayoutId, CartViewModelS)
        {
            CartViewModels = CartViewModelS;
            RowId = RowLayoutId;
        }

        public override int Count { get { return CartViewModels.Count; } }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is refilled as it is; otherwise the constructor's layout is inflated
            // against parent without attaching it, because the list view adds the row itself.
            View view = convertView ?? ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(RowId, parent, false);

            view.FindViewById<TextView>(Resource.Id.textView1).Text = CartViewModels[position].Name;
            view.FindViewById<TextView>(Resource.Id.textView2).Text = CartViewModels[position].qty;
            view.FindViewById<TextView>(Resource.Id.textView3).Text = CartViewModels[position].rate;
            view.FindViewById<TextView>(Resource.Id.textView4).Text = CartViewModels[position].total;
            return view;
        }
    }
}
