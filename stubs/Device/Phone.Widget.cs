// The Device's home screen with the app's widgets: `widget add` places the app's widget (the home screen opens the
// app's widget configure activity for it, as a launcher does), `widget` prints each placed widget's views (the texts
// of its RemoteViews, hidden views, values set on views, views that react to a tap), `widget tap ID` taps view ID of
// the last placed widget (its pending intent is sent).
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using AndroidHost;

namespace Device
{
    public sealed partial class Phone
    {
        private static void Widget(string[] words)
        {
            var manager = AppWidgetManager.GetInstance(Host.App);
            if (words.Length > 1 && words[1] == "add")
            {
                var id = manager.Placed.Count == 0 ? 1 : manager.Placed.Max() + 1;
                manager.Placed.Add(id);
                var configure = Host.Launcher.Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>()
                    .Any(f => f.Actions.Contains("android.appwidget.action.APPWIDGET_CONFIGURE")))
                    ?? throw new InvalidOperationException("The app has no widget configure activity");
                var intent = new Intent(Host.App, configure);
                intent.PutExtra(AppWidgetManager.ExtraAppwidgetId, id);
                Host.StartActivity(Host.App, intent);
            }
            else if (words.Length > 2 && words[1] == "tap")
            {
                if (manager.Placed.Count == 0 || !manager.Views.TryGetValue(manager.Placed.Last(), out var views)
                    || !views.Clicks.TryGetValue(Host.Resources.Id("id", words[2]), out var pending))
                    throw new InvalidOperationException($"No widget view {words[2]} reacts to a tap");
                Host.StartActivity(Host.App, pending.Intent);
            }
            else
                throw new InvalidOperationException("widget add | widget | widget tap ID");
        }

        // A phone started anew has no widgets on its home screen.
        private static void ClearHomeScreen()
        {
            var manager = AppWidgetManager.GetInstance(null);
            manager.Placed.Clear();
            manager.Views.Clear();
        }

        private static string WidgetScreen()
        {
            var text = new StringBuilder("== home screen ==" + Environment.NewLine);
            Host.Ui.Send(() =>
            {
                var manager = AppWidgetManager.GetInstance(Host.App);
                foreach (var id in manager.Placed)
                {
                    if (!manager.Views.TryGetValue(id, out var views))
                    {
                        text.AppendLine($"widget {id} (not drawn yet)");
                        continue;
                    }
                    text.AppendLine($"widget {id} ({Host.Resources.Name(views.LayoutId)})");
                    foreach (var pair in views.Texts)
                        text.AppendLine($"  {Host.Resources.Name(pair.Key)} \"{pair.Value}\"");
                    foreach (var pair in views.Values)
                        text.AppendLine($"  {Host.Resources.Name(pair.Key)} {pair.Value}");
                    var gone = views.Visibility.Where(v => v.Value != ViewStates.Visible).Select(v => Host.Resources.Name(v.Key));
                    if (gone.Any())
                        text.AppendLine("  hidden: " + string.Join(", ", gone));
                    if (views.Clicks.Count > 0)
                        text.AppendLine("  taps: " + string.Join(", ", views.Clicks.Keys.Select(Host.Resources.Name)));
                }
            });
            return text.ToString();
        }
    }
}
