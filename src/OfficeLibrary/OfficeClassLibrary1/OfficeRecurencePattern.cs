/*
 * Holds the recurrence settings collected by OfficeRecurrence's setters as plain properties, one
 * per setter. OfficeRecurrence.AddRecurrence reads it to build the Exchange recurrence. Any setter
 * that was never called leaves its property at the type default (zero, false or
 * DateTime.MinValue).
 */
using System;

namespace OfficeClassLibrary1
{
    public class OfficeRecurencePattern
    {
        public OfficeRecurrenceType RecurrenceType { get; set; }
        public bool REgenerate { get; set; }
        public DateTime PatternStartDate { get; set; }
        public int Occurrences { get; set; }
        public int DayOfWeekMask { get; set; }
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public DateTime EndTime { get; set; }
        public int Instance { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime PatternEndDate { get; set; }
    }
}
