/*
 * Shows an edit form for one server account and turns it into a registration request. A static
 * listener stores the incoming EditDomainDetails signal and then starts this activity. OnCreate
 * calls BindParameters, which copies that stored signal into a DomainViewModel for UpdateView to
 * put into the fields. Saving reads the fields back, runs every validator and, only if all pass,
 * sends a RegisterDomain signal. The stored signal is static, so it has to be set before the
 * activity is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

using Mobile.Signaling.Attributes;
using WelroNia.Client.Android.ViewModels;
using WelroNia.Core.Signals;
using WelroNia.Core.Android.Signals;

namespace WelroNia.Client.Android
{
  /// <summary>
  /// NoHistory keeps this screen off the back stack, so Cancel opens the domain list explicitly.
  /// </summary>
  [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true)]
  public class DomainEditActivity : BaseOptionsMenuActivity
  {
    private List<DomainViewModel> items;
    private DomainViewModel _currentDomain;

    /// <summary>
    /// Each validator requires one field to be non-empty; all four must pass before saving.
    /// </summary>
    private List<Func<DomainViewModel, bool>> validators { get { return this._validators; } }
    private readonly List<Func<DomainViewModel, bool>> _validators = new List<Func<DomainViewModel, bool>>()
    {
        (d) => { return !string.IsNullOrEmpty(d.Domain); },
        (d) => { return !string.IsNullOrEmpty(d.UserName); },
        (d) => { return !string.IsNullOrEmpty(d.Password); },
        (d) => { return !string.IsNullOrEmpty(d.Title); }
    };

    /// <summary>
    /// Static so that the static listener can pass data to an instance created later; the shown
    /// code never resets it, so it still holds the last signal after saving.
    /// </summary>
    private static EditDomainDetails EditDomainSignal { get; set; }

    [SignalListener]
    private static void OnSuccessEditDomain(EditDomainDetails signal)
    {
      EditDomainSignal = signal;
      // The assignment above must come first, because the new instance reads EditDomainSignal
      // during OnCreate.
      ActivityContext.StartActivity(typeof(DomainEditActivity));
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);

      SetContentView(Resource.Layout.domain_edit);

      // When no signal is stored this starts the domain list, but OnCreate still goes on to wire
      // both buttons.
      BindParameters();

      var b = FindViewById<Button>(Resource.Id.btnAdd);
      b.Click += (sender, e) =>
      {
        this.SaveDomainClick();
      };
      // The layout's add button is reused, and its label is changed to Save here.
      b.Text = Resources.GetString(Resource.String.Save);

      var cancelButton = FindViewById<Button>(Resource.Id.btnCancelRename);
      cancelButton.Click += (sender, e) =>
      {
        // Leaves without sending anything, so unsaved edits are lost.
        StartActivity(typeof(DomainListActivity));
      };
    }

    private void UpdateView(DomainViewModel currentDomain)
    {
      // A null model leaves the fields as the layout defines them; BindParameters never passes
      // null.
      if (currentDomain != null)
      {
        TextView v = FindViewById<TextView>(Resource.Id.txtWarn);
        // Hides any warning left over from an earlier failed save.
        v.Visibility = ViewStates.Gone;

        EditText title = FindViewById<EditText>(Resource.Id.txtTitle);
        title.Text = currentDomain.Title;

        EditText domain = FindViewById<EditText>(Resource.Id.txtDomain);
        domain.Text = currentDomain.Domain;

        EditText userName = FindViewById<EditText>(Resource.Id.txtUserName);
        userName.Text = currentDomain.UserName;

        EditText password = FindViewById<EditText>(Resource.Id.txtPassword);
        password.Text = currentDomain.Password;

        // An empty domain marks a new account, so the form starts blank.
        if (string.IsNullOrEmpty(currentDomain.Domain))
        {
          // Clean fields on form initialize for new domain
          title.Text = "";
          domain.Text = "";
          userName.Text = "";
          password.Text = "";
        }
      }
    }

    private DomainViewModel GetInputedDomainParams()
    {
      DomainViewModel domainInputResult = new DomainViewModel();
      // Reusing the signal's Id makes saving update the existing account; an empty Id gets a new
      // Guid so a new account is created.
      if (EditDomainSignal != null && EditDomainSignal.Id != Guid.Empty)
      {
        // For example, a signal with a non-empty Id keeps that same Id, so the saved account
        // replaces the one being edited.
        domainInputResult.Id = EditDomainSignal.Id;
      }
      else
      {
        domainInputResult.Id = Guid.NewGuid();
      }

      EditText title = FindViewById<EditText>(Resource.Id.txtTitle);
      EditText url = FindViewById<EditText>(Resource.Id.txtDomain);
      EditText userName = FindViewById<EditText>(Resource.Id.txtUserName);
      EditText password = FindViewById<EditText>(Resource.Id.txtPassword);

      domainInputResult.Title = title.Text;
      domainInputResult.Domain = url.Text;
      domainInputResult.UserName = userName.Text;
      domainInputResult.Password = password.Text;

      return domainInputResult;
    }

    private void SaveDomainClick()
    {
      DomainViewModel inputedDomain = GetInputedDomainParams();

      // Invalid input shows a warning and sends nothing.
      if (!IsInputValid(inputedDomain))
      {
        TextView inputWarning = FindViewById<TextView>(Resource.Id.txtWarn);
        inputWarning.Visibility = ViewStates.Visible;
        inputWarning.Text = Resources.GetString(Resource.String.CompleteFields);
        return;
      }

      RegisterDomain registerDomainSignal = new RegisterDomain()
      {
        Id = inputedDomain.Id,
        Title = inputedDomain.Title,
        Url = inputedDomain.Domain,
        UserName = inputedDomain.UserName,
        Password = inputedDomain.Password
      };

      // Nothing here navigates away; what happens after saving is up to the listeners of
      // RegisterDomain.
      Engine.SignalDispatcher.SendSignal(registerDomainSignal, null);
    }

    private bool IsInputValid(DomainViewModel domain)
    {
      // All stops at the first failing validator. For an empty UserName the second check fails,
      // and Password and Title are not checked.
      return validators.All(validator => validator.Invoke(domain));
    }

    protected void BindParameters()
    {
      // With no edit signal there is nothing to edit, so the server list is shown.
      if (EditDomainSignal == null)
      {
        Engine.ShowDomainsView(false);
        return;
      }

      // The constructor takes its arguments in this order: title, domain, id, user name, password.
      DomainViewModel model = new DomainViewModel(EditDomainSignal.Title, EditDomainSignal.Domain, EditDomainSignal.Id, EditDomainSignal.UserName, EditDomainSignal.Password);
      UpdateView(model);
    }
  }
}
