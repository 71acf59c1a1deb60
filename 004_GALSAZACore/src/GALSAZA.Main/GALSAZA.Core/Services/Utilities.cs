/*
 * Converts between DateTime values and counts of whole seconds since NullDateTime, 1970-01-01
 * 00:00, and wraps raw ticks in a DateTime. For example, 86400 converts to 1970-01-02 and back.
 * DateTimeToUlong drops fractional seconds, and a null ulong stays null.
 */
using System;

namespace GALSAZA.Core.Services
{
	public static class Utilities
	{
		#region Fields
		public readonly static DateTime NullDateTime = new DateTime(1970, 1, 1, 0, 0, 0);
		#endregion Fields

		#region Methods
		public static DateTime? UlongToNullableDateTime(ulong? value)
		{
			if (value == null)
			{
				return null;
			}

			return UlongToDateTime(value.Value);
		}

		public static ulong DateTimeToUlong(DateTime dt)
		{
			if (dt == NullDateTime)
			{
				return 0;
			}
			return (ulong)(dt - NullDateTime).TotalSeconds;
		}

		public static DateTime UlongToDateTime(ulong value)
		{
			return NullDateTime.AddSeconds(value);
		}

		public static DateTime TicksToDateTime(long value)
		{
			return new DateTime(value);
		}

		#endregion Methods
	}
}
