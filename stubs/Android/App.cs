// Stand-in for Android.App: activities, services, dialogs and notifications, run by Device.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    public class Application : Context
    {
        public static Context Context
        {
            get { return Device.Application; }
        }
    }

    public class Activity : Context
    {
        internal readonly List<Dialog> Dialogs = new List<Dialog>();

        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; internal set; }

        public Window Window { get; private set; }

        public string Title { get; set; }

        public bool IsFinishing { get; internal set; }

        public LayoutInflater LayoutInflater
        {
            get { return new LayoutInflater(this); }
        }

        public MenuInflater MenuInflater
        {
            get { return new MenuInflater(); }
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        /// <summary>
        /// Always hands the item to OnOptionsItemSelected, whatever featureId is, while Android
        /// sends context-menu items to OnContextItemSelected instead.
        /// </summary>
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }

        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }

        public virtual bool OnContextItemSelected(IMenuItem item)
        {
            return false;
        }

        public void RegisterForContextMenu(View view)
        {
            view.HasContextMenu = true;
        }

        public void OpenOptionsMenu()
        {
            Device.OpenOptionsMenu(this);
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content = LayoutInflater.Inflate(layoutResID, null);
        }

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>
        /// Ignores featureId and always returns true. Android applies the feature, and throws when
        /// it is requested after content has been added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetTitle(int titleId)
        {
            Title = Resources.GetString(titleId);
        }

        public void RunOnUiThread(Action action)
        {
            Device.RunOnUiThread(action);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Device.StartActivity(intent, this, requestCode);
        }

        public override void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, this, -1);
        }

        public Android.Database.ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);
        }

        public void Finish()
        {
            Device.Finish(this);
        }

        /// <summary>
        /// Ignores nonRoot and always returns true. On Android, with nonRoot false, the call only
        /// acts, and only returns true, for the task's root activity.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            Device.MoveTaskToBack();
            return true;
        }
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate() { }

        public virtual void OnStart(Intent intent, int startId) { }

        public virtual void OnDestroy() { }

        public abstract IBinder OnBind(Intent intent);
    }

    public class ActivityManager : Java.Lang.Object
    {
        public class RunningTaskInfo : Java.Lang.Object
        {
            public ComponentName TopActivity { get; internal set; }
        }

        /// <summary>The app's task first while it is in front, else the launcher's.</summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum)
        {
            // maxNum is ignored: the list always holds one task, and its top activity has the
            // class name "top" rather than a real activity class.
            var package = Device.InBackground ? "launcher" : Device.PackageName;
            return new List<RunningTaskInfo> { new RunningTaskInfo { TopActivity = new ComponentName(package, "top") } };
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal View Content;

        public Dialog(Context context) : this(context, 0)
        {
        }

        /// <summary>
        /// theme is ignored here, whereas Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int theme)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public string Title { get; set; }

        internal bool Cancelable { get; private set; } = true;

        public void SetTitle(int titleId)
        {
            Title = Context.Resources.GetString(titleId);
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public virtual void SetContentView(int layoutResID)
        {
            Content = new LayoutInflater(Context).Inflate(layoutResID, null);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Content?.FindViewById(id);
        }

        public void Show()
        {
            Device.ShowDialog(this);
        }

        public void Dismiss()
        {
            Device.DismissDialog(this);
        }
    }

    public class AlertDialog : Dialog
    {
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public AlertDialog(Context context) : base(context)
        {
        }

        public AlertDialog(Context context, int theme) : base(context, theme)
        {
        }

        public string Message { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(int titleId) { _steps.Add(d => d.SetTitle(titleId)); return this; }
            public Builder SetTitle(string title) { _steps.Add(d => d.SetTitle(title)); return this; }
            public Builder SetMessage(int messageId) { _steps.Add(d => d.SetMessage(_context.Resources.GetString(messageId))); return this; }
            public Builder SetMessage(string message) { _steps.Add(d => d.SetMessage(message)); return this; }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                _steps.Add(d => d.SetButton(_context.Resources.GetString(textId), handler));
                return this;
            }

            /// <summary>
            /// The negative button is stored like a positive one, after any earlier buttons, rather
            /// than in its own slot as Android keeps it.
            /// </summary>
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetPositiveButton(textId, handler);
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                _steps.ForEach(step => step(dialog));
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context, int theme) : base(context, theme)
        {
            // Starts out not cancelable, unlike Android's ProgressDialog, which can be cancelled
            // until SetCancelable(false) is called.
            SetCancelable(false);
        }
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16
    }

    public class Notification : Java.Lang.Object
    {
        public Notification(int icon, string tickerText)
        {
            TickerText = tickerText;
        }

        public NotificationFlags Flags { get; set; }

        internal string TickerText { get; private set; }
        internal string Text { get; private set; }
        internal PendingIntent Intent { get; private set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Text = contentTitle + ": " + contentText;
            Intent = contentIntent;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
            Device.Notify(id, notification);
        }

        public void Cancel(int id)
        {
            Device.CancelNotification(id);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000
    }

    public class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent { get; private set; }

        /// <summary>
        /// context, requestCode and flags are ignored, so OneShot has no effect here, unlike on
        /// Android.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent { Intent = intent };
        }
    }
}
