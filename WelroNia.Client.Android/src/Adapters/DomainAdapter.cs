/*
 * Adapts a list of domain view models for an Android list view: each row is inflated once, or
 * reused, and its two text views are filled with the domain and its title.
 */
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using Android.App;
using WelroNia.WebDAV.Models;
using WelroNia.Client.Android.ViewModels;

namespace WelroNia.Client.Android.Adapters
{
    /// <summary>
    /// Read-only list of storage domains showing the domain name and its title.
    /// </summary>
    public class DomainAdapter : BaseAdapter<DomainEntryViewModel>
    {
        List<DomainEntryViewModel> items;
        Activity context;

        public DomainAdapter(Activity context, List<DomainEntryViewModel> items)
        {
            this.context = context;
            this.items = items;
        }

        /// <summary>
        /// The id is the row position itself, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override DomainEntryViewModel this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            var view = convertView;

            if (view == null) // no view to re-use, create new
            {
                // With a null parent, the root layout parameters of the row layout are not
                // applied.
                view = context.LayoutInflater.Inflate(Resource.Layout.DomainListItem, null);
            }

            // Both fields are set on every call, so a reused row never keeps text from an earlier
            // item.
            view.FindViewById<TextView>(Resource.Id.tvDomainName).Text = item.Domain;
            view.FindViewById<TextView>(Resource.Id.tvDomainTitle).Text = item.Title;
            return view;
        }
    }
}
