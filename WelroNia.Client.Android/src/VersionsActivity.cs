/*
 * Shows the versions of one server file and lets a long press on a row restore or remove that
 * version. Navigate puts the view model in a static field before the activity starts, so the
 * static signal listeners can still reach it after the server answers. On success they store the
 * returned versions in the entry and rebuild the view if this activity is current. On failure they
 * report the server error. An activity created without a view model goes back to the server list.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;
using WelroNia.Client.Android.Adapters;
using WelroNia.Client.Android.ViewModels;
using WelroNia.Core.Signals;
using WelroNia.Core.Signals.Error;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android
{
	/// <summary>
	/// Lists the versions of a file; a long press restores or removes one, and the list is
	/// refreshed from the versions the server returns.
	/// </summary>
	[Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme")]
	public class VersionsActivity : BaseActivity
	{
		/// <summary>
		/// Set before the activity starts, as the other screens hand over their signal.
		/// </summary>
		private static VersionsViewModel _viewModel;

		/// <summary>
		/// The versions bound to the list; context menu positions index into it, so it must match
		/// the adapter's items.
		/// </summary>
		private List<VersionInfo> _items;

		public static void Navigate(Activity context, VersionsViewModel viewModel)
		{
			_viewModel = viewModel;
			context.StartActivity(typeof(VersionsActivity));
		}

		[SignalListener(ExecutionStage.OnSuccess, new[] { typeof(RestoreVersion), typeof(RemoveVersion) })]
		private static void OnVersionsChanged(EntryVersionAwareSignal signal)
		{
			if (_viewModel != null && signal.Result != null)
			{
				// A null result keeps the previous versions.
				_viewModel.Entry.Versions = signal.Result;
			}
			var activity = ActivityContext as VersionsActivity;
			if (activity != null)
			{
				activity.UpdateView();
			}
			StopProgressDialog();
		}

		[SignalListener(ExecutionStage.OnFail, new[] { typeof(RestoreVersion), typeof(RemoveVersion) })]
		private static void OnVersionsChangeFailed(EntryVersionAwareSignal signal)
		{
			Engine.ServerError(signal, true, new VersionUpdateFailed(signal).ErrorMessage);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			if (_viewModel == null)
			{
				Engine.ShowDomainsView(false);
				return;
			}
			UpdateView();
		}

		private void UpdateView()
		{
			SetContentView(Resource.Layout.VersionsView);

			FindViewById<TextView>(Resource.Id.tvwVersionsTitle).Text = _viewModel.Entry.Name;

			// A missing version list shows as an empty list instead of failing.
			_items = (_viewModel.Entry.Versions ?? new VersionInfo[0]).ToList();
			var list = FindViewById<ListView>(Resource.Id.List);
			list.Adapter = new VersionsAdapter(this, _items);
			// Registers again on every rebuild, because SetContentView replaces the list view.
			RegisterForContextMenu(list);
		}

		public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
			menu.Add(0, Resource.String.Versions_Restore, 0, Resources.GetString(Resource.String.Versions_Restore));
			menu.Add(0, Resource.String.Versions_Delete, 0, Resources.GetString(Resource.String.Versions_Delete));
		}

		public override bool OnContextItemSelected(IMenuItem item)
		{
			var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
			var version = _items[info.Position];

			switch (item.ItemId)
			{
				// Menu item ids reuse the string resource ids of their titles, so the same
				// constants identify the choice.
				case Resource.String.Versions_Restore:
					Engine.SignalDispatcher.SendSignal(new RestoreVersion(_viewModel.Domain, _viewModel.Folder, _viewModel.Entry.Name, version));
					break;
				case Resource.String.Versions_Delete:
					Engine.SignalDispatcher.SendSignal(new RemoveVersion(_viewModel.Domain, _viewModel.Folder, _viewModel.Entry.Name, version));
					break;
			}
			return true;
		}
	}
}
