// Stand-in for AndroidX.Lifecycle.Lifecycle (AndroidX): the lifecycle state of an owner (an activity, the app process).
using System;
using Android.Runtime;

namespace AndroidX.Lifecycle
{
	[Register ("androidx/lifecycle/Lifecycle", DoNotGenerateAcw = true)]
	public abstract partial class Lifecycle : Java.Lang.Object
	{
		protected Lifecycle ()
		{
		}

		public abstract State CurrentState { get; }

		[Register ("androidx/lifecycle/Lifecycle$State", DoNotGenerateAcw = true)]
		public sealed partial class State : Java.Lang.Object
		{
			readonly int ordinal;
			readonly string name;

			State (int ordinal, string name)
			{
				this.ordinal = ordinal;
				this.name = name;
			}

			public static State Destroyed { get; } = new State (0, "DESTROYED");
			public static State Initialized { get; } = new State (1, "INITIALIZED");
			public static State Created { get; } = new State (2, "CREATED");
			public static State Started { get; } = new State (3, "STARTED");
			public static State Resumed { get; } = new State (4, "RESUMED");

			public bool IsAtLeast (State state) => ordinal >= state.ordinal;

			public override string ToString () => name;
		}
	}
}
