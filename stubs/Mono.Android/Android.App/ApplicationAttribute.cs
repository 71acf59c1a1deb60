// Stand-in for Android.App.ApplicationAttribute: marks the app's Application class.
using System;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed partial class ApplicationAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public string Name { get; set; }
	}
}
