/*
 * Shows the photo-upload settings: a checkable list of domains and a Wi-Fi-only toggle, both built
 * from a SelectDomains signal. A static listener stores that signal when it succeeds and starts
 * this activity. UpdateView wraps each domain in a DomainMark that is preselected if its Id is in
 * SelectedDomains. Save rebuilds SelectedDomains from the marks and stores the cellular flag. It
 * then hands the signal to Engine on a pool thread and starts or stops the upload agent depending
 * on whether any domain stays selected. Back sends a ShowDomains signal instead of the default
 * back behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Adapters;
using WelroNia.Client.Android.ViewModels;
using WelroNia.Core.Signals;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;

namespace WelroNia.Client.Android
{
   [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme")]
    public class SettingsActivity : BaseActivity
    {
       private CheckBox cbUseWifiOnlyForSync;
       private SelectDomainsViewModel SelectDomainsViewModel;
       /// <summary>
       /// Static handoff from the listener to the instance; UpdateView reads it and SaveButtonClick
       /// edits it in place.
       /// </summary>
       private static SelectDomains SelectDomainsSignal;
       
       /// <summary>
       /// Runs after a SelectDomains signal succeeds and opens this screen from the current
       /// activity context.
       /// </summary>
       [SignalListener(ExecutionStage.OnSuccess)]
       static void SelectDomainsListener(SelectDomains signal)
        {
            SelectDomainsSignal = signal;
            BaseActivity.ActivityContext.StartActivity(typeof(SettingsActivity));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            UpdateView();
        }

        private void UpdateView()
        {
            SetContentView(Resource.Layout.UploadingSettings);
            // Without a stored signal, the layout is shown with only the back button wired.
            if (SelectDomainsSignal != null)
            {
                SelectDomainsViewModel = new SelectDomainsViewModel();
                SelectDomainsViewModel.Domains = new List<DomainMark>();
                if (SelectDomainsSignal.Domains != null)
                {
                    foreach (var domainEntry in SelectDomainsSignal.Domains)
                    {
                        var markedDomainEntry = new DomainMark
                        {
                            Domain = domainEntry, 
                            IsSelected = SelectDomainsSignal.SelectedDomains.Any(x=>x.Id == domainEntry.Id)
                        };
                        SelectDomainsViewModel.Domains.Add(markedDomainEntry);
                    }
                }

                cbUseWifiOnlyForSync = FindViewById<CheckBox>(Resource.Id.CbUseWifiOnlyToUploadPictures);
                // The Wi-Fi only checkbox shows the opposite of UseCell, and Save writes the
                // opposite of its state back to UseCell.
                cbUseWifiOnlyForSync.Checked = !SelectDomainsSignal.UseCell;

                var btnSave = FindViewById<Button>(Resource.Id.SaveButton);
                var tvEmpty = FindViewById<TextView>(Resource.Id.TvwEmpty);
                // With no domains, the toggle is made invisible and its space kept, the empty text
                // is shown and Save is removed, so SaveButtonClick cannot be reached.
                if (SelectDomainsViewModel.Domains.Count < 1)
                {
                    SelectDomainsViewModel.IsEmpty = true;
                    cbUseWifiOnlyForSync.Visibility = ViewStates.Invisible;
                    tvEmpty.Visibility = ViewStates.Visible;
                    btnSave.Visibility = ViewStates.Gone;
                }
                else
                {
                    cbUseWifiOnlyForSync.Visibility = ViewStates.Visible;
                    SelectDomainsViewModel.IsEmpty = false;
                    tvEmpty.Visibility = ViewStates.Gone;

                    // Rows are produced by the adapter and added straight into a LinearLayout;
                    // passing a null convertView makes GetView build a fresh row for each index.
                    var adapter = new ShortDomainCheckableAdapter(BaseActivity.ActivityContext, SelectDomainsViewModel.Domains);
                    var domainsLayout = FindViewById<LinearLayout>(Resource.Id.LlUploadingDomains);
                    for (int i = 0; i < SelectDomainsViewModel.Domains.Count; i++)
                    {
                        domainsLayout.AddView(adapter.GetView(i, null, domainsLayout));
                    }

                    btnSave.Text = Resources.GetString(Resource.String.SelectDomainsHeaderSave);
                    btnSave.Click += SaveButtonClick;
                }
            }
            var btnBack = FindViewById<Button>(Resource.Id.CancelButton);
            btnBack.Click += (sender, args) => OnBackPressed();
        }

        private void SaveButtonClick(object sender, EventArgs args)
        {
            if (SelectDomainsSignal != null)
            {
                // Cleared first and refilled from the marks, so afterwards it holds exactly the
                // domains marked selected.
                SelectDomainsSignal.SelectedDomains.Clear();
                if (SelectDomainsViewModel != null)
                {
                    // The inverse of the checkbox: checked Wi-Fi only gives false, so cellular
                    // sync is not allowed.
                    SelectDomainsViewModel.IsCellSyncAllowed = !cbUseWifiOnlyForSync.Checked;
                    foreach (var domainMark in SelectDomainsViewModel.Domains)
                    {
                        if (domainMark.IsSelected)
                        {
                            SelectDomainsSignal.SelectedDomains.Add(domainMark.Domain);
                        }
                    }
                    SelectDomainsSignal.UseCell = SelectDomainsViewModel.IsCellSyncAllowed;
                }
                // The Engine calls and OnBackPressed run on a thread-pool thread, not the UI
                // thread.
                ThreadPool.QueueUserWorkItem(state =>
                    {
                        Engine.SetPhotoUploadingDomains(SelectDomainsSignal, false);
                        // An empty selection stops the upload agent service; any selected domain
                        // starts it.
                        if (SelectDomainsSignal.SelectedDomains.Any())
                        {
                            Engine.StartPhotoUploadAgentService();
                        }
                        else
                        {
                            Engine.StopPhotoUploadAgentService();            
                        }
                        OnBackPressed();
                    });
                
            }
        }

        /// <summary>
        /// Does not call base, so the activity is not finished here; a ShowDomains signal is
        /// dispatched instead.
        /// </summary>
        public override void OnBackPressed()
        {
            BaseActivity.Engine.SignalDispatcher.SendSignal(new ShowDomains());
        }

      
    }
}
