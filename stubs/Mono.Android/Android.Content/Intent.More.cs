// Part of the stand-in for Android.Content.Intent: sharing extras and the chooser.
namespace Android.Content
{
	public partial class Intent
	{
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraStream = "android.intent.extra.STREAM";

		public Intent PutExtra (string name, string [] value) { extras [name] = value; return this; }
		public Intent PutExtra (string name, Android.OS.IParcelable value) { extras [name] = value; return this; }
		public Intent PutExtra (string name, Java.Lang.Object value) { extras [name] = value; return this; }
	}
}
