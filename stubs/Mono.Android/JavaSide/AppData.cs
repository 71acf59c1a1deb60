// Part of the Android host stand-in: where an app's private data lives (Android: /data/data/<package>).
// A test or the Device stand-in may point it at a folder of its own before the app starts.
using System;
using System.IO;

namespace JavaSide
{
	public static class AppData
	{
		static string directory;

		public static string Directory {
			get => directory ??= Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "android-standin");
			set => directory = value;
		}
	}
}
