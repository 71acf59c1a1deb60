// Stand-in for Android.Widget.ISpinnerAdapter.
namespace Android.Widget
{
	public partial interface ISpinnerAdapter : IAdapter
	{
	}
}
