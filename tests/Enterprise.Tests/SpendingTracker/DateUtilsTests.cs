using System;
using System.Collections.Generic;
using Xunit;
using static SpendingTracker.Utilities.DateUtils;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// The time period rules every total rests on: which days a period covers for its kind, month start day and
    /// week start day, and how periods are counted from the current one.
    /// </summary>
    public class DateUtilsTests
    {
        static readonly DateTime today = DateTime.Today;

        [Fact]
        public void MonthStartDayPastTheMonthsEndFallsOnItsLastDay()
        {
            // the periods of the last year start on the 31st, or on the last day of a shorter month
            List<DateTime> february = null;
            for (int offset = 0; offset > -13; offset--)
            {
                List<DateTime> range = getDateRange(offset, Frequency.Monthly, 31, 1);
                Assert.Equal(Math.Min(31, DateTime.DaysInMonth(range[0].Year, range[0].Month)), range[0].Day);
                if (range[0].Month == 2)
                {
                    february = range;
                }
            }
            Assert.Equal(DateTime.DaysInMonth(february[0].Year, 2), february[0].Day);
            Assert.Equal(new DateTime(february[0].Year, 3, 30), february[1]);
        }

        [Fact]
        public void OffsetOfADateFindsItsPeriod()
        {
            foreach (Frequency frequency in new[] { Frequency.Daily, Frequency.Weekly, Frequency.Monthly, Frequency.Yearly })
            {
                foreach (DateTime date in new[] { today, today.AddDays(-400), today.AddDays(45) })
                {
                    int offset = getRangeOffsetForDate((int)frequency, date, 10, 4);
                    Assert.True(isDateContainedInRange(date, getDateRange(offset, frequency, 10, 4)), frequency + " " + date);
                }
            }
        }

        [Fact]
        public void BudgetIsScaledToThePeriodShown()
        {
            Assert.Equal(12000, getFrequencyAdjustedBudget(1000, Frequency.Yearly, Frequency.Monthly));
            Assert.Equal(1000 * 12 / 52.0, getFrequencyAdjustedBudget(1000, Frequency.Weekly, Frequency.Monthly), 6);
            Assert.Equal(1000, getFrequencyAdjustedBudget(1000, Frequency.Monthly, Frequency.Monthly));
        }
    }
}
