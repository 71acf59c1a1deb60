using System;
using System.Collections.Generic;
using System.Globalization;
using SpendingTracker.Models;

namespace SpendingTracker.Utilities
{
    /// <summary>
    /// Time period maths. A period is a List of two dates: its first and its last day.
    /// Week start days are numbered 1 (Sunday) to 7 (Saturday); month start days 1 to 31.
    /// </summary>
    public static class DateUtils
    {
        public enum Frequency
        {
            None,
            Daily,
            Weekly,
            Monthly,
            Yearly
        }

        const string JSON_DATE_FORMAT = "yyyy-MM-dd'T'HH:mm:ss";

        public static Frequency getDateRangeFrequencyFromString(string frequency)
        {
            if (frequency != null && Enum.TryParse(frequency, true, out Frequency result) && result != Frequency.None)
            {
                return result;
            }
            return Frequency.Monthly;
        }

        static DateTime getMonthStart(int year, int month, int monthStartDay)
        {
            int day = Math.Max(1, Math.Min(monthStartDay, DateTime.DaysInMonth(year, month)));
            return new DateTime(year, month, day);
        }

        // the start of the period that contains the date
        static DateTime getPeriodStart(DateTime date, Frequency frequency, int monthStartDay, int weekStartDay)
        {
            date = date.Date;
            switch (frequency)
            {
                case Frequency.Daily:
                    return date;
                case Frequency.Weekly:
                    int firstDay = Math.Max(1, Math.Min(weekStartDay, 7)) - 1;
                    return date.AddDays(-(((int)date.DayOfWeek - firstDay + 7) % 7));
                case Frequency.Yearly:
                    return new DateTime(date.Year, 1, 1);
                default:
                    DateTime start = getMonthStart(date.Year, date.Month, monthStartDay);
                    if (date < start)
                    {
                        DateTime previous = date.AddMonths(-1);
                        start = getMonthStart(previous.Year, previous.Month, monthStartDay);
                    }
                    return start;
            }
        }

        static DateTime addPeriods(DateTime periodStart, Frequency frequency, int count, int monthStartDay)
        {
            switch (frequency)
            {
                case Frequency.Daily:
                    return periodStart.AddDays(count);
                case Frequency.Weekly:
                    return periodStart.AddDays(7 * count);
                case Frequency.Yearly:
                    return periodStart.AddYears(count);
                default:
                    DateTime month = new DateTime(periodStart.Year, periodStart.Month, 1).AddMonths(count);
                    return getMonthStart(month.Year, month.Month, monthStartDay);
            }
        }

        /// <summary>
        /// The first and last day of the period offset periods away from the current one.
        /// </summary>
        public static List<DateTime> getDateRange(int offset, Frequency frequency, int monthStartDay, int weekStartDay, bool forDisplay = false)
        {
            DateTime start = addPeriods(getPeriodStart(DateTime.Today, frequency, monthStartDay, weekStartDay), frequency, offset, monthStartDay);
            DateTime end = addPeriods(start, frequency, 1, monthStartDay).AddDays(-1);
            return new List<DateTime> { start, end };
        }

        /// <summary>
        /// How many periods the period containing date is away from the current period.
        /// </summary>
        public static int getRangeOffsetForDate(int frequency, DateTime date, int monthStartDay, int weekStartDay)
        {
            Frequency freq = (Frequency)frequency;
            DateTime current = getPeriodStart(DateTime.Today, freq, monthStartDay, weekStartDay);
            DateTime target = getPeriodStart(date, freq, monthStartDay, weekStartDay);
            switch (freq)
            {
                case Frequency.Daily:
                    return (target - current).Days;
                case Frequency.Weekly:
                    return (target - current).Days / 7;
                case Frequency.Yearly:
                    return target.Year - current.Year;
                default:
                    return (target.Year - current.Year) * 12 + target.Month - current.Month;
            }
        }

        public static bool isDateContainedInRange(DateTime date, List<DateTime> dateRange)
        {
            return date.Date >= dateRange[0].Date && date.Date <= dateRange[1].Date;
        }

        public static DateTime getLastDayOfNextYear()
        {
            return new DateTime(DateTime.Today.Year + 1, 12, 31);
        }

        static double getPeriodsPerYear(Frequency frequency)
        {
            switch (frequency)
            {
                case Frequency.Daily:
                    return 365;
                case Frequency.Weekly:
                    return 52;
                case Frequency.Yearly:
                    return 1;
                default:
                    return 12;
            }
        }

        /// <summary>
        /// A budget set for budgetFrequency periods, scaled to rangeFrequency periods.
        /// </summary>
        public static double getFrequencyAdjustedBudget(double budget, Frequency rangeFrequency, Frequency budgetFrequency)
        {
            if (rangeFrequency == budgetFrequency || rangeFrequency == Frequency.None || budgetFrequency == Frequency.None)
            {
                return budget;
            }
            return budget * getPeriodsPerYear(budgetFrequency) / getPeriodsPerYear(rangeFrequency);
        }

        public static int getDaysBetweenDates(DateTime from, DateTime to)
        {
            return (to.Date - from.Date).Days;
        }

        public static int getWeeksBetweenDates(DateTime from, DateTime to)
        {
            return (int)Math.Floor(getDaysBetweenDates(from, to) / 7.0);
        }

        public static int getMonthsBetweenDates(DateTime from, DateTime to)
        {
            return (to.Year - from.Year) * 12 + to.Month - from.Month;
        }

        #region Display

        public static string getDateRangeForDisplay(List<DateTime> dateRange, Frequency frequency)
        {
            DateTime start = dateRange[0];
            DateTime end = dateRange[1];
            switch (frequency)
            {
                case Frequency.Daily:
                    return start.ToString("ddd d MMM yyyy");
                case Frequency.Yearly:
                    return start.Month == 1 && start.Day == 1 ? start.ToString("yyyy") : start.ToString("d MMM yyyy") + " - " + end.ToString("d MMM yyyy");
                case Frequency.Monthly:
                    if (start.Day == 1)
                    {
                        return start.ToString("MMMM yyyy");
                    }
                    return start.ToString("d MMM") + " - " + end.ToString("d MMM yyyy");
                default:
                    return start.ToString("d MMM") + " - " + end.ToString("d MMM yyyy");
            }
        }

        static Frequency getCurrentFrequency()
        {
            return (Frequency)Utils.getOptionValueForKey("range_frequency", typeof(int));
        }

        public static string getPeriodText()
        {
            switch (getCurrentFrequency())
            {
                case Frequency.Daily:
                    return "Day";
                case Frequency.Weekly:
                    return "Week";
                case Frequency.Yearly:
                    return "Year";
                default:
                    return "Month";
            }
        }

        public static string getPeriodsText()
        {
            return getPeriodText() + "s";
        }

        public static string getPeriodlyText(Strategy strategy)
        {
            return getDateRangeFrequencyFromString(strategy?.DateRangeFrequency).ToString();
        }

        public static string getShortMonthNameForPeriodFromDate(DateTime date, int monthStartDay, int months, bool includeDay)
        {
            return date.ToString(includeDay ? "d MMM" : "MMM");
        }

        public static string getYearNameForPeriodFromDate(DateTime date, int monthStartDay, int months)
        {
            return date.ToString("yyyy");
        }

        #endregion

        #region Formats

        public static DateTime? getDateForJSON(string date)
        {
            if (date == null)
            {
                return null;
            }
            if (DateTime.TryParseExact(date, JSON_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
            {
                return result;
            }
            if (DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        public static string getDateStringForJSON(DateTime date)
        {
            return date.ToString(JSON_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        public static string getDateForExport(DateTime date)
        {
            return date.ToString("d");
        }

        public static string getDateForFileName(DateTime date)
        {
            return date.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
