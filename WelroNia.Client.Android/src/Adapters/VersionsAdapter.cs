/*
 * Binds a list of VersionInfo entries to list rows. Each row gets an icon and a name, and for
 * non-folders one info line that joins size and creation date. The icon and size converters
 * receive the VersionInfo directly, and the list's recycled row views are reused when supplied.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Utils;
using WelroNia.WebDAV.Models;
using Mobile.Signaling;
using WelroNia.Core.Signals;
using Action = System.Action;

#endregion

namespace WelroNia.Client.Android.Adapters
{
    public class VersionsAdapter : BaseAdapter<VersionInfo>
    {
        List<VersionInfo> items;
        BaseActivity context;
        Action<FileSystemEntry> OnItemClick;
        public VersionsAdapter(BaseActivity context, List<VersionInfo> items)
        {
            this.context = context;
            this.items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override VersionInfo this[int position]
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
                // Rows come from VersionListItem, but the lookups below use the
                // FolderContentListItem ids, so that layout must define those ids or the views
                // come back null.
                view = context.LayoutInflater.Inflate(Resource.Layout.VersionListItem, null);
            }

            var imageView = view.FindViewById<ImageView>(Resource.Id.FolderContentListItem_Icon);
            var textView = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Name);
            var textViewInfo = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Info);

            imageView.SetImageDrawable(new FileIconConverter(context).Convert(item));
            textView.Text = item.Name;

            // Visibility is set in both branches because a recycled row may have shown a folder
            // before.
            if (item.IsFolder)
            {
                textViewInfo.Visibility = ViewStates.Gone;
            }
            else
            {
                textViewInfo.Visibility = ViewStates.Visible;

                // Size and date share one line, as "<size> | <short date>", with the date in the
                // current culture's short pattern.
                var strInfo = String.Format("{0} | {1}", new SizeToStringConverter(context).Convert(item), item.CreationDate.ToShortDateString());
                textViewInfo.Text = strInfo;
            }

            return view;
        }
    }
}
