// Stand-in for Java.Interop.IJavaPeerable (Java.Interop.dll): a managed peer of a Java object.
using System;

namespace Java.Interop
{
	public interface IJavaPeerable : IDisposable
	{
	}
}
