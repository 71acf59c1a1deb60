// Stand-in for AndroidX.Work.WorkRequest (androidx.work): the worker type, its input, tags and delay.
using System;
using System.Collections.Generic;

namespace AndroidX.Work
{
	public abstract partial class WorkRequest : Java.Lang.Object
	{
		internal Type WorkerType;
		internal Data InputData = new Data ();
		internal List<string> Tags = new List<string> ();
		internal TimeSpan InitialDelay;
	}
}
