/*
 * Lists domains with a checkbox each and writes every checkbox change straight back into its
 * DomainMark, so the caller reads the user's choices from the same list it passed in.
 */
using WelroNia.Client.Android.ViewModels;
using Android.Views;
using Android.Widget;
using Android.App;
using System.Collections.Generic;

namespace WelroNia.Client.Android.Adapters
{
    public class ShortDomainCheckableAdapter : BaseAdapter<DomainMark>
    {
        readonly List<DomainMark> _items;
        readonly Activity _context;

        public ShortDomainCheckableAdapter(Activity context, List<DomainMark> items)
        {
            _context = context;
            _items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override DomainMark this[int position]
        {
            get { return _items[position]; }
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _items[position];
            var view = convertView;

            // A fresh row is inflated on every call and convertView is not used, so each checkbox
            // gets exactly one handler, and that handler captures this row's item.
            view = _context.LayoutInflater.Inflate(Resource.Layout.DomainCheckListItem, null);

            view.FindViewById<TextView>(Resource.Id.tvDomainName).Text = item.Domain.Domain;
            view.FindViewById<TextView>(Resource.Id.tvDomainTitle).Text = item.Domain.Title;

            var cbDomainUploadEnable = view.FindViewById<CheckBox>(Resource.Id.cbDomainUploadEnable);
            // Checked is set before the handler is attached, so restoring the stored state does
            // not run the handler.
            cbDomainUploadEnable.Checked = item.IsSelected;
            cbDomainUploadEnable.CheckedChange += (sender, args) => { CbDomainUploadEnableOnCheckedChange(sender, args, item); };

            return view;
        }

        private void CbDomainUploadEnableOnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs checkedChangeEventArgs, DomainMark item)
        {
            // The shared item is changed in place; nothing else is notified and the list is not
            // refreshed.
            item.IsSelected = checkedChangeEventArgs.IsChecked;

        }
    }
}
