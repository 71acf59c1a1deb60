// Stand-in for Java.Lang.Runnable: an action as a Java runnable.
using System;

namespace Java.Lang
{
	public sealed partial class Runnable : Object, IRunnable
	{
		readonly Action handler;

		public Runnable (Action handler)
		{
			this.handler = handler;
		}

		public void Run () => handler ();
	}
}
