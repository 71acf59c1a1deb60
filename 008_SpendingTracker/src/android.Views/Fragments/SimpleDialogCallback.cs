/*
 * Adapts a .NET Action to a Kotlin one-argument function for dialog button callbacks; Invoke
 * ignores its argument, runs the action and returns null.
 */
using System;
using GarlaTix.MaterialDialogs;
using Kotlin;
using Kotlin.Jvm.Functions;
using Object= Java.Lang.Object;

namespace SpendingTracker.Views
{
	public class SimpleDialogCallback: Object, IFunction1
	{
		public Type type;
		public Action action;

		public SimpleDialogCallback(Action action, Type type = Type.Negative):base()
		{
			this.type = type;
			this.action = action;
		}

		public Object Invoke (Object p0)
		{
			action.Invoke ();

			return null;
		}

		public enum Type
		{
			Positive,
			Negative,
			Neutral
		}
	}
}
