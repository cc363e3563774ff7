/*
 * Shows who an item is shared with. Each row has a bold name with mail and user name, and a second
 * line with the invitation date and rights. Both lines are passed through Html.FromHtml as styled
 * text, and the list's recycled row views are reused when supplied.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;

using Android.Views;
using Android.Widget;
using Android.App;
using WelroNia.WebDAV.Models;
using Date = Java.Util.Date;

namespace WelroNia.Client.Android.Adapters
{
    public class SharingInfoAdapter : BaseAdapter<SharingInfo>
    {
        List<SharingInfo> items;
        Activity context;

        public SharingInfoAdapter(Activity context, List<SharingInfo> items)
        {
            this.context = context;
            this.items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override SharingInfo this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Indexing throws for a position outside the list; the list view asks only for
            // positions below Count.
            var item = items[position];
            var view = convertView;

            if (view == null) // no view to re-use, create new
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.SharingInfoListItem, null);
            }

            // For a FullName of "A & B", the markup becomes "<b>A &amp; B</b> &lt;mail&gt;
            // (user)", which shows as a bold "A & B" followed by "<mail> (user)".
            var textViewName = view.FindViewById<TextView>(Resource.Id.SI_Name);
            // The angle brackets and the server's field values are HTML-escaped so that
            // Html.FromHtml shows them as text.
            var nameFormat = String.Format("<b>{0}</b> &lt;{1}&gt; ({2})", System.Net.WebUtility.HtmlEncode(item.FullName), System.Net.WebUtility.HtmlEncode(item.Mail), System.Net.WebUtility.HtmlEncode(item.UserName));
            var nameFormatted = Html.FromHtml(nameFormat);
            textViewName.TextFormatted = nameFormatted;

            var textViewDate = view.FindViewById<TextView>(Resource.Id.SI_Date);
            // InvitedOn and Rights appear in their default string form, joined by " ... ".
            var dateFormat = String.Format("{0} ... {1}", item.InvitedOn, item.Rights);
            var dateFormatted = Html.FromHtml(dateFormat);
            textViewDate.TextFormatted = dateFormatted;

            return view;
        }
    }
}
