using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.ResultItems;

namespace QuavaRel.ActionProtocol.Callback
{
    /// <summary>
    /// Used for callback after all responses of the request arrive
    /// </summary>
    public interface IResultCallback
    {
        /// <summary>
        /// Call back after all responses are recived
        /// </summary>
        /// <param name="data">List of data response, in the order of the request</param>
        void Done(List<ResultItem> data);
        /// <summary>
        /// Call after one response is recived
        /// </summary>
        /// <param name="data">Data response, in the order of the request</param>
        void Update(ResultItem data);
    }
}
