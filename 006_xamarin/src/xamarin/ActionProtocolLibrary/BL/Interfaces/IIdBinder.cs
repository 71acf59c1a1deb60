/*
 * Maps message ids to request ids, exposed as a list, and can be cleared.
 */
using System.Collections.Generic;

namespace QuavaRel.ActionProtocol.BL.Interfaces
{
    internal interface IIdBinder
    {
        List<int> MessageIdToRequestId { get; }
        void SetMessageIdToRequestId(int messageId, int requestId);
        void ClearData();
    }
}
