using System;

namespace QuavaRel.ActionProtocol.Helpers
{
    internal class TimeHelper
    {
        public static long GetCurrentTimeMs()
        {
            return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
    }
}
