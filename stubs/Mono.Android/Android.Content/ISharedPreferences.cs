// Stand-in for Android.Content.ISharedPreferences (Android host): a named key/value store of an app.
using System.Collections.Generic;

namespace Android.Content
{
	public partial interface ISharedPreferences
	{
		IDictionary<string, object> All { get; }
		bool Contains (string key);
		ISharedPreferencesEditor Edit ();
		bool GetBoolean (string key, bool defValue);
		float GetFloat (string key, float defValue);
		int GetInt (string key, int defValue);
		long GetLong (string key, long defValue);
		string GetString (string key, string defValue);
	}
}
