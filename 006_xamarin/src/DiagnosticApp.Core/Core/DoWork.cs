/*
 * Internal void callback types that take zero to four generic arguments and share their name with
 * IWorker.DoWork.
 */
namespace QuavaRel.MenuProtocol.Threading
{
	internal delegate void DoWork();

	internal delegate void DoWork<T>(T data);

	internal delegate void DoWork<V, T>(V data, T data1);

	internal delegate void DoWork<V, T, Z>(V data, T data1, Z data2);

	internal delegate void DoWork<V, T, Z, ZZ>(V data, T data1, Z data2, ZZ data3);
}
