// Stand-in for Android.Content.FileCreationMode (Android host): how openFileOutput opens a private file.
namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
		Append = 32768
	}
}
