// Part of the Android host stand-in: a view that says on the screen print what it shows (e.g. a chart, which is not drawn).
namespace AndroidHost
{
	public interface IPrintable
	{
		string PrintText { get; }
	}
}
