using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace WelroNia.Client.Android.Utils
{
	/// <summary>
	/// A dialog with one text field: OK checks the text with the validation, shows its message
	/// when there is one, and otherwise closes and hands the text on.
	/// </summary>
	public class FullScreenDialog : Dialog
	{
		public FullScreenDialog(Context context, int layoutResId, int themeResId, string editedValue, Action<string> onOkAction, Func<string, Context, string> onValidate)
			: base(context, themeResId)
		{
			SetContentView(layoutResId);

			var editText = FindViewById<EditText>(Resource.Id.editTextNewName);
			editText.Text = editedValue;

			var errorText = FindViewById<TextView>(Resource.Id.tvwErrorText);
			errorText.Visibility = ViewStates.Gone;

			FindViewById<Button>(Resource.Id.btnOk).Click += (sender, args) =>
			{
				var error = onValidate == null ? null : onValidate(editText.Text, context);
				if (!string.IsNullOrEmpty(error))
				{
					errorText.Text = error;
					errorText.Visibility = ViewStates.Visible;
					return;
				}
				Dismiss();
				onOkAction(editText.Text);
			};
			FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) => Dismiss();
		}
	}
}
