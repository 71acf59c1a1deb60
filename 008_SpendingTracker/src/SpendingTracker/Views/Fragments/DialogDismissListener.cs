/*
 * Wraps a .NET Action as a Kotlin one-argument function; Invoke ignores its argument, runs the
 * action and returns null.
 */
using System;
using Android.Content;
using Android.Runtime;
using Kotlin.Jvm.Functions;
using Kotlin;
using Object = Java.Lang.Object;

namespace SpendingTracker.Views
{
	class DialogDismissListener: Object, IFunction1
	{
		Action action;

		public DialogDismissListener(Action action)
		{
			this.action = action;
		}

		public Object Invoke (Object p0)
		{
			action.Invoke ();

			return null;
		}
	}
}
