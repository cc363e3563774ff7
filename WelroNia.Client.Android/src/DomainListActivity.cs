/*
 * Shows the list of saved domains and turns the user's choices into signals sent through
 * Engine.SignalDispatcher. A static ShowDomains listener either opens a lone domain at once or
 * stores the signal in a static property and starts this activity, whose OnCreate builds the list
 * from that stored signal. Tapping a row requests the domain's root folder, and the context menu
 * sends edit or remove signals. A failed folder request offers local photos when it was the root.
 * Otherwise it sends an empty ShowDomains, waits for it to finish and then reports a server error.
 */
namespace WelroNia.Client.Android
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Adapters;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Views;
    using global::Android.Widget;
    using Mobile.Signaling;
    using Mobile.Signaling.Attributes;
    using WelroNia.Core;
    using WelroNia.Core.Android.Signals;
    using WelroNia.Core.Signals;
    using WelroNia.Core.Signals.Local;
    using ViewModels;
    using Utils;
    using WebDAV.Models;

    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme")]
    public class DomainListActivity : BaseOptionsMenuActivity
    {
        /// <summary>
        /// Used both to open a domain at its root and, in the failure listener, to tell a failed
        /// root request from a failed subfolder request.
        /// </summary>
        private const string RootPath = "/";

        /// <summary>
        /// Context menu item ids that OnCreateContextMenu adds and OnContextItemSelected switches
        /// on.
        /// </summary>
        public const int EditMenuItemId = -122;
        public const int RemoveMenuItemId = -123;

        private ListView listView;
        private List<DomainEntryViewModel> items;

        /// <summary>
        /// Static hand-off between the listener and the new activity instance; it stays set after
        /// use, so later instances rebind the same list.
        /// </summary>
        private static ShowDomains ShowDomainsSignal { get; set; }

        [SignalListener(ExecutionStage.OnSuccess)]
        private static void OnSuccessShowDomains(ShowDomains signal)
        {
            // Auto-opening also needs an active network, so offline the list is shown even for a
            // single domain.
            var isConnected = CommonUtils.IsNetworkActive(ActivityContext);

            // Auto login - open single domain
            if (signal.OpenSingleDomain && signal.Domains.Count() == 1 && isConnected)
            {
                // Single() cannot throw here because the count was just checked to be exactly one.
                OpenDomain(signal.Domains.Single());
                return;
            }
            
            // Must be stored before StartActivity, because the new instance reads it in OnCreate
            // through BindParameters.
            ShowDomainsSignal = signal;
            ActivityContext.StartActivity(typeof(DomainListActivity));            
        }

        [SignalListener(ExecutionStage.OnFail, false)]
        private static void OnRequestFolderContentFailed(RequestFolderContent signal)
        {
            // Runs before either branch, so both the dialog path and the error path begin with the
            // long operation ended.
            ApplicationEngine.EndLongOperation();

            // A folder request may fail on another screen, such as a subfolder's or the PIN
            // screen's when the single domain opens by itself, so the current screen is used.
            var activity = ActivityContext;

            // For example, RelativePath "/" takes the dialog path, while "/Photos" falls through
            // to the error path.
            var isRootFolder = signal.RelativePath == RootPath;
            
            if (isRootFolder)
            {
                var withLocalPhotosMessage = activity.GetString(Resource.String.WithLocalPhotosMessage);

                // OK runs ShowLocalStorage, which requests local folder content, and Cancel does
                // nothing.
                CreateOkCancelDialog(Resource.String.ConfirmationTitle, withLocalPhotosMessage, signal.Domain, ShowLocalStorage);

                return;
            }

            // An empty domain list, sent only so that the error can be reported against a
            // completed ShowDomains signal.
            var domainsSignal = new ShowDomains { Domains = new List<DomainEntry>() };
            // The callback given to SendSignal sets this event, so WaitOne blocks this thread
            // until that callback has run and ServerError follows it.
            var mre = new System.Threading.ManualResetEvent(false);
            Engine.SignalDispatcher.SendSignal
                (
                    domainsSignal, 
                    d =>
                        {
                            mre.Set();
                        }, 
                    true
                );
            mre.WaitOne();
            var message = activity.GetString(Resource.String.ErrorMessageRequestFolderContent);
            Engine.ServerError(domainsSignal, true, message);
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                BindParameters();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Does the same as OnDomainSettingsButtonOnClick.
                case Resource.Id.menu_item_settings:
                    Engine.ConfigurePhotoUploading(false);
                    return true;
                case Resource.Id.menu_item_add:
                    Engine.SignalDispatcher.SendSignal(new EditDomainDetails());
                    return true;
                case Resource.Id.menu_item_about:
                    StartActivity(typeof(AboutAppActivity));
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnBackPressed()
        {
            // Back sends the whole task to the background instead of finishing this activity, so
            // the domain list remains underneath.
            this.MoveTaskToBack(true);
        }

        protected void OnOkPressed(string newValue)
        { }

        protected void BindParameters()
        {
            // When no signal has been handed over, no list is built and the engine is asked to
            // show the domains view instead.
            if (ShowDomainsSignal != null)
            {
                if (ShowDomainsSignal.Domains != null)
                {
                    // Keeps the signal's order, so list positions can index items directly.
                    items = ShowDomainsSignal.Domains
                        .Select(d => new DomainEntryViewModel(d.Title, d.Domain, d.Id))
                        .ToList();
                }
                else
                {
                    items = new List<DomainEntryViewModel>();
                }

                // Runs only after items is set, because the adapter is built from it.
                UpdateView();
            }
            else
            {
                Engine.ShowDomainsView(false);
            }
        }

        private static void OpenDomain(DomainEntry domain)
        {
            // Opening a domain always starts at its root folder.
            var signal = new RequestFolderContent(domain, RootPath);
            Engine.SignalDispatcher.SendSignal(signal);
        }

        private void UpdateView()
        {
            SetContentView(Resource.Layout.Main);

            listView = FindViewById<ListView>(Resource.Id.domainList);
            listView.Adapter = new DomainAdapter(this, items);
            listView.ItemClick += OnListItemClick;

            RegisterForContextMenu(listView);
        }

        private void OnAppButtonOnClick(object sender, EventArgs e)
        {
            StartActivity(typeof(AboutAppActivity));
        }

        private void OnAddButtonOnClick(object sender, EventArgs e)
        {
            Engine.SignalDispatcher.SendSignal(new EditDomainDetails());
        }

        private void OnDomainSettingsButtonOnClick(object sender, EventArgs e)
        {
            Engine.ConfigurePhotoUploading(false);
        }

        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes items because DomainAdapter was built from this same list.
            var entry = items[e.Position];

            OpenDomain(entry.ToDomainEntry());
        }

        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            // Adds Edit and Remove only when the menu is opened on the domain list.
            if (v.Id == Resource.Id.domainList)
            {
                var info = (AdapterView.AdapterContextMenuInfo)menuInfo;
                menu.Add(0, EditMenuItemId, 0, Resources.GetString(Resource.String.MenuEdit));
                menu.Add(0, RemoveMenuItemId, 0, Resources.GetString(Resource.String.MenuRemove));
            }
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            // Gives the position of the long-pressed row, which indexes items just as a row click
            // does.
            var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
            var entry = items[info.Position];

            switch (item.ItemId)
            {
                case EditMenuItemId:
                    EditDomain(entry);

                    break;
                case RemoveMenuItemId:
                    // Puts the entry's Domain value into the localized confirmation text.
                    var message = string.Format(Resources.GetString(Resource.String.RemoveFolderMessage), entry.Domain);
                    CreateOkCancelDialog(Resource.String.ConfirmationTitle, message, entry.ToDomainEntry(), RemoveDomain);
                    break;
            }

            // Reports the selection as handled for every item id, including ids it does not match.
            return true;
        }

        /// <summary>
        /// Static and built on ActivityContext so that the static failure listener can also show it
        /// on whichever screen is current.
        /// </summary>
        protected static void CreateOkCancelDialog(int titleresid, string message, DomainEntry domainEntry, Action<DomainEntry> onOkClick)
        {
            var builder = new AlertDialog.Builder(ActivityContext);
            builder.SetTitle(titleresid);
            builder.SetMessage(message);
            builder.SetPositiveButton(Resource.String.OkButtonTitle, (sender, args) =>
            {
                onOkClick(domainEntry);
            });
            builder.SetNegativeButton(Resource.String.CancelButtonTitle, (sender, args) => { });
            builder.Create();
            builder.Show();
        }

        private void EditDomain(DomainEntryViewModel domain)
        {
            var signal = new EditDomainDetails(domain.Title, domain.Domain, domain.Id);
            Engine.SignalDispatcher.SendSignal(signal);
        }

        private void RemoveDomain(DomainEntry domain)
        {
            // The type is written in full because RemoveDomain inside this class names this
            // method.
            var signal = new Core.Signals.RemoveDomain(domain);
            Engine.SignalDispatcher.SendSignal(signal);
        }

        private static void ShowLocalStorage(DomainEntry domain)
        {
            // Takes a DomainEntry only to fit the Action<DomainEntry> that CreateOkCancelDialog
            // expects.
            var signal = new RequestLocalFolderContent();
            Engine.SignalDispatcher.SendSignal(signal);
        }
    }
}
