/*
 * Returns the current UTC time as whole milliseconds since the Unix epoch; the cast drops
 * fractional milliseconds.
 */
using System;

namespace QuavaRel.ActionProtocol.Helpers
{
    internal class TimeHelper
    {
        public static long GetCurrentTimeMs()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
