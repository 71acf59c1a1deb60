// Stand-in for Android.Content.Res.AssetManager: opens the app's assets, i.e. the files in its Assets/ folder
// (AssetManager.Folder, set by the host when it starts an app; by default Assets/ beside the program).
using System;
using System.IO;
using Android.Runtime;

namespace Android.Content.Res
{
	[Register ("android/content/res/AssetManager", DoNotGenerateAcw = true)]
	public sealed partial class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager ();

		AssetManager ()
		{
		}

		public static string Folder { get; set; } = Path.Combine (AppContext.BaseDirectory, "Assets");

		public Stream Open (string fileName) => File.OpenRead (Path.Combine (Folder, fileName));
	}
}
