// Replacement of the EWS Managed API (stand-in, not Microsoft's code): recurrence patterns and their end.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum DayOfTheWeek { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Day, Weekday, WeekendDay }

    public enum DayOfTheWeekIndex { First = 0, Second, Third, Fourth, Last }

    public enum Month { January = 1, February, March, April, May, June, July, August, September, October, November, December }

    public abstract class Recurrence
    {
        private int? numberOfOccurrences;
        private DateTime? endDate;

        protected Recurrence(DateTime startDate)
        {
            StartDate = startDate;
        }

        /// <summary>
        /// Read-only in this stub, while the EWS Managed API's StartDate can also be set after
        /// construction.
        /// </summary>
        public DateTime StartDate { get; }

        // A recurrence ends one way: after a number of occurrences, on an end date, or never.
        public int? NumberOfOccurrences
        {
            get => numberOfOccurrences;
            set
            {
                if (value < 1)
                {
                    throw new ArgumentException("NumberOfOccurrences must be greater than 0.");
                }
                numberOfOccurrences = value;
                endDate = null;
            }
        }

        public DateTime? EndDate
        {
            get => endDate;
            set { endDate = value; numberOfOccurrences = null; }
        }

        public void NeverEnds()
        {
            numberOfOccurrences = null;
            endDate = null;
        }

        public abstract class IntervalPattern : Recurrence
        {
            /// <summary>
            /// The interval is stored unchecked here, unlike the EWS Managed API, which throws
            /// ArgumentOutOfRangeException for an interval below 1; it is also read-only here,
            /// while the library's can be set.
            /// </summary>
            protected IntervalPattern(DateTime startDate, int interval) : base(startDate)
            {
                Interval = interval;
            }

            public int Interval { get; }
        }

        public class DailyPattern : IntervalPattern
        {
            public DailyPattern(DateTime startDate, int interval) : base(startDate, interval) { }
        }

        public class DailyRegenerationPattern : IntervalPattern
        {
            public DailyRegenerationPattern(DateTime startDate, int interval) : base(startDate, interval) { }
        }

        public class WeeklyPattern : IntervalPattern
        {
            public WeeklyPattern(DateTime startDate, int interval, params DayOfTheWeek[] daysOfTheWeek) : base(startDate, interval)
            {
                DaysOfTheWeek = daysOfTheWeek;
            }

            /// <summary>
            /// A plain array in this stub; in the EWS Managed API, DaysOfTheWeek is a
            /// DayOfTheWeekCollection that can be changed after construction.
            /// </summary>
            public DayOfTheWeek[] DaysOfTheWeek { get; }
        }

        public class WeeklyRegenerationPattern : IntervalPattern
        {
            public WeeklyRegenerationPattern(DateTime startDate, int interval) : base(startDate, interval) { }
        }

        public class MonthlyPattern : IntervalPattern
        {
            public MonthlyPattern(DateTime startDate, int interval, int dayOfMonth) : base(startDate, interval)
            {
                DayOfMonth = dayOfMonth;
            }

            public int DayOfMonth { get; }
        }

        public class MonthlyRegenerationPattern : IntervalPattern
        {
            public MonthlyRegenerationPattern(DateTime startDate, int interval) : base(startDate, interval) { }
        }

        public class RelativeMonthlyPattern : IntervalPattern
        {
            public RelativeMonthlyPattern(DateTime startDate, int interval, DayOfTheWeek dayOfTheWeek, DayOfTheWeekIndex dayOfTheWeekIndex)
                : base(startDate, interval)
            {
                DayOfTheWeek = dayOfTheWeek;
                DayOfTheWeekIndex = dayOfTheWeekIndex;
            }

            public DayOfTheWeek DayOfTheWeek { get; }
            public DayOfTheWeekIndex DayOfTheWeekIndex { get; }
        }

        public class YearlyPattern : Recurrence
        {
            public YearlyPattern(DateTime startDate, Month month, int dayOfMonth) : base(startDate)
            {
                Month = month;
                DayOfMonth = dayOfMonth;
            }

            public Month Month { get; }
            public int DayOfMonth { get; }
        }

        public class YearlyRegenerationPattern : IntervalPattern
        {
            public YearlyRegenerationPattern(DateTime startDate, int interval) : base(startDate, interval) { }
        }

        public class RelativeYearlyPattern : Recurrence
        {
            public RelativeYearlyPattern(DateTime startDate, Month month, DayOfTheWeek dayOfTheWeek, DayOfTheWeekIndex dayOfTheWeekIndex)
                : base(startDate)
            {
                Month = month;
                DayOfTheWeek = dayOfTheWeek;
                DayOfTheWeekIndex = dayOfTheWeekIndex;
            }

            public Month Month { get; }
            public DayOfTheWeek DayOfTheWeek { get; }
            public DayOfTheWeekIndex DayOfTheWeekIndex { get; }
        }
    }
}
