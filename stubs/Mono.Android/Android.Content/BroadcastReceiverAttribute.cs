// Stand-in for Android.Content.BroadcastReceiverAttribute (manifest receiver).
using System;

namespace Android.Content
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed partial class BroadcastReceiverAttribute : Attribute
	{
		public bool Exported { get; set; }
		public bool Enabled { get; set; } = true;
		public string Label { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
	}
}
