/*
 * A two-way outcome, Succeed 0 and Failed 1, that ILoginAccountCallback.Result receives.
 */
namespace QuavaRel.MenuProtocol.Threading
{
	public enum ResultEnum
	{
		Succeed = 0,
		Failed = 1
	}
}
