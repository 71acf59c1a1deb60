// Part of the stand-in for AndroidX.Lifecycle.LifecycleRegistry: moving the state raises the events between.
namespace AndroidX.Lifecycle
{
	public partial class LifecycleRegistry
	{
		internal void MoveTo (State state)
		{
			var was = CurrentState;
			SetCurrentState (state);
			if (!was.IsAtLeast (State.Created) && state.IsAtLeast (State.Created))
				Dispatch (typeof (Event.OnCreateAttribute));
			if (!was.IsAtLeast (State.Started) && state.IsAtLeast (State.Started))
				Dispatch (typeof (Event.OnStartAttribute));
			if (was.IsAtLeast (State.Started) && !state.IsAtLeast (State.Started))
				Dispatch (typeof (Event.OnStopAttribute));
		}
	}
}
