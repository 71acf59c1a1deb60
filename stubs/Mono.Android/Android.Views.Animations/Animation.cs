// Stand-in for Android.Views.Animations.Animation: a view animation from the app's resources (it ends at once).
using System;
using Android.Runtime;

namespace Android.Views.Animations
{
	[Register ("android/view/animation/Animation", DoNotGenerateAcw = true)]
	public partial class Animation : Java.Lang.Object
	{
		internal Animation (int resourceId)
		{
			ResourceId = resourceId;
		}

		public int ResourceId { get; }
	}
}
