/*
 * Binds a list of file system entries to list rows. It reuses a recycled row view when the list
 * supplies one. It fills in the icon and name for every entry, and for files only the type, size
 * and date, each built by a converter created from the activity.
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
    public class FolderContentAdapter : BaseAdapter<FileSystemEntry>
    {
        /// <summary>
        /// Held by reference as passed in, so Count, the indexer and GetView all read whatever the
        /// caller's list holds at that moment.
        /// </summary>
        private List<FileSystemEntry> items;
        private BaseActivity context;
        private Action<FileSystemEntry> OnItemClick;
        public FolderContentAdapter(BaseActivity context, List<FileSystemEntry> items)
        {
            this.context = context;
            this.items = items;
        }

        /// <summary>
        /// The position itself serves as the id, so an id follows the row slot and not the entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override FileSystemEntry this[int position]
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
                // Inflating with a null root means the row XML's root layout params are not
                // resolved against the parent.
                view = context.LayoutInflater.Inflate(Resource.Layout.FolderContentListItem, null);
            }

            var imageView = view.FindViewById<ImageView>(Resource.Id.FolderContentListItem_Icon);
            var textView = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Name);
            var textViewType = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Type);
            var textViewSize = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Size);
            var textViewDate = view.FindViewById<TextView>(Resource.Id.FolderContentListItem_Date);

            imageView.SetImageDrawable(new FileIconConverter(context).Convert(item));
            textView.Text = item.Name;

            // Rows are recycled, so each branch sets visibility explicitly: a row that last showed
            // a folder has three hidden fields, and reusing it for a file must make them visible
            // again.
            if (item.IsFolder)
            {
                textViewType.Visibility = ViewStates.Gone;
                textViewSize.Visibility = ViewStates.Gone;
                textViewDate.Visibility = ViewStates.Gone;
            }
            else
            {
                textViewType.Visibility = ViewStates.Visible;
                textViewSize.Visibility = ViewStates.Visible;
                textViewDate.Visibility = ViewStates.Visible;

                textViewType.Text = new FileTypeConverter(context).Convert(item);
                // Size is wrapped as " | <size> | " so it also serves as the separator between the
                // type text and the date text.
                textViewSize.Text = String.Format(" | {0} | ", new SizeToStringConverter(context).Convert(item));
                // ToShortDateString uses the current culture's short date pattern and drops the
                // time of day.
                textViewDate.Text = item.CreationDate.ToShortDateString();
            }
            return view;
        }

        private void ShowFolder(FileSystemEntry entry)
        {
       }

        private void ShowNotify()
        {
        }
    }
}
