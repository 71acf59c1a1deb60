// Stand-in for AndroidX.Work.WorkerParameters (androidx.work).
namespace AndroidX.Work
{
	public partial class WorkerParameters : Java.Lang.Object
	{
		internal WorkerParameters (Data inputData)
		{
			InputData = inputData;
		}

		internal Data InputData { get; }
	}
}
