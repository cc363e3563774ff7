/*
 * Collects a recipient email, a link period, a message and a notification flag for sending a file
 * or folder, then dispatches the SendEntry signal passed to Navigate. Navigate parks that signal
 * in a static field before starting the activity, and OnCreate reads it back, so Navigate must run
 * first. The period spinner and SendClick share one list, so a spinner position maps back to its
 * enum value. The browse button opens an email picker, or a contact picker as a fallback.
 * OnActivityResult copies the chosen address into the text box. SendClick validates the address,
 * fills the signal, sends it and leaves the screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android.Adapters;
using WelroNia.Client.Android.Utils;
using WelroNia.Core.Signals;
using WelroNia.Core.Validation;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android
{
    [Activity(Theme = "@style/CustomTheme", NoHistory = false)]
    public class SendEntryActivity : BaseActivity
    {
        /// <summary>
        /// Request codes given to StartActivityForResult in BrowseClick; OnActivityResult compares
        /// against them to choose how the returned URI is read.
        /// </summary>
        private const int PickEmailCode = 1;
        private const int SelectContactCode = 2;

        /// <summary>
        /// Static so the signal can cross from Navigate to the instance the system creates;
        /// SendClick writes the user's choices into this same object before dispatching it.
        /// </summary>
        private static SendEntry _sendEntrySignal;
        /// <summary>
        /// Holds each period in the order Enum.GetValues returns them, with its display text; a
        /// spinner position is an index into this list.
        /// </summary>
        private List<KeyValuePair<SendEntryPeriod, string>> _periodsForSpinner;

        private TextView tvwError;
        private EditText editTargetMail;
        private Spinner spinnerPeriods;
        private EmptyStringValidator _emptyEmailValidator;
        private EmailValidator _emailRegexValidator;

        public static void Navigate(Activity context, SendEntry signal)
        {
            // Must be set before StartActivity, because OnCreate dereferences the field straight
            // away.
            _sendEntrySignal = signal;
            context.StartActivity(typeof(SendEntryActivity));
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Rebuilt on every OnCreate, so a recreated activity does not append the periods a
            // second time.
            _periodsForSpinner = new List<KeyValuePair<SendEntryPeriod, string>>();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SendEntry);

            var tvwHeader = FindViewById<TextView>(Resource.Id.TvwHeader);
            tvwHeader.Text = _sendEntrySignal.IsFolder ? Resources.GetString(Resource.String.ShareFolderDialogHeader) : Resources.GetString(Resource.String.ShareFileDialogHeader);

            var converter = new EnumToStringConverter(this);
            // With three enum values, the list gets three pairs at indices 0 to 2, and the adapter
            // shows them at the same three spinner positions.
            foreach (var value in Enum.GetValues(typeof(SendEntryPeriod)))
            {
                var kvPair = new KeyValuePair<SendEntryPeriod, string>((SendEntryPeriod)value, converter.Convert(value));
                _periodsForSpinner.Add(kvPair);
            }

            var periodsAdapter = new SendEntryPeriodAdapter(this, _periodsForSpinner);
            spinnerPeriods = FindViewById<Spinner>(Resource.Id.SendPeriodsSpinner);
            spinnerPeriods.Adapter = periodsAdapter;

            var sendButton = FindViewById<Button>(Resource.Id.SendButton);
            sendButton.Text = Resources.GetString(Resource.String.ShareButtonMail);
            sendButton.Click += SendClick;

            var cancelButton = FindViewById<Button>(Resource.Id.CancelButton);
            cancelButton.Click += CancelClick;

            var browseButton = FindViewById<Button>(Resource.Id.BrowseContactsButton);
            browseButton.Click += BrowseClick;

            tvwError = FindViewById<TextView>(Resource.Id.TvwError);
            tvwError.Visibility = ViewStates.Gone;

            editTargetMail = FindViewById<EditText>(Resource.Id.EdtShareUser);
            editTargetMail.Text = "";

            InitValidators();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled picker leaves data null, so nothing below may run for other results.
            if (resultCode == Result.Ok)
            {
                // URI of the row the picker returned, used as the query target for the email
                // picker branch.
                var contactData = data.Data;
                if (requestCode == PickEmailCode)
                {
                    // The third projected column is the email address, which is why the value is
                    // read through projection[2].
                    string[] projection = { ContactsContract.Contacts.InterfaceConsts.Id, ContactsContract.Contacts.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data};
                    using (var c = ContentResolver.Query(contactData, projection, null, null, null))
                    {
                        // An empty cursor leaves the text box as it was.
                        if (c.MoveToFirst())
                        {
                            editTargetMail.Text = c.GetString(c.GetColumnIndex(projection[2]));
                        }
                    }
                }
                if (requestCode == SelectContactCode)
                {
                    try
                    {
                        // The last path segment of the contact URI is used as the contact id. A
                        // URI ending in /42 queries email rows where contact_id = 42.
                        var contactId = data.Data.LastPathSegment;
                        var emails = ManagedQuery(ContactsContract.CommonDataKinds.Email.ContentUri,
                                                  null, "contact_id = ?",
                                                  new[] { contactId }, null);
                        var emailAddress = emails.GetColumnIndex(ContactsContract.CommonDataKinds.Email.InterfaceConsts.Data);
                        // Only the first email row is used; a contact with no email, or a null
                        // address, leaves the text box unchanged.
                        if (emails.MoveToFirst() && !emails.IsNull(emailAddress))
                        {
                            editTargetMail.Text = emails.GetString(emailAddress);
                        }
                    }
                    catch(Exception ex)
                    {
                        throw;
                    }
                }
            }
        }

        private void CancelClick(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void InitValidators()
        {
            _emptyEmailValidator = new EmptyStringValidator{ Error = Resources.GetString(Resource.String.NoUserNameErrorMessage)};
            _emailRegexValidator = new EmailValidator { Error = Resources.GetString(Resource.String.InvalidUserEmail) };
        }

        /// <summary>
        /// Tries the email picker first and falls back to the contact picker; if no app handles
        /// either type, the click does nothing.
        /// </summary>
        private void BrowseClick(object sender, EventArgs e)
        {
            var pickEmailIntent = new Intent(Intent.ActionPick);
            pickEmailIntent.SetType("vnd.android.cursor.dir/email_v2");
            // ResolveActivity returns null when no installed activity matches, so the intent is
            // started only when some app can answer it.
            if (pickEmailIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivityForResult(pickEmailIntent, PickEmailCode);
            }
            else
            {
                pickEmailIntent.SetType("vnd.android.cursor.dir/contact");
                if (pickEmailIntent.ResolveActivity(PackageManager) != null)
                {
                    StartActivityForResult(pickEmailIntent, SelectContactCode);
                }
            }
        }

        private void SendClick(object sender, EventArgs e)
        {
            // Pairs each validator with the check to run for it. Both lambdas move focus to the
            // email field before checking. The regex entry ignores its argument and calls
            // CommonUtils.IsValidEmail, so that validator contributes only its Error text.
            var validators = new Dictionary<IValidator, Func<IValidator, bool>>();
            validators.Add(_emptyEmailValidator, x =>
            {
                editTargetMail.RequestFocus();
                return x.Validate(editTargetMail.Text);
            });
            validators.Add(_emailRegexValidator, x =>
            {
                editTargetMail.RequestFocus();
                return CommonUtils.IsValidEmail(editTargetMail.Text);
            });

            var validationChain = new ValidationChain(validators);
            if (!validationChain.Validate())
            {
                // On failure the chain's Error text is shown and the method returns before
                // touching the signal.
                ShowError(validationChain.Error);
                return;
            }

            HideError();
            _sendEntrySignal.Mail = editTargetMail.Text;
            // The spinner adapter was built from _periodsForSpinner, so the selected position
            // indexes the same list and yields the enum key.
            _sendEntrySignal.Period = _periodsForSpinner[spinnerPeriods.SelectedItemPosition].Key;
            var editSendMessage = FindViewById<EditText>(Resource.Id.TxtSendMessage);
            _sendEntrySignal.Message = editSendMessage.Text;
            var cbNotify = FindViewById<CheckBox>(Resource.Id.CbSendNotification);
            _sendEntrySignal.SendNotification = cbNotify.Checked;
            // The signal is dispatched before OnBackPressed leaves the screen.
            Engine.SignalDispatcher.SendSignal(_sendEntrySignal);
            OnBackPressed();
        }

        private void ShowError(string errorMessage)
        {
            tvwError.Text = errorMessage;
            tvwError.Visibility = ViewStates.Visible;
            tvwError.SetTextColor(global::Android.Graphics.Color.Red);
        }

        private void HideError()
        {
            tvwError.Visibility = ViewStates.Gone;
        }
    }
}
