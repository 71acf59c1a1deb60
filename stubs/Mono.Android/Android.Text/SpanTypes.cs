// Stand-in for Android.Text.SpanTypes.
namespace Android.Text
{
	public enum SpanTypes
	{
		ExclusiveExclusive = 33,
		InclusiveExclusive = 17,
		InclusiveInclusive = 18,
	}
}
