/*
 * Counts the updaters that have consumed a shared result and clears the request's result once all
 * of them have.
 */
using System;
using System.Threading;
using QuavaRel.ActionProtocol.BL.RequestItems;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    public class UpdateCounter
    {
        private int _goal;
        private RequestItem _request;
        int counter;

        public UpdateCounter(int goal, RequestItem request)
        {
            _goal = goal;
            _request = request;
        }

        /// <summary>
        /// Example: with a goal of 2, the second call clears the result. A goal of 0 is never
        /// reached, because counting starts at 1.
        /// </summary>
        public void Consumed()
        {
            Interlocked.Increment(ref counter);
            if (counter == _goal)
            {
                _request.ClearOneResult(null);
            }
        }
    }
}
