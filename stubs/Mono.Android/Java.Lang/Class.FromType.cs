// Part of the stand-in for Java.Lang.Class: the class object of a .NET type (by its full name).
namespace Java.Lang
{
	public sealed partial class Class
	{
		public static Class FromType (System.Type type) =>
			new Class (JavaSide.Vm.ToHandle (JavaSide.Vm.Class (type.FullName)), Android.Runtime.JniHandleOwnership.DoNotTransfer);
	}
}
