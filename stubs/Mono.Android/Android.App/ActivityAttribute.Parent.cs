// Part of the stand-in for Android.App.ActivityAttribute: the manifest's parent activity, exported flag, soft input
// mode and handled configuration changes.
using System;

namespace Android.App
{
	public sealed partial class ActivityAttribute
	{
		public Type ParentActivity { get; set; }
	}
}
