// The Device's screen print (README): the activity's title (and its action bar menu), then each visible view indented
// as `Type id "text"` (value, [x] checked state, list rows), then the open dialog, then interstitial ads shown, toasts and
// intents sent outside the app since the last print. Layout containers without an id are not printed; their children are.
using System.Linq;
using System.Text;
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidHost;

namespace Device
{
    public static class ScreenPrinter
    {
        private static int printedAds;

        public static string Print()
        {
            var text = new StringBuilder();
            var activity = Host.Top;
            if (activity == null)
                text.AppendLine("(no activity: the app has ended)");
            else
            {
                var bar = activity.ActionBar;
                text.AppendLine("== " + (bar.IsShowing && bar.Title != null ? bar.Title : activity.Title) + " ==");
                if (bar.IsShowing && activity.OptionsMenu is AndroidHost.Menu menu)
                {
                    var items = menu.Items.Where(i => i.IsVisible).Select(i => $"{Host.Resources.Name(i.ItemId)} \"{i.TitleFormatted}\"");
                    if (bar.DisplayHomeAsUpEnabled)
                        items = new[] { "home" }.Concat(items);
                    text.AppendLine("menu: " + string.Join(", ", items));
                    // an action view always shown in the bar (a search box); an expanded one is printed below
                    foreach (var action in menu.Items.Where(i => i.IsVisible && i.ActionView != null && !i.IsActionViewExpanded))
                        PrintView(text, action.ActionView, 1);
                }
                if (bar.IsShowing && bar.NavigationMode == Android.App.ActionBarNavigationMode.Tabs)
                    text.AppendLine("tabs: " + string.Join(", ", bar.Tabs.Select(t => t == bar.SelectedTab ? $"[{t.Text}]" : t.Text)));
                // an action mode (multi-select) over the action bar, an expanded action view (a search field) in it
                if (activity is AndroidX.AppCompat.App.AppCompatActivity { ActionMode: { } mode })
                    text.AppendLine($"action mode \"{mode.Title}\": " + string.Join(", ", ((AndroidHost.Menu)mode.Menu).Items.Where(i => i.IsVisible).Select(i => $"{Host.Resources.Name(i.ItemId)} \"{i.TitleFormatted}\"")));
                PrintView(text, ExpandedActionView(activity), 0);
                if (activity is AndroidX.AppCompat.App.AppCompatActivity compat && compat.SupportActionBar.CustomView is View custom)
                    PrintView(text, custom, 0);
                PrintView(text, activity.ContentView, 0);
            }
            var dialog = JavaSide.Screen.OpenDialog;
            if (dialog != null)
            {
                text.AppendLine("-- dialog --");
                if (dialog is Dialog d)
                {
                    if (d.TitleText != null)
                        text.AppendLine($"title \"{d.TitleText}\"");
                    if (d is AlertDialog a && a.Message != null)
                        text.AppendLine($"message \"{a.Message}\"");
                    PrintView(text, d.ContentView, 0);
                    if (d is AlertDialog b)
                    {
                        var buttons = new[] { ("positive", b.PositiveButton), ("negative", b.NegativeButton), ("neutral", b.NeutralButton) }
                            .Where(p => p.Item2 != null).Select(p => $"[{p.Item1} \"{p.Item2.Value.text}\"]");
                        if (buttons.Any())
                            text.AppendLine(string.Join(" ", buttons));
                    }
                }
                else if (dialog is JavaSide.MaterialDialogs.MaterialDialog material)
                {
                    if (material.Title != null)
                        text.AppendLine($"title \"{material.Title}\"");
                    if (material.Message != null)
                        text.AppendLine($"message \"{material.Message}\"");
                    if (material.Items != null)
                        for (var i = 0; i < material.Items.Count; i++)
                            text.AppendLine($"[{i}]{(i == material.CheckedIndex && material.SingleChoice ? " (checked)" : "")} \"{material.Items[i]}\"");
                    if (material.Colors != null)
                        text.AppendLine("colours: " + string.Join(" ", material.Colors.Select((c, i) => $"[{i}]{(c == material.CheckedColor ? "*" : "")}#{c:x8}")));
                    if (material.CustomView is View custom)
                        PrintView(text, custom, 0);
                    if (material.Buttons.Count > 0)
                        text.AppendLine(string.Join(" ", material.Buttons.Select(b => $"[{b.Key} \"{b.Value}\"]")));
                }
                else
                    text.AppendLine(dialog.ToString());
            }
            // interstitial ads shown since the last print (no ad content)
            printedAds = System.Math.Min(printedAds, Android.Gms.Ads.Interstitial.InterstitialAd.Shown.Count);
            for (; printedAds < Android.Gms.Ads.Interstitial.InterstitialAd.Shown.Count; printedAds++)
                text.AppendLine("interstitial ad shown");
            foreach (var toast in Host.Toasts)
                text.AppendLine($"toast \"{toast}\"");
            Host.Toasts.Clear();
            foreach (var posted in Android.App.NotificationManager.Posted)
                text.AppendLine($"notification {posted.Key} \"{posted.Value.Title}\" \"{posted.Value.Text}\"");
            foreach (var intent in Host.ExternalIntents)
            {
                // A chooser shows the intent it offers; a send intent shows its text.
                var shown = intent.GetIntentExtra(Android.Content.Intent.ExtraIntent) ?? intent;
                // an e-mail also shows its addressee and subject
                var mail = shown.GetStringArrayExtra(Android.Content.Intent.ExtraEmail) is string[] to ? $" to {string.Join(",", to)} \"{shown.GetStringExtra(Android.Content.Intent.ExtraSubject)}\"" : "";
                text.AppendLine($"intent {shown.Action}{mail} \"{(shown.Data != null ? shown.Data.ToString() : shown.GetStringExtra(Android.Content.Intent.ExtraText) ?? shown.GetParcelableExtra(Android.Content.Intent.ExtraStream)?.ToString())?.Replace("\n", "\\n")}\"");
            }
            Host.ExternalIntents.Clear();
            var crash = Host.Ui.Crash;
            if (crash != null)
            {
                text.AppendLine($"!! crash: {crash.GetType().Name}: {crash.Message}");
                Host.Ui.Crash = null;
            }
            return text.ToString();
        }

        public static View ExpandedActionView(Activity activity) =>
            (activity.OptionsMenu as AndroidHost.Menu)?.Items.FirstOrDefault(i => i.IsActionViewExpanded && i.IsVisible)?.ActionView;

        public static bool IsShown(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.Visibility != ViewStates.Visible)
                    return false;
            return true;
        }

        private static void PrintView(StringBuilder text, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            var name = view.Id != 0 ? Host.Resources.Name(view.Id) : null;
            var line = view.GetType().Name + (name != null ? " " + name : string.Empty);
            var hasContent = name != null;
            if (view is TextView textView)
            {
                var value = (textView.InputType & InputTypes.TextVariationPassword) != 0 ? new string('*', textView.Text.Length) : textView.Text;
                line += $" \"{value.Replace("\n", "\\n")}\"";
                hasContent |= value.Length > 0;
            }
            if (view is IPrintable printable)
            {
                line += $" \"{printable.PrintText}\"";
                hasContent = true;
            }
            if (view is CompoundButton button)
                line += button.Checked ? " [x]" : " [ ]";
            if (view is SeekBar seek)
                line += $" {seek.Progress}";
            if (!view.Enabled)
                line += " (disabled)";
            if (hasContent || view is not ViewGroup)
            {
                text.Append(' ', depth * 2).AppendLine(line);
                depth++;
            }
            if (view is ListView list)
            {
                for (var i = 0; i < list.ChildCount; i++)
                {
                    var checkedMark = list.CheckedItemPosition == i ? " (checked)" : string.Empty;
                    text.Append(' ', depth * 2).AppendLine($"[{i}]{checkedMark}");
                    PrintView(text, list.GetChildAt(i), depth + 1);
                }
                return;
            }
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    PrintView(text, group.GetChildAt(i), depth);
        }
    }
}
