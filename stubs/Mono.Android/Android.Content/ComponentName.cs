// Stand-in for Android.Content.ComponentName.
namespace Android.Content
{
	public partial class ComponentName : Java.Lang.Object
	{
		public ComponentName (Context context, System.Type type)
		{
			Type = type;
			ClassName = type.FullName;
		}

		public ComponentName (Context context, Java.Lang.Class cls)
		{
			ClassName = cls?.Name;
		}

		public ComponentName (Context context, string cls)
		{
			ClassName = cls;
		}

		public ComponentName (string package, string cls)
		{
			ClassName = cls;
		}

		public System.Type Type { get; }
		public string ClassName { get; }
	}
}
