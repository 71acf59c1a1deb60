/*
 * Holds the inputs of a list request: namespace, filter and the writer for follow-up messages,
 * each required to be non-null. It also has a ResponseIsRecieved flag that starts false.
 */
using System;
using QuavaRel.ActionProtocol.BL.Interfaces;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    internal class GetListRequestData : ISpecificRequestData
    {
        public GetListRequestData(string namespace1, string filter, IAdditionalMessageWriter additionalMessageWriter)
        {
            if (namespace1 == null)
                throw new NullReferenceException();
            Namespace = namespace1;
            // An empty filter passes; only null is rejected.
            if (filter == null)
                throw new NullReferenceException();
            Filter = filter;
            if (additionalMessageWriter == null)
                throw new NullReferenceException();
            AdditionalMessageWriter = additionalMessageWriter;
        }          
        public string Namespace { get; private set; }
        public string Filter { get; private set; }
        public bool ResponseIsRecieved { get; set; }
        public IAdditionalMessageWriter AdditionalMessageWriter { get; private set; }

    }
}
