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

		public void PutInt (string key, int value) => values [key] = value;
		public void PutBoolean (string key, bool value) => values [key] = value;
		public void PutString (string key, string value) => values [key] = value;
		public int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public bool GetBoolean (string key, bool defaultValue = false) => values.TryGetValue (key, out var v) && v is bool b ? b : defaultValue;
		public string GetString (string key) => values.TryGetValue (key, out var v) ? v as string : null;
		public string GetString (string key, string defaultValue) => values.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
	}
}
