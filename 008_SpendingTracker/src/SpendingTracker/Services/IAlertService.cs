/*
 * AlertAction pairs a button label with its action; cancel marks actions that do not finish the
 * activity when goBack is set.
 */
using System;

namespace SpendingTracker.Services
{
	public class AlertAction
	{
		public string name;
		public Action action;
		public bool cancel;

		/// <summary>
		/// Actions built this way are not cancel actions.
		/// </summary>
		public AlertAction(string name, Action action) : this(name, action, false)
		{
		}
		public AlertAction(string name, Action action, bool cancel)
		{
			this.name = name;
			this.action = action;
			this.cancel = cancel;
		}
	}
}
