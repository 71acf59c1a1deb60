// Part of the Android host stand-in: what the screen shows besides the activity's views (the open dialog: a C#
// Android.App.Dialog, or the Java-side model of a library dialog such as JavaSide.MaterialDialogs.JMaterialDialog).
// Dialogs stack: OpenDialog is the topmost of the top activity's; setting it shows one on top, setting null closes the topmost.
using System.Collections.Generic;
using System.Linq;

namespace JavaSide
{
	public static class Screen
	{
		static readonly List<object> dialogs = new List<object> ();

		public static object OpenDialog {
			get { lock (dialogs) return dialogs.LastOrDefault (d => !(Owner (d) is Android.App.Activity a) || a == AndroidHost.Host.Top || !AndroidHost.Host.Activities.Contains (a)); }
			set {
				lock (dialogs) {
					if (value == null) {
						dialogs.Remove (OpenDialog);
						return;
					}
					dialogs.Remove (value);
					dialogs.Add (value);
				}
			}
		}

		// A dialog belongs to the activity it was made in: it shows while that activity is on top.
		static object Owner (object dialog) => dialog is Android.App.Dialog d ? d.Context : (dialog as MaterialDialogs.MaterialDialog)?.WindowContext;

		public static bool IsOpen (object dialog)
		{
			lock (dialogs) return dialogs.Contains (dialog);
		}

		public static void Close (object dialog)
		{
			lock (dialogs) dialogs.Remove (dialog);
		}

		// An activity that finishes takes its dialogs with it.
		public static void CloseOwnedBy (Android.Content.Context context)
		{
			lock (dialogs) dialogs.RemoveAll (d => Owner (d) == context);
		}

		public static void Clear ()
		{
			lock (dialogs) dialogs.Clear ();
		}
	}
}
