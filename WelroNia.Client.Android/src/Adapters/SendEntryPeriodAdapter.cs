/*
 * Feeds a spinner with pairs of a SendEntryPeriod and its display text, showing only the text in
 * the platform's simple spinner layouts for the closed view and the dropdown. Every view it hands
 * out is remembered, so disposing the adapter also disposes those views. Callers read a period
 * through the indexer or GetItemAtPosition, because GetItem returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.Adapters
{
    public class SendEntryPeriodAdapter : BaseAdapter<KeyValuePair<SendEntryPeriod, String>>
    {
        readonly Activity _context;
        readonly IList<View> _views = new List<View>();
        readonly List<KeyValuePair<SendEntryPeriod, String>> _periods;

        public SendEntryPeriodAdapter(Activity context, List<KeyValuePair<SendEntryPeriod, String>> periods)
        {
            _context = context;
            _periods = periods;
        }

        public override KeyValuePair<SendEntryPeriod, String> this[int position]
        {
            get
            {
                // ElementAt on a List indexes directly, so a position outside the list throws.
                return _periods.ElementAt(position);
            }
        }

        public KeyValuePair<SendEntryPeriod, String> GetItemAtPosition(int position)
        {
            return _periods.ElementAt(position);
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int id)
        {
            return id;
        }

        public override int Count 
        {
            get
            {
                // Count treats a null list as zero rows, so an adapter built with null shows an
                // empty spinner and never reaches the indexer.
                return _periods != null
                    ? _periods.Count()
                    : 0;
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return this.GetCustomView(position, convertView, parent, true);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return this.GetCustomView(position, convertView, parent, false);
        }

        private View GetCustomView(int position, View convertView,
            ViewGroup parent, bool dropdown)
        {

            var pair = this._periods.ElementAt(position);
            var inflater = LayoutInflater.From(_context);
            var view = convertView;
            // The dropdown flag picks the layout only when a new view is inflated; a recycled
            // convertView is reused as it is.
            if (convertView == null)
            {
                view = inflater.Inflate(
                    dropdown 
                    ? global::Android.Resource.Layout.SimpleSpinnerDropDownItem
                    : global::Android.Resource.Layout.SimpleSpinnerItem, parent, false);
            }
            // The simple spinner layouts have a TextView as their root, so the cast normally
            // succeeds; otherwise the view is returned with no text set.
            var textView = view as TextView;
            if (textView != null)
            {
                textView.Text = pair.Value;                
            }

            // The Contains check keeps a recycled view from being listed twice, so ClearViews
            // disposes each view once; the list still grows by one entry for each distinct view
            // created.
            if (!_views.Contains(view))
            {
                _views.Add(view);
            }

            return view;
        }

        void ClearViews()
        {
            foreach (var view in _views)
            {
                view.Dispose();
            }
            _views.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // Views are disposed before the base call, and the list is emptied so a second Dispose
            // does not touch them again.
            ClearViews();
            base.Dispose(disposing);
        }
    }
}
