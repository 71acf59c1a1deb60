// Java side of com.dalvidex.DalvidexTipStyle (the Dalvidex location-tips SDK): a tip's look, made by its Builder.
namespace JavaSide.Dalvidex
{
	[JavaClass ("com/dalvidex/DalvidexTipStyle")]
	public sealed class DalvidexTipStyle : JBean
	{
		public DalvidexTipStyle (JBean builder) : base (builder)
		{
		}

		public static DalvidexTipStyleBuilder newBuilder () => new DalvidexTipStyleBuilder ();

		public DalvidexTipStyleBuilder toBuilder () => new DalvidexTipStyleBuilder (this);
	}
}
