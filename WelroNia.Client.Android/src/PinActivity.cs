/*
 * Runs the PIN screen from signals. A PinCodeRequired signal is kept in a static field, then
 * either the current PIN screen rebuilds its view or a new one is started. Each text change
 * decides whether the Enter button is enabled: a new PIN needs two equal entries, an existing PIN
 * needs any text. Pressing Enter checks the length and, for a new PIN, the confirmation, then
 * stores the PIN on the signal and sets the signal's wait event.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using WelroNia.Client.Android;
using WelroNia.Core.Signals;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;

namespace WelroNia.Client.Android
{
    [Activity(Label = "@string/ApplicationTitle", Theme = "@style/CustomTheme",  ConfigurationChanges = ConfigChanges.Orientation)]
    public class PinActivity : BaseActivity
    {
        private EditText enterPin;
        private EditText confirmPin;
        private Button btnPinEnter;
        private TextView tvwError;
        private TextView tvwPinLengthInfo;

        /// <summary>
        /// A PIN is accepted only at exactly this length: "12345" passes IsPinLengthValid, while
        /// "1234" and "123456" fail.
        /// </summary>
        private const int PinLength = 5;

        /// <summary>
        /// Static because the listener receives the signal before the PIN screen instance that
        /// reads it in OnCreate and its handlers may exist.
        /// </summary>
        private static PinCodeRequired PinCodeRequiredSignal;
        private static bool _PinForced;

        [SignalListener(ExecutionStage.OnSignal)]
        private static void PinCodeRequiredListener(PinCodeRequired signal)
        {
            PinCodeRequiredSignal = signal;
            // If the PIN screen is already current, only its view is rebuilt for the new signal;
            // in both branches the work is posted with RunOnUiThread.
            if (ActivityContext is PinActivity ctx)
            {
                ActivityContext.RunOnUiThread(ctx.UpdateView);
            }
            else
            {
                var pinIntent = new Intent(ActivityContext, typeof(PinActivity));
                pinIntent.AddFlags(ActivityFlags.NewTask);
                ActivityContext.RunOnUiThread(() => { ActivityContext.StartActivity(pinIntent); });
            }
        }

        [SignalListener(ExecutionStage.OnSuccess)]
        private static void PinForcedListener(PinForced signal)
        {
            _PinForced = true;

            // Closes the current screen, the PIN screen, once the forced PIN has been handled; its
            // Back would only send the task to the background.
            ActivityContext.Finish();
}

        private void ConfirmPin()
        {
            string enteredPin = enterPin.Text;
            string confirmedPin = confirmPin.Text;

            // Equal, non-empty entries enable the button, e.g. "12345" and "12345"; an empty first
            // entry never does, even if both are empty.
            bool isPinValid = !string.IsNullOrEmpty(enteredPin) && enteredPin.Equals(confirmedPin);
            if (isPinValid)
            {
                btnPinEnter.Enabled = true;
                btnPinEnter.SetTextColor(global::Android.Graphics.Color.Black);
                HideErrors();
            }
            else
            {
                btnPinEnter.Enabled = false;
                btnPinEnter.SetTextColor(global::Android.Graphics.Color.White);

                // The mismatch error appears only when both entries are full length. "12345"
                // against "123" shows nothing while the second is still being typed; "12345"
                // against "12346" shows the error and focuses the confirmation field.
                if (IsEnteredPinsMismatch(enteredPin, confirmedPin))
                {
                    ShowError(Resources.GetString(Resource.String.RequestPin_Mismatch), true);
                }
            }
        }

        private static bool IsEnteredPinsMismatch(string enteredPin, string confirmedPin)
        {
            return !string.IsNullOrEmpty(enteredPin) && !string.IsNullOrEmpty(confirmedPin) && IsPinLengthValid(enteredPin) && IsPinLengthValid(confirmedPin);
        }

        private void EnterPin()
        {
            string enteredPin = enterPin.Text;
            // For an existing PIN, any text enables Enter; the length is checked only when it is
            // pressed.
            btnPinEnter.Enabled = !string.IsNullOrEmpty(enteredPin);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // With no held signal there is no PIN to ask for, so the splash screen is run instead
            // of building the view.
            if (PinCodeRequiredSignal == null)
            {
                RunSplashActivity();
            }
            else
            {
                UpdateView();
            }
        }

        public override void OnBackPressed()
        {
           // Back sends the whole task to the background instead of finishing this screen, so the
           // screen stays until PinForced finishes it.
           ActivityContext.MoveTaskToBack(true);
        }

        private void UpdateView()
        {
            // Each call sets a fresh layout, so every widget field is looked up again and the
            // handlers are attached to the new widgets. A later PinCodeRequired signal calls this
            // again on the same screen.
            SetContentView(Resource.Layout.PinActivity);

            btnPinEnter = FindViewById<Button>(Resource.Id.btnPinEnter);
            enterPin = FindViewById<EditText>(Resource.Id.enterPin);
            confirmPin = FindViewById<EditText>(Resource.Id.confirmPin);
            tvwError = FindViewById<TextView>(Resource.Id.tvwError);
            tvwPinLengthInfo = FindViewById<TextView>(Resource.Id.tvwPinLengthInfo);

            btnPinEnter.Click += (object sender, EventArgs args) => OnPinEnter();

            // A message carried by the signal is shown with the same red error style as local
            // validation errors.
            if (PinCodeRequiredSignal != null && !string.IsNullOrEmpty(PinCodeRequiredSignal.Message))
            {
                ShowError(PinCodeRequiredSignal.Message);
            }
            else
            {
                tvwError.Visibility = ViewStates.Gone;
            }

            enterPin.TransformationMethod = PasswordTransformationMethod.Instance;
            enterPin.TextChanged += EnterPinOnTextChanged;

            // Setting a new PIN shows the confirmation field and the length hint. ConfirmPin then
            // starts the button disabled, because both fields are empty.
            if (PinCodeRequiredSignal != null && PinCodeRequiredSignal.IsNew)
            {
                confirmPin.Visibility = ViewStates.Visible;

                confirmPin.TransformationMethod = PasswordTransformationMethod.Instance;
                confirmPin.TextChanged += EnterPinOnTextChanged;

                ConfirmPin();

                tvwPinLengthInfo.Visibility = ViewStates.Visible;
            }
            else
            {
                confirmPin.Visibility = ViewStates.Gone;
                tvwPinLengthInfo.Visibility = ViewStates.Gone;

                EnterPin();
            }
        }

        private void EnterPinOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (PinCodeRequiredSignal != null)
            {
                if (PinCodeRequiredSignal.IsNew)
                {
                    ConfirmPin();
                }
                else
                {
                    EnterPin();
                }
            }
        }

        private void OnPinEnter()
        {
            if (PinCodeRequiredSignal != null)
            {
                // The length is checked before the confirmation, so a short PIN reports the length
                // error even when both entries match.
                if (!IsPinLengthValid(enterPin.Text))
                {
                    ShowError(Resources.GetString(Resource.String.RequestPin_WrongLength));
                    return;
                }

                if (PinCodeRequiredSignal.IsNew)
                {
                    if (!IsPinConfirmationValid(enterPin.Text, confirmPin.Text))
                    {
                        ShowError(Resources.GetString(Resource.String.RequestPin_Mismatch));
                        return;
                    }
                }

                // The PIN is stored on the signal before the wait event is set, so it is already
                // in place when the event is signalled.
                PinCodeRequiredSignal.Pin = enterPin.Text;

                if (PinCodeRequiredSignal.WaitEvent != null)
                {
                    PinCodeRequiredSignal.WaitEvent.Set();
                }
            }
        }

        private bool IsPinConfirmationValid(string pin, string pinConfirmation)
        {
            if (!string.Equals(pin, pinConfirmation))
            {
                ShowError(Resources.GetString(Resource.String.RequestPin_Mismatch));
                return false;
            }

            return true;
        }

        private static bool IsPinLengthValid(string pin)
        {
            if (pin.Length != PinLength)
            {
                return false;
            }

            return true;
        }

        private void ShowError(string errorMessage, bool focusOnConfirmPin = false)
        {
            tvwError.Visibility = ViewStates.Visible;
            tvwError.SetTextColor(global::Android.Graphics.Color.Red);
            tvwError.Text = errorMessage;

            // By default the first field gets focus; only the mismatch shown while typing passes
            // true to move focus to the confirmation field.
            if (focusOnConfirmPin)
            {
                confirmPin.RequestFocus();
            }
            else
            {
                enterPin.RequestFocus();
            }
        }

        private void HideErrors()
        {
            tvwError.Visibility = ViewStates.Gone;
            // The text is cleared as well as hidden, so the next ShowError starts from its own
            // message.
            tvwError.Text = string.Empty;
        }
    }

}
