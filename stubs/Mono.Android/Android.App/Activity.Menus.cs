// Part of the stand-in for Android.App.Activity: the options menu is made again when the shown fragments change
// (their menu items join the activity's, as on Android).
namespace Android.App
{
	public partial class Activity
	{
		internal void FragmentsChanged ()
		{
			if (menu == null || IsFinishing)
				return;
			menu = new AndroidHost.Menu ();
			if (OnCreateOptionsMenu (menu))
				OnPrepareOptionsMenu (menu);
		}
	}
}
