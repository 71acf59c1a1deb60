// Java side of com.dalvidex.DalvidexTip (Dalvidex SDK): a tip about a location shown over an activity. Headless:
// show tells the listener willShow, dismiss tells it didHide.
namespace JavaSide.Dalvidex
{
	[JavaClass ("com/dalvidex/DalvidexTip", "com/dalvidex/internal/BaseDalvidexTip")]
	public sealed class DalvidexTip : JBean
	{
		const string ListenerSig = "(Lcom/dalvidex/DalvidexTip;)V";
		object listener;

		public DalvidexTip (object activity, object locationContext)
		{
			this ["activity"] = activity;
			this ["mLocationContext"] = locationContext;
		}

		public DalvidexTip (object activity, object locationContext, object viewGroup) : this (activity, locationContext) => this ["viewGroup"] = viewGroup;
		public DalvidexTip (object activity, object locationContext, int offset) : this (activity, locationContext) => this ["offset"] = offset;
		public DalvidexTip (object activity, object locationContext, DalvidexTipStyle style) : this (activity, locationContext) => this ["style"] = style;
		public DalvidexTip (object activity, object locationContext, object viewGroup, DalvidexTipStyle style) : this (activity, locationContext, style) => this ["viewGroup"] = viewGroup;
		public DalvidexTip (object activity, object locationContext, int offset, DalvidexTipStyle style) : this (activity, locationContext, style) => this ["offset"] = offset;

		public bool IsShowing { get; private set; }

		public object getContext () => this ["mLocationContext"];

		public void show (bool animate) => show (animate, null);

		public void show (bool animate, object tipListener)
		{
			listener = tipListener;
			if (listener != null)
				Vm.Call (null, listener, "willShow", ListenerSig, this);
			IsShowing = true;
		}

		public void dismiss (bool animate)
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			if (listener != null)
				Vm.Call (null, listener, "didHide", ListenerSig, this);
		}
	}
}
