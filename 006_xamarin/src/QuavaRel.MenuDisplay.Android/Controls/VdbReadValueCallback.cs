using System;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.DiagnosticApp.Core.Services.Action;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Receives a polled vardb value (min, max or red zone of a gauge) and hands it to ValueReceived
    /// </summary>
    public class VdbReadValueCallback : IUpdaterFromAction
    {
        public Action<ResultItem, UpdateCounter> ValueReceived { get; set; }

        public void Update(ResultItem x, UpdateCounter counter)
        {
            ValueReceived?.Invoke(x, counter);
        }
    }
}
