/*
 * Lists the users an entry is shared with, lets the user remove a share after a confirmation
 * dialog, and opens ShareItemActivity to add one. Static signal listeners reopen the screen:
 * before a ShareEntry signal with that signal, after a failed ShareAdd or ShareRemove with the
 * stored entry, and after a successful one with the signal itself passed as the entry. OnCreate
 * falls back to the domains view when no entry is stored. Back requests the folder content for the
 * entry's location.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Adapters;
using WelroNia.Core.Signals;
using WelroNia.WebDAV.Models;
using Mobile.Signaling.Attributes;
namespace WelroNia.Client.Android
{
    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true)]
    public class SharingActivity : BaseActivity
    {
        /// <summary>
        /// Shared by the static listeners and every instance; each Navigate call replaces it.
        /// </summary>
        private static ShareEntry _shareEntrySignal;

        private static void Navigate(Activity context, ShareEntry signal)
        {
            _shareEntrySignal = signal;
            context.StartActivity(typeof(SharingActivity));
        }

        /// <summary>
        /// Runs before a ShareEntry signal is processed, so the screen opens for that entry.
        /// </summary>
        [SignalListener(Mobile.Signaling.ExecutionStage.BeforeSignal)]
        private static void BeforeShareEntry(ShareEntry signal)
        {
            Navigate(BaseActivity.ActivityContext, signal);
        }

        [SignalListener(Mobile.Signaling.ExecutionStage.OnFail)]
        private static void ShareAddFail(ShareAdd signal)
        {
            // On failure the previously stored entry is shown again, so the list stays as it was
            // before the attempt.
            Navigate(BaseActivity.ActivityContext, _shareEntrySignal);
        }

        [SignalListener(Mobile.Signaling.ExecutionStage.OnFail)]
        private static void ShareRemoveFail(ShareRemove signal)
        {
            Navigate(BaseActivity.ActivityContext, _shareEntrySignal);
        }

        [SignalListener(Mobile.Signaling.ExecutionStage.OnSuccess)]
        private static void OnShareAdd(ShareAdd signal)
        {
            // On success the ShareAdd itself becomes the stored entry, so the reopened list shows
            // its Sharing data.
            Navigate(BaseActivity.ActivityContext, signal);
        }

        [SignalListener(Mobile.Signaling.ExecutionStage.OnSuccess)]
        private static void OnShareRemove(ShareRemove signal)
        {
            Navigate(BaseActivity.ActivityContext, signal);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // With no stored entry there is nothing to list, so the domains view is requested and
            // no layout is set.
            if (_shareEntrySignal == null)
            {
                BaseActivity.Engine.ShowDomainsView(false);
                return;
            }
            SetContentView(Resource.Layout.SharingInfo);

            var fileNameTextView = FindViewById<TextView>(Resource.Id.TvwFileName);
            fileNameTextView.Text = _shareEntrySignal.FileName;

            var sharingInfosList = FindViewById<ListView>(Resource.Id.SharingInfosList);

            var sharingInfosListItems = new List<SharingInfo>();
            // A null or empty Sharing array gives an empty list for the adapter.
            if (_shareEntrySignal.Sharing != null && _shareEntrySignal.Sharing.Length > 0)
            {
                sharingInfosListItems = _shareEntrySignal.Sharing.ToList();
            }
            sharingInfosList.Adapter = new SharingInfoAdapter(this, sharingInfosListItems);
            sharingInfosList.ItemClick += ShareClick;

            var addUserButton = FindViewById<Button>(Resource.Id.AddUserButton);
            addUserButton.Text = Resources.GetString(Resource.String.ShareButtonShare);
            addUserButton.Click += (sender, args) => AddUser();
        }

        protected void ShareClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter list was copied from Sharing in the same order, so the clicked position
            // indexes the array directly.
            var shareItem = _shareEntrySignal.Sharing[e.Position];
            var dialog = new AlertDialog.Builder(this);
            dialog.SetTitle(Resource.String.FetchSharingDialogTitle);
            dialog.SetMessage(Resource.String.ShareDeleteApprowe);
            // Yes sends a ShareRemove for that user; the OnFail and OnSuccess listeners then
            // reopen this screen.
            dialog.SetPositiveButton(Resource.String.Yes, (s, args) => 
                {
                    var sgnl = new ShareRemove(_shareEntrySignal.Domain, _shareEntrySignal.RelativePath, _shareEntrySignal.FileName)
                    {
                        UserName = shareItem.UserName
                    };
                    Engine.SignalDispatcher.SendSignal(sgnl);
                });
            dialog.SetNegativeButton(Resource.String.No, (s, args) => { });
            dialog.Create();
            dialog.Show();
        }

        private void AddUser()
        {
            ShareItemActivity.Navigate(this, _shareEntrySignal);
        }

        public override void OnBackPressed()
        {
            // After the default back handling, GoBack asks for the content of the folder that
            // holds the entry.
            base.OnBackPressed();
            GoBack();
        }

        private static void GoBack()
        {
            if (_shareEntrySignal != null)
            {
                BaseActivity.Engine.SignalDispatcher.SendSignal(new RequestFolderContent(_shareEntrySignal.Domain, _shareEntrySignal.RelativePath));
            }
        }
    }
}
