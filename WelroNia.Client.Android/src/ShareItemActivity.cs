/*
 * Collects a user name and a notification flag for sharing the entry carried by a ShareEntry
 * signal. Navigate parks the signal in a static field before starting the activity.
 * SendButtonClick rejects an empty name; otherwise it builds a ShareAdd from the entry's domain,
 * relative path and file name and dispatches it. The screen is declared with NoHistory, so it is
 * not kept in the back stack once the user leaves it.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using WelroNia.Core.Signals;


namespace WelroNia.Client.Android
{
    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme", NoHistory = true)]
    public class ShareItemActivity : BaseActivity
    {
        /// <summary>
        /// Static handoff from Navigate to the instance; read only when the send button is clicked.
        /// </summary>
        private static ShareEntry _shareEntrySignal;

        private TextView _tvwError;
        private Button _sendButton;
        private Button _cancelButton;
        private EditText _editUserNameInput;
        private CheckBox _cbNotificationCheck;

        public static void Navigate(Activity context, ShareEntry signal)
        {
            _shareEntrySignal = signal;
            context.StartActivity(typeof(ShareItemActivity));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ShareItemWindow);
            _sendButton = FindViewById<Button>(Resource.Id.SendButton);
            _sendButton.Text = Resources.GetString(Resource.String.ShareButtonShare);
            _sendButton.Click += SendButtonClick;

            _tvwError = FindViewById<TextView>(Resource.Id.TvwError);
            _tvwError.Visibility = ViewStates.Gone;

            _cancelButton = FindViewById<Button>(Resource.Id.CancelButton);
            _cancelButton.Click += CancelButtonClick;

            _editUserNameInput = FindViewById<EditText>(Resource.Id.EdtShareUser);
            _editUserNameInput.Text = "";

            _cbNotificationCheck = FindViewById<CheckBox>(Resource.Id.CbSendNotification);
        }

        private void CancelButtonClick(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }

        private void SendButtonClick(object sender, System.EventArgs e)
        {
            // Only null or zero-length text is rejected; a name made of spaces passes.
            if (string.IsNullOrEmpty(_editUserNameInput.Text))
            {

                _tvwError.Visibility = ViewStates.Visible;
                _tvwError.SetTextColor(Color.Red);
                _tvwError.Text = Resources.GetString(Resource.String.NoUserNameErrorMessage);
                return;
            }
            _tvwError.Visibility = ViewStates.Gone;
            // Builds a new ShareAdd from the stored entry's fields and leaves the ShareEntry
            // itself unchanged.
            var sgnl = new ShareAdd(_shareEntrySignal.Domain, _shareEntrySignal.RelativePath, _shareEntrySignal.FileName) 
                { 
                  UserName = _editUserNameInput.Text,
                  SendNotification = _cbNotificationCheck.Checked
                };
            Engine.SignalDispatcher.SendSignal(sgnl);
        }
    }
}
