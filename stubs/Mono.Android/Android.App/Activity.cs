// Stand-in for Android.App.Activity (Android host): a screen. The host (AndroidHost.Host) creates it from an Intent and
// drives its lifecycle; its content is a plain view tree built by SetContentView from the app's layout.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public partial class Activity : Android.Views.ContextThemeWrapper
	{
		View content;
		string title;
		IMenu menu;
		bool stopped;
		FragmentManager fragments;

		public Activity ()
		{
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; private set; }
		public bool IsResumed { get; private set; }
		ActionBar actionBar;
		public ActionBar ActionBar => actionBar ??= new ActionBar { Owner = this };
		public bool IsChangingConfigurations => false;
		Window window;
		public Window Window => window ??= new Window { Activity = this };
		public IWindowManager WindowManager { get; } = new AndroidHost.WindowManager ();
		public ScreenOrientation RequestedOrientation { get; set; }
		public FragmentManager FragmentManager => fragments ??= new FragmentManager (this);
		public View ContentView => content;
		public IMenu OptionsMenu => menu;
		public virtual LayoutInflater LayoutInflater => new LayoutInflater (this);
		public MenuInflater MenuInflater => new MenuInflater ();

		public string Title {
			get => title ?? AndroidHost.Host.Resources?.Label;
			set => title = value;
		}

		public virtual void SetContentView (int layoutResID) => SetContentView (LayoutInflater.Inflate (layoutResID, null));

		public virtual void SetContentView (View view)
		{
			content = view;
		}

		public virtual View FindViewById (int id) => content?.FindViewById (id) ?? extraViews?.Select (v => v.FindViewById (id)).FirstOrDefault (v => v != null);

		System.Collections.Generic.List<View> extraViews;

		// Adds a view beside the content (kept in a list; the screen print shows the content).
		public void AddContentView (View view, ViewGroup.LayoutParams @params) => (extraViews ??= new System.Collections.Generic.List<View> ()).Add (view);

		public void OpenOptionsMenu () { }

		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		/// <summary>Runs the action on the UI thread (the main looper): now when already on it, else queued.</summary>
		public void RunOnUiThread (Action action)
		{
			var main = Android.OS.Looper.MainLooper;
			if (main.IsCurrentThread)
				action ();
			else
				main.Enqueue (action);
		}

		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			AndroidHost.Host.Finished (this);
			DeliverResult ();
		}

		// The options menu is built again (onCreateOptionsMenu, then onPrepareOptionsMenu).
		public void InvalidateOptionsMenu ()
		{
			if (menu == null)
				return;
			((AndroidHost.Menu) menu).Clear ();
			if (OnCreateOptionsMenu (menu))
				OnPrepareOptionsMenu (menu);
		}

		public void SetResult (Result resultCode) => SetResult (resultCode, null);

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnPostCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnRestart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnNewIntent (Intent intent) { }
		public virtual void OnBackPressed ()
		{
			if (fragments != null && fragments.BackStackEntryCount > 0)
				fragments.PopBackStack ();
			else
				Finish ();
		}
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;
		public virtual bool OnPrepareOptionsMenu (IMenu menu) => true;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual bool OnKeyDown (Keycode keyCode, KeyEvent e) => false;

		internal void PerformCreate (Intent intent)
		{
			Intent = intent;
			OnCreate (null);
			if (IsFinishing)
				return;
			OnStart ();
			AndroidHost.ProcessLifecycle.Started (this);
			OnPostCreate (null);
			PerformResume ();
		}

		bool attachedToWindow;

		internal void PerformResume ()
		{
			IsResumed = true;
			OnResume ();
			if (!attachedToWindow && !IsFinishing) {
				attachedToWindow = true;
				OnAttachedToWindow ();
			}
			if (menu == null && !IsFinishing) {
				menu = new AndroidHost.Menu ();
				if (OnCreateOptionsMenu (menu))
					OnPrepareOptionsMenu (menu);
			}
		}

		internal void PerformRestart ()
		{
			stopped = false;
			OnRestart ();
			OnStart ();
			AndroidHost.ProcessLifecycle.Started (this);
			PerformResume ();
		}

		internal void DeliverNewIntent (Intent intent)
		{
			OnNewIntent (intent);
			if (!IsResumed)
				PerformResume ();
		}

		internal void PerformPause ()
		{
			if (!IsResumed)
				return;
			IsResumed = false;
			OnPause ();
		}

		internal void PerformStop ()
		{
			if (IsDestroyed || stopped)
				return;
			stopped = true;
			OnStop ();
			AndroidHost.ProcessLifecycle.Stopped (this);
		}

		internal void PerformDestroy ()
		{
			if (IsDestroyed)
				return;
			IsDestroyed = true;
			OnDestroy ();
			fragments?.DestroyAll ();
		}
	}
}
