// Stand-in for AndroidX.Lifecycle.ProcessLifecycleOwner (AndroidX): the lifecycle of the whole app process
// (started while one of its activities is visible).
using System;
using Android.Runtime;

namespace AndroidX.Lifecycle
{
	[Register ("androidx/lifecycle/ProcessLifecycleOwner", DoNotGenerateAcw = true)]
	public partial class ProcessLifecycleOwner : Java.Lang.Object
	{
		static readonly ProcessLifecycleOwner instance = new ProcessLifecycleOwner ();

		readonly LifecycleRegistry registry = new LifecycleRegistry ();

		ProcessLifecycleOwner ()
		{
		}

		public static ProcessLifecycleOwner Get () => instance;

		public Lifecycle Lifecycle => registry;
	}
}
