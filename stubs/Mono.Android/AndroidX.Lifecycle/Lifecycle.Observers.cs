// Part of the stand-in for AndroidX.Lifecycle.Lifecycle: observers, and the events as method attributes
// ([Lifecycle.Event.OnStart] etc., as the Xamarin binding has them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AndroidX.Lifecycle
{
	public abstract partial class Lifecycle
	{
		protected readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver> ();

		public virtual void AddObserver (ILifecycleObserver observer)
		{
			if (!observers.Contains (observer))
				observers.Add (observer);
		}

		public virtual void RemoveObserver (ILifecycleObserver observer) => observers.Remove (observer);

		// Calls each observer's methods marked with the event's attribute.
		protected void Dispatch (Type attribute)
		{
			foreach (var observer in observers.ToList ())
				foreach (var method in observer.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (method.GetCustomAttribute (attribute) != null)
						method.Invoke (observer, null);
		}

		public sealed partial class Event : Java.Lang.Object
		{
			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnCreateAttribute : Attribute { }

			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnStartAttribute : Attribute { }

			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnResumeAttribute : Attribute { }

			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnPauseAttribute : Attribute { }

			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnStopAttribute : Attribute { }

			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnDestroyAttribute : Attribute { }
		}
	}
}
