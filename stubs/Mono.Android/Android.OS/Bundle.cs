// Stand-in for Android.OS.Bundle (Android host): saved state.
using System;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed partial class Bundle : Java.Lang.Object
	{
		readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object> ();

		public Bundle ()
		{
		}

		public int GetInt (string key, int defaultValue) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public string GetString (string key, string defaultValue) => values.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
	}
}
