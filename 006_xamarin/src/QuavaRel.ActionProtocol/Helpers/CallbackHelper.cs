/*
 * Forwards one update item, or the final result list, to a result callback, and does nothing when
 * the callback is null.
 */
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Callback;

namespace QuavaRel.ActionProtocol.Helpers
{
    internal class CallbackHelper
    {
        public static void SafeInvokeUpdateCallback(IResultCallback callback, ResultItem param)
        {
            callback?.Update(param);
        }

        public static void SafeInvokeDoneCallback(IResultCallback callback, List<ResultItem> param)
        {
            callback?.Done(param);
        }

    }
}
