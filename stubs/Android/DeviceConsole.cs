// The console device: prints the screen after every change and reads the user's commands from
// standard input (see README: click, type, check, select, item, hold, menu, dialog, back, pick,
// notify, network, quit).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static partial class Device
    {
        /// <summary>A command the device can't carry out; the app's own exceptions are not these.</summary>
        class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        static string _lastScreen;
        static Menu _menu;
        static bool _contextMenu;

        internal static void OpenOptionsMenu(Activity activity)
        {
            _menu = new Menu();
            _contextMenu = false;
            activity.OnCreateOptionsMenu(_menu);
        }

        static string IdName(int id)
        {
            var name = id == 0 ? null : Resources.NameOf(id);
            return name == null ? "-" : name.Substring(name.IndexOf('/') + 1);
        }

        static string Describe(View view)
        {
            switch (view)
            {
                case CheckBox box: return "CheckBox \"" + box.Text + "\" " + Mark(box);
                case TextView text:
                    var shown = text.TransformationMethod != null ? new string('*', text.Text.Length) : text.Text;
                    return text.GetType().Name + " \"" + shown + "\"";
                case ProgressBar bar: return "ProgressBar " + bar.Progress + "%";
                case ImageView image: return "ImageView " + image.Drawable?.Name;
                case Spinner spinner:
                    var rows = spinner.Rows();
                    var selected = spinner.SelectedItemPosition < rows.Count ? Texts(rows[spinner.SelectedItemPosition]) : "";
                    return "Spinner \"" + selected + "\" (" + rows.Count + " items)";
                default: return view.GetType().Name;
            }
        }

        static string Mark(CompoundButton box)
        {
            return box.Checked ? "[x]" : "[ ]";
        }

        /// <summary>The visible texts of a list row, joined.</summary>
        static string Texts(View row)
        {
            if (row.Visibility != ViewStates.Visible) return "";
            var own = row is CheckBox box ? box.Text + " " + Mark(box) : (row as TextView)?.Text;
            var parts = new[] { own }.Concat(row.Children.Select(Texts)).Where(t => !string.IsNullOrEmpty(t));
            return string.Join(" ", parts);
        }

        static void Render(View view, StringBuilder screen, string indent)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            var container = view.GetType() == typeof(LinearLayout);
            if (!container || view.Id != 0)
            {
                screen.Append(indent).Append(IdName(view.Id)).Append(' ').Append(Describe(view));
                if (!view.Enabled) screen.Append(" (disabled)");
                screen.AppendLine();
            }
            if (view is ListView list)
            {
                var rows = list.Rows();
                for (var i = 0; i < rows.Count; i++) screen.Append(indent).Append("  [").Append(i).Append("] ").AppendLine(Texts(rows[i]));
            }
            else if (!(view is AdapterView))
            {
                foreach (var child in view.Children) Render(child, screen, indent + (container ? "" : "  "));
            }
        }

        static string Screen()
        {
            var screen = new StringBuilder();
            var top = Top;
            var state = InBackground ? " (app in background)" : Foreign != null ? " (" + Foreign + ")" : "";
            screen.Append("==== ").Append(top == null ? "(app closed)" : top.GetType().Name + " \"" + top.Title + "\"").AppendLine(state);
            if (top != null && !InBackground && Foreign == null)
            {
                Render(top.Window.Title, screen, "  ");
                Render(top.Window.Content, screen, "  ");
                foreach (var dialog in top.Dialogs)
                {
                    var alert = dialog as AlertDialog;
                    screen.Append("  dialog \"").Append(dialog.Title).Append("\": ").Append(alert?.Message);
                    foreach (var button in alert?.Buttons.Select(b => b.Key) ?? Enumerable.Empty<string>()) screen.Append(" [").Append(button).Append(']');
                    screen.AppendLine();
                    Render(dialog.Content, screen, "    ");
                }
                if (_menu != null)
                {
                    screen.Append(_contextMenu ? "  context menu:" : "  menu:");
                    foreach (var item in _menu.Items) screen.Append(" [").Append(item.Title).Append(']');
                    screen.AppendLine();
                }
            }
            return screen.Append("====").ToString();
        }

        static void PrintScreenIfChanged()
        {
            var screen = Screen();
            if (screen == _lastScreen) return;
            _lastScreen = screen;
            Console.WriteLine(screen);
        }

        /// <summary>The N-th visible view of that id name: in the open dialog first, else the screen.</summary>
        static View Find(string name, int index = 0)
        {
            var id = Resources.IdOf("id", name);
            var dialog = Top?.Dialogs.LastOrDefault();
            if (dialog != null && dialog.Content == null) throw new CommandException("a dialog is open");
            var root = dialog != null ? new[] { dialog.Content } : new[] { Top?.Window.Title, Top?.Window.Content };
            var view = root.Where(r => r != null).SelectMany(r => r.FindAll(id)).Where(IsShown).ElementAtOrDefault(index);
            if (view == null) throw new CommandException("no view " + name);
            return view;
        }

        static bool IsShown(View view)
        {
            for (; view != null; view = view.Parent)
                if (view.Visibility != ViewStates.Visible) return false;
            return true;
        }

        static void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                var command = line.Trim();
                if (command == "quit") break;
                if (command.Length > 0) Post(() => Execute(command));
            }
            Environment.Exit(0);
        }

        static void Execute(string command)
        {
            var words = command.Split(' ', 3);
            var arg = words.Length > 1 ? words[1] : null;
            var rest = words.Length > 2 ? words[2] : null;
            var number = int.TryParse(rest, out var n) ? n : 0;
            try
            {
                if (Top == null && words[0] != "network" && words[0] != "notify") throw new CommandException("no screen");
                switch (words[0])
                {
                    case "click":
                        var view = Find(arg, number);
                        if (view.Enabled) view.PerformClick();
                        break;
                    // Replaces the whole text of any TextView, even one that is disabled or not
                    // editable; on Android a user can type only into an enabled EditText.
                    case "type": ((TextView)Find(arg)).Text = rest ?? ""; break;
                    // Toggles the box even when it is disabled, where Android ignores a tap on a
                    // disabled CheckBox.
                    case "check": var box = (CompoundButton)Find(arg, number); box.Checked = !box.Checked; break;
                    // Sets the position even on a disabled Spinner, which an Android user can't
                    // open, and takes any number, where on Android a user can pick only a listed
                    // item.
                    case "select": ((Spinner)Find(arg)).SelectedItemPosition = number; break;
                    case "item":
                        var list = (AdapterView)Find(arg);
                        if (list.Enabled) list.PerformItemClick(number);
                        break;
                    case "hold":
                        var held = (AdapterView)Find(arg);
                        var info = new AdapterView.AdapterContextMenuInfo(number);
                        _menu = new Menu();
                        _contextMenu = true;
                        if (held.HasContextMenu) Top.OnCreateContextMenu(_menu, held, info);
                        _menu.Items.ForEach(i => i.MenuInfo = info);
                        if (_menu.Items.Count == 0) _menu = null;
                        break;
                    case "menu": Menu(command.Length > 5 ? command.Substring(5) : null); break;
                    case "dialog": Dialog(command.Substring(7)); break;
                    case "back": Back(); break;
                    case "pick": Pick(command.Substring(5)); break;
                    case "notify": TapNotification(); break;
                    case "network": Network = arg; break;
                    default: throw new CommandException("unknown command " + words[0]);
                }
            }
            catch (CommandException e)
            {
                Console.WriteLine("[console] " + e.Message);
            }
        }

        static void Menu(string title)
        {
            if (title == null)
            {
                OpenOptionsMenu(Top);
                return;
            }
            if (_menu == null) OpenOptionsMenu(Top);
            var menu = _menu;
            var context = _contextMenu;
            _menu = null;
            var item = menu.Items.FirstOrDefault(i => string.Equals(i.Title, title, StringComparison.OrdinalIgnoreCase) || IdName(i.ItemId) == title);
            if (item == null) throw new CommandException("no menu item " + title);
            if (context) Top.OnContextItemSelected(item);
            else Top.OnMenuItemSelected(0, item);
        }

        static void Dialog(string text)
        {
            var dialog = Top.Dialogs.OfType<AlertDialog>().LastOrDefault(d => d.Buttons.Any(b => string.Equals(b.Key, text, StringComparison.OrdinalIgnoreCase)));
            if (dialog == null) throw new CommandException("no dialog button " + text);
            var index = dialog.Buttons.FindIndex(b => string.Equals(b.Key, text, StringComparison.OrdinalIgnoreCase));
            dialog.Buttons[index].Value?.Invoke(dialog, new DialogClickEventArgs(-1 - index));
            DismissDialog(dialog);
        }

        static void Back()
        {
            if (Foreign != null)
            {
                Return(null);
                return;
            }
            // An app in the background gets no key: Back brings it to the front, its dialogs open.
            if (InBackground)
            {
                InBackground = false;
                return;
            }
            if (_menu != null)
            {
                _menu = null;
                return;
            }
            var dialog = Top?.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable) DismissDialog(dialog);
                return;
            }
            Top?.OnBackPressed();
        }

        /// <summary>Answers the other app that waits: a file for the chooser or the camera, a contact.</summary>
        static void Pick(string answer)
        {
            var waiting = Waiting ?? throw new CommandException("nothing waits for pick");
            var data = new Intent();
            if (waiting.App == "contacts")
            {
                var contact = Contacts().FirstOrDefault(c => c[1] == answer || c[2] == answer) ?? throw new CommandException("no contact " + answer);
                data.Data = Android.Net.Uri.Parse(Android.Provider.ContactsContract.CommonDataKinds.Email.ContentUri + "/" + contact[0]);
            }
            else
            {
                if (!File.Exists(answer)) throw new CommandException("no file " + answer);
                var target = answer;
                if (waiting.App == "camera")
                {
                    target = waiting.Intent.Extras.TryGetValue(Android.Provider.MediaStore.ExtraOutput, out var output)
                        ? ((Android.Net.Uri)output).Path
                        : Path.Combine(Dir, "DCIM", "Camera", "VID_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + Path.GetExtension(answer));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(answer, target, true);
                }
                data.Data = Android.Net.Uri.FromFile(new Java.IO.File(target));
            }
            Return(data);
        }
    }
}
