/*
 * Shows stock rows: each _7ListModel holds seven strings, set once in its constructor, and
 * _7ListAdapter writes them into the seven TextViews of a row, from txtCostCentre to txtQOH. The
 * values stay text, so the adapter shows them exactly as given and formats no numbers. A row is
 * reused when the list view offers one, and the row count is read from the list kept at
 * construction.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace EVSAVEL
{
    /// <summary>
    /// One stock row: cost centre, item, unit, purchase rate, sales rate, MRP and quantity on hand.
    /// </summary>
    class _7ListModel
    {
        public string CCName { get; private set; }
        public string ItemName { get; private set; }
        public string Unit { get; private set; }
        public string PRate { get; private set; }
        public string SRate { get; private set; }
        public string MRP { get; private set; }
        public string QOH { get; private set; }

        public _7ListModel(string CCName, string ItemName, string Unit, string PRate, string SRate, string MRP, string QOH)
        {
            this.CCName = CCName;
            this.ItemName = ItemName;
            this.Unit = Unit;
            this.PRate = PRate;
            this.SRate = SRate;
            this.MRP = MRP;
            this.QOH = QOH;
        }
    }

    /// <summary>
    /// Seven-column stock rows in the row layout the caller gives.
    /// </summary>
    class _7ListAdapter : ArrayAdapter
    {
        /// <summary>
        /// The list passed to the constructor, held again here so GetView can read each _7ListModel
        /// by position.
        /// </summary>
        List<_7ListModel> _7ListModels;
        int RowId;

        public _7ListAdapter(Context Context, int RowLayoutId, List<_7ListModel> _7ListModelS)
            : base(Context, RowLayoutId, _7ListModelS)
        {
            _7ListModels = _7ListModelS;
            RowId = RowLayoutId;
        }

        public override int Count { get { return _7ListModels.Count; } }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Each of the seven lookups below needs its id in the row layout; a layout without one
            // gives a null TextView, and setting its Text then throws.
            View view = convertView ?? ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(RowId, parent, false);

            view.FindViewById<TextView>(Resource.Id.txtCostCentre).Text = _7ListModels[position].CCName;
            view.FindViewById<TextView>(Resource.Id.txtitemname).Text = _7ListModels[position].ItemName;
            view.FindViewById<TextView>(Resource.Id.txtUnit).Text = _7ListModels[position].Unit;
            view.FindViewById<TextView>(Resource.Id.txtPrate).Text = _7ListModels[position].PRate;
            view.FindViewById<TextView>(Resource.Id.txtSrate).Text = _7ListModels[position].SRate;
            view.FindViewById<TextView>(Resource.Id.txtMRP).Text = _7ListModels[position].MRP;
            view.FindViewById<TextView>(Resource.Id.txtQOH).Text = _7ListModels[position].QOH;
            return view;
        }
    }
}
