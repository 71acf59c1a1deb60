// Stand-in for Android.App.Fragment (Android host, the framework fragment): a part of an activity's screen, with the
// lifecycle its FragmentManager gives it.
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : Java.Lang.Object
	{
		public Fragment ()
		{
		}

		public Activity Activity { get; internal set; }
		public View View { get; internal set; }
		public string Tag { get; internal set; }
		public Bundle Arguments { get; set; }
		public bool RetainInstance { get; set; }
		public bool IsAdded => Activity != null;
		public bool IsRemoving { get; internal set; }
		public bool IsVisible => IsAdded && !IsRemoving;
		public bool IsResumed { get; private set; }
		public Fragment TargetFragment { get; private set; }
		public int TargetRequestCode { get; private set; }
		public Android.Content.Res.Resources Resources => Activity?.Resources ?? Android.Content.Res.Resources.Instance;
		// Set when a transaction adds the fragment (before the transaction runs), as Android does.
		internal FragmentManager Manager { get; set; }
		public FragmentManager FragmentManager => Activity?.FragmentManager ?? Manager;
		internal int ContainerId { get; set; }
		internal string PendingTag { get; set; }
		internal (int container, string tag)? Removed { get; set; }

		public void SetTargetFragment (Fragment fragment, int requestCode)
		{
			TargetFragment = fragment;
			TargetRequestCode = requestCode;
		}

		public virtual void OnAttach (Activity activity) { }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated (View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }

		public void StartActivity (Android.Content.Intent intent) => Activity.StartActivity (intent);

		// Added: attach and create, then its view goes into the container (if any), then start and resume.
		internal virtual void PerformAdd (Activity activity, ViewGroup container)
		{
			Activity = activity;
			IsRemoving = false;
			OnAttach (activity);
			OnCreate (null);
			View = OnCreateView (activity.LayoutInflater, container, null);
			if (View != null) {
				container?.AddView (View);
				OnViewCreated (View, null);
			}
			OnActivityCreated (null);
			OnStart ();
			IsResumed = true;
			OnResume ();
		}

		internal virtual void PerformRemove (ViewGroup container)
		{
			IsRemoving = true;
			if (IsResumed) {
				IsResumed = false;
				OnPause ();
				OnStop ();
			}
			if (View != null) {
				container?.RemoveView (View);
				OnDestroyView ();
				View = null;
			}
			if (Activity != null) {
				OnDestroy ();
				OnDetach ();
				Activity = null;
			}
		}
	}
}
