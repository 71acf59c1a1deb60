// Part of the stand-in for Android.Views.IViewParent: the parent's own parent.
namespace Android.Views
{
	public partial interface IViewParent
	{
		IViewParent Parent { get; }
	}
}
