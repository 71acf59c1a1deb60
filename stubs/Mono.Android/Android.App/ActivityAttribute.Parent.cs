// Part of the stand-in for Android.App.ActivityAttribute: the manifest's parent activity and other attributes.
using System;

namespace Android.App
{
	public sealed partial class ActivityAttribute
	{
		public Type ParentActivity { get; set; }
	}
}
