using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android {
    /// <summary>
    /// About: app version and copyright, with the Help and web site buttons
    /// </summary>
    public class AboutDialog : DialogFragment {
        private const string HelpUrl = "https://www.caldaza.com/miconnect/help";
        private const string WebUrl = "https://www.caldaza.com";

        public AboutDialog()
        {
        }

        public static void StartHelp(Activity activity)
        {
            OpenUrl(activity, HelpUrl);
        }

        private static void OpenUrl(Activity activity, string url)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            activity.StartActivity(intent);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = Activity.LayoutInflater.Inflate(Resource.Layout.AboutDialog, null, false);
            view.FindViewById<TextView>(Resource.Id.about_txt_version).Text = AppContext.AppVersion;
            view.FindViewById<TextView>(Resource.Id.about_txt_copyright).Text = Resource.String.AboutCopyright.GetResourceString();
            view.FindViewById<Button>(Resource.Id.about_btn_help).Click += (sender, e) => StartHelp(Activity);
            view.FindViewById<Button>(Resource.Id.about_btn_www).Click += (sender, e) => OpenUrl(Activity, WebUrl);

            var builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(Resource.String.About.GetResourceString());
            builder.SetView(view);
            builder.SetNegativeButton(Resource.String.Close.GetResourceString(), (sender, e) => { });

            return builder.Create();
        }
    }
}
