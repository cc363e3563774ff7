/*
 * Adds a tap handler that opens the options menu to every layout set through SetContentView, and
 * picks the menu resource by the concrete activity type. Domain list and domain edit screens share
 * one menu, and folder content screens get another.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace WelroNia.Client.Android
{
  public abstract class BaseOptionsMenuActivity : BaseActivity
  {
    public override void SetContentView(int layoutResId)
    {
      try
      {
        base.SetContentView(layoutResId);
        View optionsMenuButton = Window.FindViewById(Resource.Id.action_more);
        optionsMenuButton.Click += (sender, args) => {
          this.OpenOptionsMenu();
         };
        Window.FindViewById(Resource.Id.action_more).Visibility = ViewStates.Visible;
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
      if (this is DomainListActivity || this is DomainEditActivity)
      {
        MenuInflater.Inflate(Resource.Menu.options_menu_domain_list, menu);
      }
      else if (this is FolderContentActivity)
      {
        MenuInflater.Inflate(Resource.Menu.options_menu_folder_content, menu);
      }

      // Other subclasses inflate nothing here and return whatever the base implementation returns.
      return base.OnCreateOptionsMenu(menu);
    }
  }
}
