using System;
using System.Diagnostics;

namespace GALSAZA.Core.Helpers
{
    public static class LogHelper
    {
        public static void BreakOnException(this Exception exception)
        {
            Debug.WriteLine(exception);
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }
}
