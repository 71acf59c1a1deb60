// Part of the Android host stand-in: what the screen shows besides the activity's views (the open dialog: a C#
// Android.App.Dialog, or the Java-side model of a library dialog such as JavaSide.MaterialDialogs.JMaterialDialog).
// Dialogs stack: OpenDialog is the topmost; setting it shows one on top, setting null closes the topmost.
using System.Collections.Generic;
using System.Linq;

namespace JavaSide
{
	public static class Screen
	{
		static readonly List<object> dialogs = new List<object> ();

		public static object OpenDialog {
			get { lock (dialogs) return dialogs.LastOrDefault (); }
			set {
				lock (dialogs) {
					if (value == null) {
						if (dialogs.Count > 0)
							dialogs.RemoveAt (dialogs.Count - 1);
						return;
					}
					dialogs.Remove (value);
					dialogs.Add (value);
				}
			}
		}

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
			lock (dialogs) dialogs.RemoveAll (d => d is Android.App.Dialog dialog && dialog.Context == context);
		}

		public static void Clear ()
		{
			lock (dialogs) dialogs.Clear ();
		}
	}
}
