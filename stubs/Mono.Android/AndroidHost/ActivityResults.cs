// Part of the Android host stand-in: starting an activity for a result.
using System;
using Android.App;
using Android.Content;

namespace AndroidHost
{
	public static class ActivityResults
	{
		public static void Start (Activity from, Intent intent, Action<int, Intent> result)
		{
			intent.ResultTo = (code, data) => Host.Ui.Post (() => result (code, data));
			from.StartActivity (intent);
		}
	}
}
