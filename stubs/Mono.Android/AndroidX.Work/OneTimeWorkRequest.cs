// Stand-in for AndroidX.Work.OneTimeWorkRequest (androidx.work).
using System;

namespace AndroidX.Work
{
	public sealed partial class OneTimeWorkRequest : WorkRequest
	{
		public partial class Builder : Java.Lang.Object
		{
			readonly OneTimeWorkRequest request = new OneTimeWorkRequest ();

			public Builder (Type workerClass)
			{
				request.WorkerType = workerClass;
			}

			public Builder SetInputData (Data inputData) { request.InputData = inputData; return this; }
			public Builder AddTag (string tag) { request.Tags.Add (tag); return this; }
			public Builder SetInitialDelay (TimeSpan duration) { request.InitialDelay = duration; return this; }
			public OneTimeWorkRequest Build () => request;
		}
	}
}
