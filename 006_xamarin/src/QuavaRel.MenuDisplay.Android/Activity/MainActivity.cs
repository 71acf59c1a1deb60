using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;

namespace QuavaRel.DiagnosticApp.Android
{
	[Activity(Label = "MiConnect", MainLauncher = true, Icon = "@drawable/ic_launcher", Theme = "@style/CaldazaAppTheme")]
	public class MainActivity : Activity, IIpUpdater
	{
		private const string _tagProfiles = "profiles";

		public static bool ShowLanguageChangedToast { get; set; }

		private TextView _txtIp;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// Until a profile is chosen the app works in the no-profile mode
			if (ProfileManager.Instance.ActiveProfile == null)
				ProfileManager.Instance.SetNonProfileMode();

			SetContentView(Resource.Layout.Activity1);

			_txtIp = FindViewById<TextView>(Resource.Id.activity1_txt_ip);

			FindViewById<Button>(Resource.Id.activity1_btn_login_menu).Click += (sender, e) => OpenTab(0);
			FindViewById<Button>(Resource.Id.activity1_btn_login_chart).Click += (sender, e) => OpenTab(1);
			FindViewById<Button>(Resource.Id.activity1_btn_login_operation).Click += (sender, e) => OpenTab(2);
			FindViewById<Button>(Resource.Id.activity1_btn_open_webui).Click += WebUiClick;

			if (FragmentManager.FindFragmentByTag(_tagProfiles) == null)
			{
				FragmentManager.BeginTransaction().Add(Resource.Id.activity1_fragment_profiles, new ProfileManagerFragment(), _tagProfiles).Commit();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			AppContext.CheckCurrentLanguage();

			if (ShowLanguageChangedToast)
			{
				ShowLanguageChangedToast = false;
				Toast.MakeText(this, Resource.String.LanguageChangedMessage.GetResourceString(), ToastLength.Long).Show();
			}

			UpdateIp();
		}

		private void OpenTab(int tab)
		{
			if (ProfileManager.Instance.ActiveProfile == null)
				return;

			var intent = new Intent(this, typeof(TabBarActivity));
			intent.PutExtra("extraTab", tab);
			StartActivity(intent);
		}

		private void WebUiClick(object sender, EventArgs e)
		{
			var profile = ProfileManager.Instance.ActiveProfile;
			if (profile == null)
				return;

			StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("http://" + profile.Ip)));
		}

		public void UpdateIp()
		{
			if (_txtIp == null)
				return;

			var profile = ProfileManager.Instance.ActiveProfile;
			_txtIp.Text = profile == null ? string.Empty : profile.Ip;
		}
	}
}
