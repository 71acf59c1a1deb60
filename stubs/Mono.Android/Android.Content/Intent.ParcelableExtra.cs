// Part of the stand-in for Android.Content.Intent: a parcelable extra (e.g. a shared file's content URI).
namespace Android.Content
{
	public partial class Intent
	{
		public Java.Lang.Object GetParcelableExtra (string name) => extras.TryGetValue (name, out var v) ? v as Java.Lang.Object : null;
	}
}
