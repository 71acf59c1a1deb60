// The Device (the phone stand-in): starts an app on the Mono.Android host, runs the console commands of the README on its
// UI thread, waits until the app is idle (UI queue empty, no HTTP request in flight) and prints the screen.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidHost;

namespace Device
{
    public sealed partial class Phone : IDisposable
    {
        private Phone()
        {
        }

        // Starts an app known by name ("hc24") or the app assembly at a path; server (optional) is given to the app as
        // its setting; reset wipes the app's data first (a fresh install); beforeLaunch runs after the Application
        // object is created, before the launcher activity.
        public static Phone Start(string app, string server = null, string dataDir = null, bool reset = false, Action beforeLaunch = null)
        {
            Assembly assembly;
            AppEntry entry = null;
            if (Apps.Known.TryGetValue(app, out entry))
                assembly = Assembly.Load(entry.Assembly);
            else
                assembly = Assembly.LoadFrom(Path.GetFullPath(app));
            dataDir ??= Path.Combine(Path.GetTempPath(), "device", assembly.GetName().Name);
            if (reset && Directory.Exists(dataDir))
                Directory.Delete(dataDir, true);
            if (server != null)
            {
                if (entry?.UseServer == null)
                    throw new ArgumentException($"The Device does not know how to give {app} a server");
                entry.UseServer(dataDir, server);
            }
            else
                entry?.NoServer?.Invoke(dataDir);
            return Start(assembly, dataDir, beforeLaunch);
        }

        public static Phone Start(Assembly app, string dataDir, Action beforeLaunch = null)
        {
            HttpActivity.Listen();
            ClearHomeScreen();
            heldFinger = null;
            Host.Start(app, dataDir, beforeLaunch);
            var phone = new Phone();
            phone.Settle(StartQuietMilliseconds);
            return phone;
        }

        // A tap on a push notification: its intent (to the given activity, else the app's launcher activity, with the
        // notification's extras) is started; returns the screen after it.
        public string OpenNotification(Action<Android.Content.Intent> putExtras, Type activity = null)
        {
            Host.Ui.Send(() =>
            {
                var intent = new Android.Content.Intent(Host.App, activity ?? Host.Launcher);
                putExtras(intent);
                Host.StartActivity(Host.App, intent);
            });
            Settle();
            return Screen();
        }

        // Runs one command and returns the screen after it.
        public string Run(string command)
        {
            var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return Screen();
            string error = null;
            if (words.Length == 1 && words[0] == "widget")
                return WidgetScreen();
            if (words[0] == "wait")
                Thread.Sleep(int.Parse(words[1]));
            else if (words[0] != "screen")
            {
                try
                {
                    Host.Ui.Send(() => Execute(words));
                }
                catch (Exception e)
                {
                    error = "?? " + (e is TargetInvocationException t ? t.InnerException : e).Message;
                    if (Environment.GetEnvironmentVariable("HOST_LOG") != null) Console.Error.WriteLine(e);
                }
            }
            Settle();
            var screen = Screen();
            return error == null ? screen : error + Environment.NewLine + screen;
        }

        public string Screen()
        {
            string text = null;
            Host.Ui.Send(() => text = ScreenPrinter.Print());
            return text;
        }

        // How long the app must stay quiet (UI queue empty, no HTTP request in flight, no queued background work) to be
        // taken as idle; background work that has not reached the network yet gets this long to do so.
        public static int QuietMilliseconds { get; set; } = 400;

        // The same at start, when the app's first background work also loads and compiles its code.
        public static int StartQuietMilliseconds { get; set; } = 1500;

        // Waits until the app is idle (at most 20 s).
        public void Settle() => Settle(QuietMilliseconds);

        private void Settle(int quietMilliseconds)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 20000)
            {
                if (!Quiet())
                {
                    Thread.Sleep(10);
                    continue;
                }
                var processed = Host.Ui.Processed;
                Thread.Sleep(quietMilliseconds);
                if (Quiet() && Host.Ui.Processed == processed)
                    return;
            }
        }

        private static bool Quiet() => Host.Ui.IsIdle && HttpActivity.InFlight == 0 && ThreadPool.PendingWorkItemCount == 0;

        // The finger `touch` holds on a view (and its x), lifted at the next command.
        private static (View view, float x)? heldFinger;

        private static void Execute(string[] words)
        {
            var activity = Host.Top ?? throw new InvalidOperationException("No app is running");
            if (heldFinger is (View held, float heldX))
            {
                heldFinger = null;
                held.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, heldX, 250));
            }
            switch (words[0])
            {
                case "tap":
                {
                    var args = words.Length > 2 ? words[2].Split(' ') : new string[0];
                    var view = Find(words[1]);
                    if (args.Length > 0 && view is ListView list)
                    {
                        var row = int.Parse(args[0]);
                        if (args.Length > 1)
                            Click(FindIn(list.GetChildAt(row), args[1]));
                        else if (!list.PerformItemClick(row))
                            throw new InvalidOperationException($"Row {row} of {words[1]} does not react");
                    }
                    else if (args.Length > 0 && view is AdapterView spinner)
                        spinner.PerformItemClick(null, int.Parse(args[0]), int.Parse(args[0]));
                    else if (args.Length > 0 && view is ViewGroup group)
                    {
                        // item N of another item view (a recycler view's row, a tab of a tab row)
                        var item = group.GetChildAt(int.Parse(args[0]));
                        Click(args.Length > 1 ? FindIn(item, args[1]) : item);
                    }
                    else
                        Click(view);
                    break;
                }
                case "longtap":
                {
                    var view = Find(words[1]);
                    if (words.Length > 2 && view is ListView list)
                    {
                        var row = int.Parse(words[2]);
                        list.PerformItemLongClick(list.GetChildAt(row), row, row);
                    }
                    else if (words.Length > 2 && view is ViewGroup rows)
                    {
                        // row N of a recycler view
                        if (!rows.GetChildAt(int.Parse(words[2])).PerformLongClick())
                            throw new InvalidOperationException($"Row {words[2]} of {words[1]} does not react to a long press");
                    }
                    else if (!view.PerformLongClick())
                        throw new InvalidOperationException($"{words[1]} does not react to a long press");
                    break;
                }
                case "type":
                {
                    // `type LISTID N ID TEXT` types into the view ID of row N of a list.
                    var view = Find(words[1]);
                    var text = words.Length > 2 ? words[2] : string.Empty;
                    if (view is ListView list)
                    {
                        var args = text.Split(' ', 3);
                        view = FindIn(list.GetChildAt(int.Parse(args[0])), args[1]);
                        text = args.Length > 2 ? args[2] : string.Empty;
                    }
                    if (view is SearchView search)
                        search.SetQuery(text, false);
                    else if (view is SeekBar seek)
                        seek.Progress = int.Parse(text);
                    else if (view is DatePicker picker)
                    {
                        var date = DateTime.ParseExact(text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                        picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    }
                    else
                        ((TextView)view).Text = text;
                    break;
                }
                case "done":
                    // the keyboard's Done key in field ID
                    ((TextView)Find(words[1])).OnEditorAction(Android.Views.InputMethods.ImeAction.Done);
                    break;
                case "check":
                    Click(Find(words[1]));
                    break;
                case "menu":
                {
                    var menu = (AndroidHost.Menu)activity.OptionsMenu;
                    // An item by its id name, or by its number (items the app adds in code with its own ids)
                    var id = words[1] == "home" ? Android.Resource.Id.Home : int.TryParse(words[1], out var number) ? number : Host.Resources.Id("id", words[1]);
                    // an action mode (multi-select) covers the action bar: its items first
                    if (activity is AndroidX.AppCompat.App.AppCompatActivity { ActionMode: { } mode } && mode.Menu.FindItem(id) is { IsVisible: true } modeItem)
                    {
                        mode.Click(modeItem);
                        break;
                    }
                    var item = menu?.FindItem(id) ?? (id == Android.Resource.Id.Home ? new AndroidHost.MenuItem(id, "home") : null);
                    if (item == null || !item.IsVisible || !item.IsEnabled)
                        throw new InvalidOperationException($"No menu item {words[1]} on the screen");
                    activity.OnOptionsItemSelected(item);
                    break;
                }
                case "dialog":
                {
                    var dialog = JavaSide.Screen.OpenDialog ?? throw new InvalidOperationException("No dialog is open");
                    if (dialog is JavaSide.MaterialDialogs.MaterialDialog material)
                    {
                        // a material dialog (the library's Java side): a button, or item N of its list
                        if (int.TryParse(words[1], out var index))
                            material.Choose(index);
                        else
                            material.Press(words[1]);
                    }
                    else if (dialog is AlertDialog alert && words[1] is "positive" or "negative" or "neutral")
                        alert.Press(words[1] == "positive" ? -1 : words[1] == "negative" ? -2 : -3);
                    else if (dialog is Dialog d && int.TryParse(words[1], out var n) && Descendants(d.ContentView).OfType<ListView>().FirstOrDefault() is ListView list)
                        list.PerformItemClick(n);
                    else
                        throw new InvalidOperationException($"The dialog has no {words[1]}");
                    break;
                }
                case "tab":
                    // `tab N`: the action bar's navigation tab N
                    activity.ActionBar.Tabs[int.Parse(words[1])].Select();
                    break;
                case "back":
                    if (JavaSide.Screen.OpenDialog is JavaSide.MaterialDialogs.MaterialDialog openMaterial)
                        openMaterial.Cancel();
                    else if (JavaSide.Screen.OpenDialog is Dialog open)
                    {
                        if (open.Cancelable)
                            open.Cancel();
                    }
                    else
                        Host.Back();
                    break;
                case "touch":
                {
                    // `touch ID X`: a finger put down on the view (or the first view inside it that takes touches) at x = X
                    // (px, y in its middle) and held there until the next command lifts it.
                    var view = Descendants(Find(words[1])).FirstOrDefault(v => v.HandlesTouch) ?? Find(words[1]);
                    var x = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                    view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, 250));
                    view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, x, 250));
                    heldFinger = (view, x);
                    break;
                }
                case "alarm":
                {
                    // the clock reaches the next alarm: its broadcast is delivered to its receiver
                    var alarm = Android.App.AlarmManager.Alarms.OrderBy(a => a.time).FirstOrDefault();
                    if (alarm.operation?.Intent?.ComponentType == null)
                        throw new InvalidOperationException("No alarm is set");
                    Android.App.AlarmManager.Alarms.Remove(alarm);
                    var receiver = (Android.Content.BroadcastReceiver)Activator.CreateInstance(alarm.operation.Intent.ComponentType);
                    receiver.OnReceive(Host.App, alarm.operation.Intent);
                    break;
                }
                case "notification":
                {
                    // the notification N in the shade tapped: its intent starts
                    var id = int.Parse(words[1]);
                    if (!Android.App.NotificationManager.Posted.TryGetValue(id, out var posted))
                        throw new InvalidOperationException($"No notification {id}");
                    Android.App.NotificationManager.Posted.Remove(id);
                    Host.StartActivity(Host.App, posted.ContentIntent.Intent);
                    break;
                }
                case "time":
                {
                    // the open time picker set to HH:MM (then `dialog positive`)
                    var picker = JavaSide.Screen.OpenDialog as TimePickerDialog ?? throw new InvalidOperationException("No time picker is open");
                    var parts = words[1].Split(':');
                    picker.Hour = int.Parse(parts[0]);
                    picker.Minute = int.Parse(parts[1]);
                    break;
                }
                case "home":
                    Host.Home();
                    break;
                case "reopen":
                    Host.Reopen();
                    break;
                case "rotate":
                    // the phone turned to landscape (or back): the top activity is created again
                    Host.Rotate();
                    break;
                case "swipe":
                {
                    // `swipe ID left|right`, or `swipe LISTID N left|right` on row N: a finger down, moved 400 px, up.
                    var args = words.Length > 2 ? words[2].Split(' ') : new string[0];
                    var view = Find(words[1]);
                    var row = args.Length > 1 ? int.Parse(args[0]) : 0;
                    var left = args[args.Length - 1] == "left";
                    float x = left ? 450 : 50, y = row * AbsListView.RowHeight + AbsListView.RowHeight / 2;
                    var handled = view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
                    view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, (x + (left ? 50 : 450)) / 2, y));
                    handled |= view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, left ? 50 : 450, y));
                    if (!handled)
                        throw new InvalidOperationException($"{words[1]} does not react to a swipe");
                    break;
                }
                case "widget":
                    Widget(words);
                    break;
                default:
                    throw new InvalidOperationException($"Unknown command {words[0]}");
            }
        }

        private static void Click(View view)
        {
            if (!view.Enabled)
                throw new InvalidOperationException("That view is disabled");
            // A view that handles touches itself (a touch listener or handler) takes the tap as a finger down and up.
            if (view.HandlesTouch)
            {
                view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
                view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0));
                return;
            }
            if (!view.PerformClick())
                throw new InvalidOperationException("That view does not react to a tap");
        }

        // A view by id name among what is shown: the open dialog first (it is modal), else the activity's views.
        private static View Find(string idName)
        {
            var root = JavaSide.Screen.OpenDialog is Dialog dialog ? dialog.ContentView
                : JavaSide.Screen.OpenDialog is JavaSide.MaterialDialogs.MaterialDialog { CustomView: View customView } ? customView : Host.Top.ContentView;
            if (root == Host.Top.ContentView && ScreenPrinter.ExpandedActionView(Host.Top) is View expanded
                && Descendants(expanded).Any(v => v.Id == Host.Resources.Id("id", idName)))
                root = expanded;
            if (root == Host.Top.ContentView && Host.Top is AndroidX.AppCompat.App.AppCompatActivity compat && compat.SupportActionBar.CustomView is View custom
                && Descendants(custom).Any(v => v.Id == Host.Resources.Id("id", idName)))
                root = custom;
            // a view of an action view of the options menu (a search box) when the screen has none
            var id = int.TryParse(idName, out var number) ? number : Host.Resources.Id("id", idName);
            if (Host.Top.OptionsMenu is AndroidHost.Menu menu && !Descendants(root).Any(v => v.Id == id && ScreenPrinter.IsShown(v))
                && menu.Items.Select(i => i.ActionView).FirstOrDefault(a => Descendants(a).Any(v => v.Id == id)) is View action)
                root = action;
            return FindIn(root, idName);
        }

        private static View FindIn(View root, string idName)
        {
            // A view by its id name, or by its number (views the app gives ids in code)
            var id = int.TryParse(idName, out var number) ? number : Host.Resources.Id("id", idName);
            var view = Descendants(root).FirstOrDefault(v => v.Id == id && ScreenPrinter.IsShown(v))
                ?? throw new InvalidOperationException($"{idName} is not on the screen");
            return view;
        }

        internal static System.Collections.Generic.IEnumerable<View> Descendants(View view)
        {
            if (view == null)
                yield break;
            yield return view;
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var d in Descendants(group.GetChildAt(i)))
                        yield return d;
        }

        public void Dispose() => Host.Stop();
    }
}
