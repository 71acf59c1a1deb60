// Part of the stand-in for Android.App.Activity: focus, theme, transitions, external files and key mode.
using Android.Content;
using Android.Views;

namespace Android.App
{
	public partial class Activity
	{
		public View CurrentFocus => FindFocus (ContentView) ?? FindFocus ((menu as AndroidHost.Menu)?.Items.Find (i => i.IsActionViewExpanded)?.ActionView);
		public Android.Content.Res.Resources.Theme Theme { get; } = new Android.Content.Res.Resources.Theme ();

		public void OverrideActivityTransition (OverrideTransition overrideType, int enterAnim, int exitAnim) { }
		public void OverridePendingTransition (int enterAnim, int exitAnim) { }
		public void SetDefaultKeyMode (DefaultKey mode) { }

		static View FindFocus (View view)
		{
			if (view == null)
				return null;
			if (view.HasFocus)
				return view;
			if (view is ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					if (FindFocus (group.GetChildAt (i)) is View found)
						return found;
			return null;
		}
	}
}
