// Stand-in for Android.Content.ISharedPreferencesEditor (Android host): a batch of changes to shared preferences.
namespace Android.Content
{
	public partial interface ISharedPreferencesEditor
	{
		bool Commit ();
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor PutFloat (string key, float value);
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutLong (string key, long value);
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor Remove (string key);
	}
}
