// Java side of com.garlatix.materialdialogs.callbacks.DialogCallbackExtKt (material-dialogs 3.x): lifecycle callbacks.
using System.Collections.Generic;

namespace JavaSide.MaterialDialogs
{
	[JavaClass ("com/garlatix/materialdialogs/callbacks/DialogCallbackExtKt")]
	public static class DialogCallbackExtKt
	{
		public static MaterialDialog onPreShow (MaterialDialog d, object callback) => d.On ("preShow", callback);
		public static MaterialDialog onShow (MaterialDialog d, object callback) => d.On ("show", callback);
		public static MaterialDialog onDismiss (MaterialDialog d, object callback) => d.On ("dismiss", callback);
		public static MaterialDialog onCancel (MaterialDialog d, object callback) => d.On ("cancel", callback);

		public static void invokeAll (IList<object> callbacks, MaterialDialog d)
		{
			foreach (var callback in callbacks)
				Vm.Call (null, callback, "invoke", "(Ljava/lang/Object;)Ljava/lang/Object;", d);
		}
	}
}
