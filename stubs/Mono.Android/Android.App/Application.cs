// Stand-in for Android.App.Application (Android host): the app object.
using System;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public partial class Application : Android.Content.ContextWrapper
	{
		static Android.Content.Context context;

		public Application ()
		{
		}

		// The app's Application object (set by the host when it starts the app; a plain one until then).
		public static Android.Content.Context Context {
			get => context ??= new Application ();
			set => context = value;
		}

		public virtual void OnCreate ()
		{
		}

		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig)
		{
		}

		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
