// Stand-in for AndroidX.Lifecycle.LifecycleRegistry (AndroidX): a lifecycle whose state its owner moves.
using System;
using Android.Runtime;

namespace AndroidX.Lifecycle
{
	[Register ("androidx/lifecycle/LifecycleRegistry", DoNotGenerateAcw = true)]
	public partial class LifecycleRegistry : Lifecycle
	{
		State currentState = State.Initialized;

		public override State CurrentState => currentState;

		public virtual void SetCurrentState (State state)
		{
			currentState = state;
		}
	}
}
