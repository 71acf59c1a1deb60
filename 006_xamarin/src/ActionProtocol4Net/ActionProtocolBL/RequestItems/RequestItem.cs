using System;
using System.Collections.Generic;
using QuavaRel.ActionProtocol.BL.Interfaces;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.ActionProtocol.Helpers;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{

    /// <summary>
    /// <para>
    /// RequestItem class contains all the data related 
    /// to the current operation towards the controller.
    /// It contains operation id, which will be
    /// back every time when the callback function is called.
    /// </para>
    /// <para>
    /// Specific request data object differs depending on the 
    /// specific RequestType.
    /// Example: Get a list of Tasks (namespace names) 
    /// TypeOfRequest = ListRequest and SpecificRequestData
    /// is a string which holds a filter.
    /// On the other hand:
    ///                  Get a variable DB (GetVardb)
    ///                  Set a variable DB (SetVardb)
    /// SpecificRequestData is a Variable Object which hods 
    ///                         data and field names
    /// </para>
    /// <para>
    /// TimeStamp field is needed tot deleted unacknowledged 
    /// requests (see PacketsManager class). Also user can
    /// specify a reqeust TIMEOUT (see ActionProtocolImpl class,
    /// how to do it)
    /// </para> 
    /// </summary>
    
    #region public class RequestItem

    public class RequestItem : IMessageIdReceiver
    {

        /// <summary>
        /// TimeStamp is taken here, so a request's age counts from when the item was built.
        /// </summary>
        public RequestItem(int id, RequestType typeOfRequest, IResultCallback callback, ISpecificRequestData specificRequestData,
            IRequestRemover remover)
        {
            _remover = remover;
            SpecificRequestData = specificRequestData;
            Id = id;
            TypeOfRequest = typeOfRequest;
            this.Callback = callback;
            TimeStamp = TimeHelper.GetCurrentTimeMs();
            Results = new List<ResultItem>();
            IdInRequestToMessageId = new List<int>();
        }


        // You can also store here some extra
        // arguments like ip, port, Varibale object etc. here
        public ISpecificRequestData SpecificRequestData { get; private set; }

        // Operation id
        public int Id { get; private set; }
        // Used to delete unacknowledged request -  action protocol 
        public long TimeStamp { get; set; }
        // Callback object that is passed by the user.

        // This object must implemnet the IResultCallback interface
        public IResultCallback Callback { get; private set; }
        // Type of the request. connect a new test DB
        // disconnect from the controller getVarDB to load variable DB etc.
        public RequestType TypeOfRequest { get; private set; }

        /// <summary>
        /// Guards Results so that adding and clearing from different threads do not interleave.
        /// </summary>
        private object _lockObj = new object();
        public List<ResultItem> Results { get; set; }
        public List<int> IdInRequestToMessageId { get; set; }

        public void SetSpecificRequestItem(ISpecificRequestData data)
        {
            SpecificRequestData = data;
        }

        internal void SetCallback(IResultCallback callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// Returns id + ......... so on
        /// </summary>       
        public override string ToString()
        {
            return String.Format("SpecificRequestData: {0}, Id: {1}, TimeStamp: {2}, Callback: {3}, TypeOfRequest: {4}",
                                 SpecificRequestData, Id, TimeStamp, Callback, TypeOfRequest);
        }


        /// <summary>
        /// May be called several times; every message id is appended and kept.
        /// </summary>
        public void SetId(int messageId)
        {
            IdInRequestToMessageId.Add(messageId);
        }

        /// <summary>
        /// Only GetVardb requests are cleared result by result; other types return without
        /// counting.
        /// </summary>
        public void ClearOneResult(ResultItem item)
        {
            // GetList and set data are one packet, we received this result and now we can clear it
            if (TypeOfRequest != RequestType.GetVardb)
                return;

            _clearCounter++;
            CheckIfCanBeCleared();
        }

        /// <summary>
        /// Reads the expected count from the names array on first use. The cast means this only
        /// works for GetVardb requests. With 3 names, clearing happens on the third counted result.
        /// </summary>
        public void CheckIfCanBeCleared()
        {
            if (_requestNumber == -1)
                _requestNumber = ((GetVarDBsRequestData) SpecificRequestData).Names.Length;
            if (_requestNumber == _clearCounter)
                ClearRequestData();   
        }

        /// <summary>
        /// Destroy object
        /// </summary>
        public void ClearRequestData()
        {
            // A null Results marks an item that is already cleared, so a second call returns
            // without calling the remover again.
            lock (_lockObj)
            {
                if (Results == null)
                    return;
                _requestNumber = 0;
                _clearCounter = 0;

                foreach (var result in Results)
                {
                    result.Clear();
                }
                Results = null;
                // The remover is called before its reference and the callback are dropped, so the
                // item keeps no references after removal.
                _remover.RemoveRequest(Id);
                _remover = null;
                Callback = null;
                Results = null;
            }
        }
        private int _clearCounter;
        /// <summary>
        /// -1 means the expected count has not been read yet.
        /// </summary>
        private int _requestNumber = -1;
        private IRequestRemover _remover;

        /// <summary>
        /// After ClearRequestData, Results is null and new items are dropped without error.
        /// </summary>
        public void AddResultItem(ResultItem item)
        {
            lock (_lockObj)
            {
                if(Results != null)
                    Results.Add(item);
            }
        }
    }

    #endregion public class RequestItem
}
