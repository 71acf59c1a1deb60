// Stand-in for Android.Runtime.RaiseThrowableEventArgs (Mono.Android): an exception that reached the Java side.
using System;

namespace Android.Runtime
{
	public partial class RaiseThrowableEventArgs : EventArgs
	{
		public RaiseThrowableEventArgs (Exception e)
		{
			Exception = e;
		}

		public Exception Exception { get; }
		public bool Handled { get; set; }
	}
}
