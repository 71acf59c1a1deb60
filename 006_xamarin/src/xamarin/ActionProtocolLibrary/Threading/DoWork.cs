/*
 * Delegates for work taking zero to five arguments; their type parameters are contravariant, so a
 * DoWork<object> can stand in for a DoWork<string>.
 */
namespace QuavaRel.ActionProtocol.Threading
{
    internal delegate void DoWork();

    internal delegate void DoWork<in T>(T data);

    internal delegate void DoWork<in V, in T>(V data, T data1);

    internal delegate void DoWork<in V, in T, in Z>(V data, T data1, Z data2);

    internal delegate void DoWork<in V, in T, in Z, in ZZ>(V data, T data1, Z data2, ZZ data3);

    internal delegate void DoWork<in V, in T, in Z, in ZZ, in ZZZ>(V data, T data1, Z data2, ZZ data3, ZZZ data4);
}
