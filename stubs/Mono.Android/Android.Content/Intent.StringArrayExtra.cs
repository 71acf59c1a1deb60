// Part of the stand-in for Android.Content.Intent: reading a string-array extra (an e-mail's addressees).
namespace Android.Content
{
	public partial class Intent
	{
		public string [] GetStringArrayExtra (string name) => extras.TryGetValue (name, out var v) ? v as string [] : null;
	}
}
