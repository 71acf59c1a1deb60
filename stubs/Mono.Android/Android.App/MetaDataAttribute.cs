// Stand-in for Android.App.MetaDataAttribute (manifest meta-data).
using System;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed partial class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute (string name)
		{
			Name = name;
		}

		public string Name { get; }
		public string Value { get; set; }
		public string Resource { get; set; }
	}
}
