/*
 * Collects recurrence settings from a COM client and converts them into an EWS Managed API
 * Recurrence. Each setter only copies its argument into recPattern, with no checks.
 * OfficeTask.CreateTask later passes that pattern to AddRecurrence, which picks a pattern class
 * from RecurrenceType and REgenerate and translates the OfficeDaysOfWeek bit mask into EWS day
 * values. It then applies the end rule: an occurrence count, an end date or no end. A
 * RecurrenceType that matches no branch produces null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [GuidAttribute("949008AB-3F83-41DC-90FC-7A5F7C37A320")]
    [ProgId("OfficeClassLibrary1.OfficeRecurrence")]
    [ClassInterface(ClassInterfaceType.None)]
    public class OfficeRecurrence : IOfficeRecurrence
    {

        /// <summary>
        /// Public so OfficeTask can hand it back to AddRecurrence; there is one pattern per
        /// OfficeRecurrence object, overwritten field by field by the setters.
        /// </summary>
        public OfficeRecurencePattern recPattern = new OfficeRecurencePattern();
        public void setDayOfMonth(int dayOfMonth)
        {
            recPattern.DayOfMonth = dayOfMonth;
        }

        /// <summary>
        /// Stores an OfficeDaysOfWeek bit mask, e.g. Monday plus Wednesday = 2 + 8 = 10. The weekly
        /// pattern reads it bit by bit, while the Nth-of-month and Nth-of-year patterns compare it
        /// as a whole value.
        /// </summary>
        public void setDayOfWeekMask(int dayOfWeekMask)
        {
            recPattern.DayOfWeekMask = dayOfWeekMask;
        }

        public void setEndTime(DateTime endTime)
        {
            recPattern.EndTime = endTime;
        }

        /// <summary>
        /// Instance is 1-based; AddRecurrence subtracts 1 to get the EWS DayOfTheWeekIndex.
        /// </summary>
        public void setInstance(int instance)
        {
            recPattern.Instance = instance;
        }

        public void setInterval(int interval)
        {
            recPattern.Interval = interval;
        }

        public void setMonthOfYear(int monthOfYear)
        {
            recPattern.MonthOfYear = monthOfYear;
        }

        /// <summary>
        /// True makes AddRecurrence call NeverEnds, and Occurrences and PatternEndDate are then not
        /// consulted.
        /// </summary>
        public void setNoEndDate(bool noEndTime)
        {
            recPattern.NoEndDate = noEndTime;
        }

        public void setOccurrences(int occurrence)
        {
            recPattern.Occurrences = occurrence;
        }

        public void setPatternEndDate(DateTime patternEndDate)
        {
            recPattern.PatternEndDate = patternEndDate;
        }

        public void setPatternStartDate(DateTime patternStartDate)
        {
            recPattern.PatternStartDate = patternStartDate;
        }

        public void setRecurrenceType(int recurrenceType)
        {
            // Cast without a range check; 4 is not an OfficeRecurrenceType member and makes
            // AddRecurrence return null.
            recPattern.RecurrenceType = (OfficeRecurrenceType)recurrenceType;
        }

        public void setREgenerate(bool reGenerate)
        {
            // When true, AddRecurrence picks the regeneration variant of the chosen type, which
            // takes only PatternStartDate and Interval.
            recPattern.REgenerate = reGenerate;
        }

        public void setStartTime(DateTime startTime)
        {
            recPattern.StartTime = startTime;
        }
        /// <summary>
        /// Builds the EWS Recurrence for the pattern passed in (OfficeTask passes this object's own
        /// recPattern). It branches on RecurrenceType, and within each branch REgenerate selects a
        /// regeneration pattern. Otherwise, the fixed pattern receives the day, month, weekday or
        /// index fields it needs. Types 0, 1, 2, 3, 5 and 6 each have a branch; any other value
        /// leaves the result null. Once a pattern exists, the end rule is applied to it.
        /// </summary>
        internal Microsoft.Exchange.WebServices.Data.Recurrence AddRecurrence(OfficeRecurencePattern recp)
        {
            Microsoft.Exchange.WebServices.Data.Recurrence recurrence=null;
            OfficeRecurrenceType olType = recp.RecurrenceType;
            if (olType == OfficeRecurrenceType.olRecursDaily)
            {
                if (recp.REgenerate)
                {
                    // A daily regeneration pattern schedules each occurrence a set number of days
                    // after the previous one is completed, so it needs only the start date and
                    // interval.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.DailyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.DailyPattern(recp.PatternStartDate, recp.Interval);
                }
            }
            else if (olType == OfficeRecurrenceType.olRecursMonthly)
            {
                if (recp.REgenerate)
                {
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.MonthlyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    // DayOfMonth is the fixed date in each month, e.g. Interval 2 with DayOfMonth
                    // 15 means the 15th of every second month.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.MonthlyPattern(recp.PatternStartDate, recp.Interval, recp.DayOfMonth);
                }
            }
            else if (olType == OfficeRecurrenceType.olRecursMonthNth)
            {
                if (recp.REgenerate)
                {
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.MonthlyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    // Fallback kept when the mask matches none of the single-day or grouped values
                    // below, e.g. Monday plus Wednesday (10) ends up as Monday.
                    Microsoft.Exchange.WebServices.Data.DayOfTheWeek DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Monday;
                    // Unlike the weekly branch, the mask is compared as a whole value, so only
                    // exactly one day or one of the three groups is recognized.
                    if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSunday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Sunday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olMonday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Monday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olTuesday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Tuesday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olWednesday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Wednesday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olThursday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Thursday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olFriday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Friday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSaturday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Saturday;
                    }
                    else if (recp.DayOfWeekMask == 127)
                    {
                        // 127 is all seven flags, 1 + 2 + 4 + 8 + 16 + 32 + 64, and maps to the
                        // EWS value that matches any day.
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Day;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olMonday + (int)OfficeDaysOfWeek.olTuesday + (int)OfficeDaysOfWeek.olWednesday + (int)OfficeDaysOfWeek.olThursday + (int)OfficeDaysOfWeek.olFriday)
                    {
                        // Monday through Friday sum to 2 + 4 + 8 + 16 + 32 = 62.
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Weekday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSunday + (int)OfficeDaysOfWeek.olSaturday)
                    {
                        // Sunday plus Saturday is 1 + 64 = 65.
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.WeekendDay;
                    }
                    // Instance is 1-based while DayOfTheWeekIndex starts at First = 0, so Instance
                    // 2 becomes Second and Instance 5 becomes the fifth member, Last. The value is
                    // cast without a range check.
                    Microsoft.Exchange.WebServices.Data.DayOfTheWeekIndex DayOfTheWeekIndex = (Microsoft.Exchange.WebServices.Data.DayOfTheWeekIndex)(recp.Instance - 1);
                    // Example: Instance 2, mask 4, Interval 1 gives the second Tuesday of every
                    // month.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.RelativeMonthlyPattern(recp.PatternStartDate, recp.Interval, DayOfTheWeek, DayOfTheWeekIndex);

                }

            }
            else if (olType == OfficeRecurrenceType.olRecursWeekly)
            {
                if (recp.REgenerate)
                {
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.WeeklyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    // Each set bit adds one day, in Sunday-to-Saturday order. Mask 42 (2 + 8 + 32)
                    // yields Monday, Wednesday, Friday, and mask 0 yields an empty array.
                    List<Microsoft.Exchange.WebServices.Data.DayOfTheWeek> weekOfDays = new List<Microsoft.Exchange.WebServices.Data.DayOfTheWeek>();

                    // Each bit is tested on its own, so any combination of days is kept, unlike
                    // the whole-value match used by the Nth patterns.
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olSunday) == (int)OfficeDaysOfWeek.olSunday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Sunday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olMonday) == (int)OfficeDaysOfWeek.olMonday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Monday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olTuesday) == (int)OfficeDaysOfWeek.olTuesday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Tuesday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olWednesday) == (int)OfficeDaysOfWeek.olWednesday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Wednesday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olThursday) == (int)OfficeDaysOfWeek.olThursday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Thursday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olFriday) == (int)OfficeDaysOfWeek.olFriday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Friday);
                    }
                    if ((recp.DayOfWeekMask & (int)OfficeDaysOfWeek.olSaturday) == (int)OfficeDaysOfWeek.olSaturday)
                    {
                        weekOfDays.Add(Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Saturday);
                    }

                    Microsoft.Exchange.WebServices.Data.DayOfTheWeek[] daysOfTheWeek = weekOfDays.ToArray();



                    // Interval counts weeks here, e.g. Interval 2 with mask 42 repeats on Monday,
                    // Wednesday and Friday of every second week.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.WeeklyPattern(recp.PatternStartDate, recp.Interval, daysOfTheWeek);
                }
            }
            else if (olType == OfficeRecurrenceType.olRecursYearly)
            {
                if (recp.REgenerate)
                {
                    // Yearly regeneration uses only the start date and interval; MonthOfYear and
                    // DayOfMonth are not read.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.YearlyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    // The fixed yearly pattern takes no Interval. MonthOfYear is cast straight to
                    // the EWS Month enum, so it must use that enum's numbering.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.YearlyPattern(recp.PatternStartDate, (Microsoft.Exchange.WebServices.Data.Month)recp.MonthOfYear, recp.DayOfMonth);
                }
            }
            else if (olType == OfficeRecurrenceType.olRecursYearNth)
            {
                if (recp.REgenerate)
                {
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.YearlyRegenerationPattern(recp.PatternStartDate, recp.Interval);
                }
                else
                {
                    // Same whole-value mask translation as the monthly Nth branch, with Monday as
                    // the fallback.
                    Microsoft.Exchange.WebServices.Data.DayOfTheWeek DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Monday;
                    if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSunday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Sunday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olMonday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Monday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olTuesday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Tuesday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olWednesday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Wednesday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olThursday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Thursday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olFriday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Friday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSaturday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Saturday;
                    }
                    else if (recp.DayOfWeekMask == 127)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Day;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olMonday + (int)OfficeDaysOfWeek.olTuesday + (int)OfficeDaysOfWeek.olWednesday + (int)OfficeDaysOfWeek.olThursday + (int)OfficeDaysOfWeek.olFriday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.Weekday;
                    }
                    else if (recp.DayOfWeekMask == (int)OfficeDaysOfWeek.olSunday + (int)OfficeDaysOfWeek.olSaturday)
                    {
                        DayOfTheWeek = Microsoft.Exchange.WebServices.Data.DayOfTheWeek.WeekendDay;
                    }
                    // Same 1-based to 0-based shift as the monthly Nth branch.
                    Microsoft.Exchange.WebServices.Data.DayOfTheWeekIndex DayOfTheWeekIndex = (Microsoft.Exchange.WebServices.Data.DayOfTheWeekIndex)(recp.Instance - 1);
                    // No Interval is passed, so the rule repeats every year. E.g. Instance 4, mask
                    // 16, MonthOfYear 11 gives the fourth Thursday of month 11.
                    recurrence = new Microsoft.Exchange.WebServices.Data.Recurrence.RelativeYearlyPattern(recp.PatternStartDate, (Microsoft.Exchange.WebServices.Data.Month)recp.MonthOfYear, DayOfTheWeek, DayOfTheWeekIndex);

                }

            }

            // A null recurrence means RecurrenceType had no branch; it is returned without any end
            // handling.
            if (recurrence != null)
            {
                if (recp.NoEndDate == false)
                {
                    // An Occurrences value of zero or less leaves the count unset.
                    if (recp.Occurrences > 0)
                    {
                        recurrence.NumberOfOccurrences = recp.Occurrences;
                    }
                    // Cutoff for PatternEndDate: the end date is applied only when it lies
                    // strictly before this value. An equal or later date leaves EndDate unset.
                    DateTime dt = new DateTime(4500, 9, 1);

                    if (dt.Subtract(recp.PatternEndDate).TotalMilliseconds > 0)
                    {
                        recurrence.EndDate = recp.PatternEndDate;
                    }
                }
                else if (recp.NoEndDate == true)
                {
                    // NeverEnds makes the series open-ended; this path reads neither Occurrences
                    // nor PatternEndDate.
                    recurrence.NeverEnds();
                }
            }

            return recurrence;
        }
    }
}
