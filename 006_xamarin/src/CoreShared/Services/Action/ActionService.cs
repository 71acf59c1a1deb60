/*
 * Polls variable values over the action protocol on a timer and fans each returned value out to
 * the objects that asked for it. Callers register an IUpdaterFromAction under a name, keyed as
 * "VARDB." plus that name, in one of two dictionaries: one for charts and one for the operation
 * panel. StartRequestingChart or StartRequestingOperationPanel sets the mode and starts a single
 * shared timer. Each tick sends one GetVarDb request holding every key of the current mode's
 * dictionary, with this object as the result callback. Done maps each result back to its key and
 * hands it to every registered updater. Because the timer and the mode are shared, only one mode
 * polls at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuavaRel.ActionProtocol.BL;
using QuavaRel.ActionProtocol.BL.RequestItems;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Callback;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Singletons;
using Timer = System.Timers.Timer;
using QuavaRel.DiagnosticApp.CoreShared;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    public class ActionService : IResultCallback
    {
        /// <summary>
        /// One timer serves both modes. InitTimer creates it lazily and afterwards only changes its
        /// interval, so starting one mode replaces polling of the other.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Protocol instance built in the constructor and cleared by OnDestroy. Login, logout and
        /// polling all go through it, so none of them can run after OnDestroy.
        /// </summary>
        public ActionProtocolImpl ActionProtocol { get; private set; }
        public int RequestNumber { get; set; }
        /// <summary>
        /// Maps a key such as "VARDB.Speed" to the set of updaters waiting for that value. It stays
        /// null until the first chart registration, and on each chart tick its keys become the
        /// names sent in the request.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentHashSet<IUpdaterFromAction>> CurrentChartVardbRequests { get; private set; }
        /// <summary>
        /// The operation-panel counterpart of the chart map, with the same key format and lazy
        /// creation.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentHashSet<IUpdaterFromAction>> CurrentOperationPanelVardbRequests { get; private set; }
        /// <summary>
        /// Timer interval in milliseconds for chart polling. It starts at 1000 and can be changed
        /// at runtime through SetChartInterval.
        /// </summary>
        public int ChartInterval { get; set; }
        /// <summary>
        /// Operation-panel polling interval in milliseconds, chosen once in the constructor from
        /// the device power index.
        /// </summary>
        public int OperationPanelInterval { get; set; }

        private static readonly ActionService instance;
        /// <summary>
        /// Selects which dictionary a timer tick requests and which dictionary Done uses to
        /// dispatch results.
        /// </summary>
        public enum RequestingType { Chart, OperationPanel }
        public RequestingType TypeOfRequesting { get; set; }
        public static ActionService Instance
        {
            get
            {
                return instance;
            }
        }

        private ActionService()
        {
            ActionProtocol = new ActionProtocolImpl(new ActionLoger(), false);
            ChartInterval = 1000;

            // A higher power index gives faster polling: 0 gives 3600 ms, 1 gives 2300, 2 gives
            // 1900, 3 gives 1500 and 4 gives 1000. Any other value leaves OperationPanelInterval
            // at 0.
            var powerIndex = CommonSingleton.Instance.CommonInterface.GetDevicePowerIndex;
            
            switch (powerIndex)
            {
                    
                case 0:
                    OperationPanelInterval = 3600;
                    return;
                case 1:
                    OperationPanelInterval = 2300;
                    return;
                case 2:
                    OperationPanelInterval = 1900;
                    return;
                case 3:
                    OperationPanelInterval = 1500;
                    return;
                case 4:
                    OperationPanelInterval = 1000;
                    return;
                default:
                    return;
            }
        }
        /// <summary>
        /// The runtime runs this once, before the first use of Instance, so CommonSingleton must
        /// already be usable at that point because the instance constructor reads it.
        /// </summary>
        static ActionService()
        {
            instance = new ActionService();
        }

        /// <summary>
        /// Stores the new interval and, if the timer already exists, applies it to the live timer
        /// at once. If the timer does not exist yet, InitTimer picks the value up in chart mode.
        /// </summary>
        public void SetChartInterval(int s)
        {
            ChartInterval = s;
            if (_timer== null)
            {
                return;
            }
            _timer.Interval = ChartInterval;
        }

        /// <summary>
        /// Logs in with the active profile's credentials. With no active profile it returns without
        /// calling the callback. Null login, password or host values are sent as empty strings.
        /// </summary>
        public void LoginAction(ILoginCallback callback)
        {

            Profile profile = ProfileManager.Instance.ActiveProfile;

            if (profile == null)
            {
                return;
            }
            int port = Defines.DEFAULT_ACTION_PROTOCOL_PORT;
            // On failure TryParse writes 0 into port, so the default is assigned again. For
            // example, an ActionPort of "abc" or null yields the default protocol port.
            if (!int.TryParse(profile.ActionPort, out port)) port = Defines.DEFAULT_ACTION_PROTOCOL_PORT;

            ActionProtocol.PlainLogin(
                profile.ActionLogin ?? String.Empty,
                profile.ActionPassword ?? String.Empty,
                profile.Ip ?? String.Empty,
                port,
                callback,
                30000);
        }

        public void LogoutAction()
        {
            ActionProtocol.LogOut();
        }

        /// <summary>
        /// Runs on every timer tick. It sends all keys currently registered for the active mode in
        /// one request and passes this object as the callback, so results come back through Done. A
        /// tick with nothing registered sends nothing.
        /// </summary>
        private void ActionGetString()
        {
            switch (TypeOfRequesting)
            {
                case RequestingType.Chart:
                    if (CurrentChartVardbRequests == null || CurrentChartVardbRequests.Count == 0)
                    {
                        return;
                    }
                    // Keys stay in place after their last updater is removed, so their names are
                    // still requested until the dictionary is cleared.
                    ActionProtocol.GetVarDbRequest(CurrentChartVardbRequests.Select(item => item.Key).ToArray(), this);
                    break;
                case RequestingType.OperationPanel:
                    if (CurrentOperationPanelVardbRequests == null || CurrentOperationPanelVardbRequests.Count == 0)
                    {
                        return;
                    }
                    ActionProtocol.GetVarDbRequest(CurrentOperationPanelVardbRequests.Select(item => item.Key).ToArray(), this);
                    break;
            }
        }

        /// <summary>
        /// Result callback for the polling requests. Results that arrive while the timer is stopped
        /// are discarded. Dispatch follows the mode that is current when the result arrives, not
        /// the mode that was current when the request was sent.
        /// </summary>
        public void Done(List<ResultItem> dataItems)
        {
            if (!_timer.Enabled)
            {
                return;
            }
            RequestItem requestItem;
            switch (TypeOfRequesting)
            {
                case RequestingType.Chart:
                    if (CurrentChartVardbRequests == null || CurrentChartVardbRequests.Count == 0)
                    {
                        return;
                    }
                    // Every item is matched against the request found by the first item's
                    // RequestId, so dataItems must be non-empty and must belong to a single
                    // request.
                    requestItem = ActionProtocol.GetRequest(dataItems[0].RequestId);
                    if (requestItem == null)
                    {
                        return;
                    }
                    foreach (var dataItem in dataItems)
                    {
                        if (requestItem.TypeOfRequest == RequestType.GetVardb)
                        {
                            // The position of the item's MessageId in IdInRequestToMessageId is
                            // also its position in the request's Names. For example, Names
                            // ["VARDB.a", "VARDB.b"] with message ids [7, 9] maps MessageId 9 to
                            // index 1, which is "VARDB.b". That name is then looked up in the
                            // dictionary.
                            var index = requestItem.IdInRequestToMessageId.IndexOf(dataItem.MessageId);
                            if (index >= 0)
                            {
                                string varDb=null;
                                varDb = ((GetVarDBsRequestData) requestItem.SpecificRequestData).Names[index];
                                ConcurrentHashSet<IUpdaterFromAction> callbacks;
                                if (CurrentChartVardbRequests.TryGetValue(varDb, out callbacks))
                                {
                                    // The counter's goal is the number of updaters. Each updater
                                    // reports through Consumed, and the request's stored result is
                                    // cleared once all of them have reported.
                                    UpdateCounter updateCounter = new UpdateCounter(callbacks.Count(), requestItem);
                                    // Iterates over a copy, so registrations or removals on other
                                    // threads do not disturb this loop.
                                    foreach (var iUpdaterFromAction in callbacks.ToList())
                                    {
                                        iUpdaterFromAction.Update(dataItem, updateCounter);
                                    }
                                }
                                else
                                {
                                    // No updater set exists for this name, because the dictionary
                                    // was cleared after the request went out, so the result is
                                    // released straight away.
                                    requestItem.ClearOneResult(dataItem);
                                }
                            }        
                        }
                    }
                    break;
                case RequestingType.OperationPanel:

                    if (CurrentOperationPanelVardbRequests == null || CurrentOperationPanelVardbRequests.Count == 0)
                    {
                        return;
                    }
                    requestItem = ActionProtocol.GetRequest(dataItems[0].RequestId);
                    if (requestItem == null)
                    {
                        return;
                    }
                    foreach (var dataItem in dataItems)
                    {
                        if (requestItem.TypeOfRequest == RequestType.GetVardb)
                        {
                            var index = requestItem.IdInRequestToMessageId.IndexOf(dataItem.MessageId);
                            if (index >= 0)
                            {
                                string varDb = ((GetVarDBsRequestData)requestItem.SpecificRequestData).Names[index];
                                ConcurrentHashSet<IUpdaterFromAction> callbacks;
                                if (CurrentOperationPanelVardbRequests.TryGetValue(varDb, out callbacks))
                                {
                                    UpdateCounter updateCounter = new UpdateCounter(callbacks.Count(), requestItem);
                                    foreach (var iUpdaterFromAction in callbacks.ToList())
                                    {
                                        iUpdaterFromAction.Update(dataItem, updateCounter);
                                    }
                                }
                                else
                                {
                                    requestItem.ClearOneResult(dataItem);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// IResultCallback's single-item notification. Polling results in this class arrive only
        /// through Done.
        /// </summary>
        public void Update(ResultItem data)
        {
            
        }

        /// <summary>
        /// Registers an updater for a chart value. For example, "Speed" becomes the key
        /// "VARDB.Speed". The key's set is created on first use, and adding the same updater twice
        /// keeps one entry.
        /// </summary>
        public void GetChartVardbRequest(string request1, IUpdaterFromAction callback)
        {
            var key = "VARDB." + request1;
            if (CurrentChartVardbRequests == null)
            {
                CurrentChartVardbRequests = new ConcurrentDictionary<string, ConcurrentHashSet<IUpdaterFromAction>>();
            }
            CurrentChartVardbRequests.GetOrAdd(key, a1 => new ConcurrentHashSet<IUpdaterFromAction>()).Add(callback);
        }

        /// <summary>
        /// Removes only the updater and leaves the key and its set in place. An unknown key or a
        /// map that was never created is ignored.
        /// </summary>
        public void RemoveChartVardbRequest(string request1, IUpdaterFromAction callback)
        {
            var key = "VARDB." + request1;
            if (CurrentChartVardbRequests == null)
            {
                return;
            }
            if (!CurrentChartVardbRequests.ContainsKey(key))
            {
                return;
            }
            CurrentChartVardbRequests[key].Remove(callback);
        }

        /// <summary>
        /// Same as the chart registration, except that a null or empty name is ignored.
        /// </summary>
        public void GetOperationPanelVardbRequest(string request1, IUpdaterFromAction callback)
        {
            if (string.IsNullOrEmpty(request1))
            {
                return;
            }
            var key = "VARDB." + request1;
            if (CurrentOperationPanelVardbRequests == null)
            {
                CurrentOperationPanelVardbRequests = new ConcurrentDictionary<string, ConcurrentHashSet<IUpdaterFromAction>>();
            }
            CurrentOperationPanelVardbRequests.GetOrAdd(key, a1 => new ConcurrentHashSet<IUpdaterFromAction>()).Add(callback);
        }

        public void RemoveOperationPanelVardbRequest(string request1, IUpdaterFromAction callback)
        {
            if (string.IsNullOrEmpty(request1))
            {
                return;
            }
            var key = "VARDB." + request1;
            if (CurrentOperationPanelVardbRequests == null)
            {
                return;
            }
            if (!CurrentOperationPanelVardbRequests.ContainsKey(key))
            {
                return;
            }
            CurrentOperationPanelVardbRequests[key].Remove(callback);
        }

        /// <summary>
        /// Records the request number, switches to chart mode and starts or retunes the shared
        /// timer with ChartInterval.
        /// </summary>
        public void StartRequestingChart(int requestNumber)
        {
            RequestNumber = requestNumber;
            TypeOfRequesting = RequestingType.Chart;
            InitTimer();
        }

        /// <summary>
        /// Switches to operation-panel mode. Because the timer is shared, this also ends chart
        /// polling.
        /// </summary>
        public void StartRequestingOperationPanel()
        {
            TypeOfRequesting = RequestingType.OperationPanel;
            InitTimer();
        }

        /// <summary>
        /// The first call creates the timer and attaches the tick handler. Later calls only set the
        /// interval for the current mode, so the handler is never attached twice. The timer is
        /// started only if it is not already running.
        /// </summary>
        private void InitTimer()
        {
            var interval = (TypeOfRequesting == RequestingType.Chart) ? ChartInterval : OperationPanelInterval;
            if (_timer == null)
            {
                _timer = new Timer(interval);

                // System.Timers.Timer raises Elapsed on a thread-pool thread and repeats by
                // default, so requests go out from background threads at the chosen interval.
                _timer.Elapsed += (sender, args) =>
                {
                    ActionGetString();
                };
            }
            else
            {
                _timer.Interval = interval;
            }
            if (!_timer.Enabled)
            {
                _timer.Start();
            }
        }
        /// <summary>
        /// Stops only if chart mode is current, so a chart screen stopping late cannot halt
        /// operation-panel polling that has already taken over.
        /// </summary>
        public void StopRequestingChart()
        {
            if (TypeOfRequesting == RequestingType.Chart)
            {
                StopTimer();
            }
        }
        public void StopRequestingOperationPanel()
        {
            if (TypeOfRequesting == RequestingType.OperationPanel)
            {
                StopTimer();
            }
        }
        /// <summary>
        /// Stops the timer whatever the mode.
        /// </summary>
        public void StopRequetingAll()
        {
            StopTimer();
        }
        /// <summary>
        /// Stop keeps the timer for reuse by InitTimer. Once it is stopped, Done ignores any
        /// results still arriving.
        /// </summary>
        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }
        /// <summary>
        /// Removes every registration in both modes. The maps stay non-null, so later ticks find
        /// them empty and send nothing.
        /// </summary>
        public void ClearAllRequests()
        {
            ClearOperationPanelVardbRequests();
            ClearChartVardbRequests();
        }
        public void ClearOperationPanelVardbRequests()
        {
            if (CurrentOperationPanelVardbRequests != null)
            {
                CurrentOperationPanelVardbRequests.Clear();
            }
        }
        public void ClearChartVardbRequests() {
            if (CurrentChartVardbRequests != null)
            {
                CurrentChartVardbRequests.Clear();
            }
        }

        /// <summary>
        /// Disposes the timer and drops the protocol. The static instance is not rebuilt, so no
        /// other member that uses them may be called afterwards.
        /// </summary>
        public void OnDestroy()
        {
            if (_timer != null) _timer.Dispose();
            ActionProtocol = null;
        }
    }   
}
