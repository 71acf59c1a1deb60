// Part of the stand-in for Android.Content.Intent: where the started activity's result goes (StartActivityForResult).
using System;

namespace Android.Content
{
	public partial class Intent
	{
		internal Action<int, Intent> ResultTo;
	}
}
