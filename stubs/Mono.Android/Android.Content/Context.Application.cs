// Part of the stand-in for Android.Content.Context: the application's context.
namespace Android.Content
{
	public abstract partial class Context
	{
		public virtual Context ApplicationContext => Android.App.Application.Context;
	}
}
