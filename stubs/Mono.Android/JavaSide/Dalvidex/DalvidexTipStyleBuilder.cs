// Java side of com.dalvidex.DalvidexTipStyle$Builder (Dalvidex SDK): setX(v) fields (see JBean), build().
namespace JavaSide.Dalvidex
{
	[JavaClass ("com/dalvidex/DalvidexTipStyle$Builder")]
	public sealed class DalvidexTipStyleBuilder : JBean
	{
		public DalvidexTipStyleBuilder ()
		{
		}

		public DalvidexTipStyleBuilder (JBean style) : base (style)
		{
		}

		public DalvidexTipStyle build () => new DalvidexTipStyle (this);
	}
}
