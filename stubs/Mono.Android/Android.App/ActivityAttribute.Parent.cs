// Part of the stand-in for Android.App.ActivityAttribute: the manifest's parent activity, exported flag, soft input
// mode and handled configuration changes.
using System;

namespace Android.App
{
	public sealed partial class ActivityAttribute
	{
		public Type ParentActivity { get; set; }
		public bool Exported { get; set; }
		public Android.Views.SoftInput WindowSoftInputMode { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}
}
