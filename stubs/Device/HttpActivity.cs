// Counts the app's HTTP requests in flight (HttpClient's diagnostic events), so that the Device waits for the answers
// before it prints the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Device
{
    public sealed class HttpActivity : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private static int _inFlight;
        private static int _started;

        public static int InFlight => Volatile.Read(ref _inFlight);

        public static void Listen()
        {
            if (Interlocked.Exchange(ref _started, 1) == 0)
                DiagnosticListener.AllListeners.Subscribe(new HttpActivity());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref _inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref _inFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
