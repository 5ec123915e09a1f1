/*
 * Declares the dual COM interface implemented by OfficeRecurrence, whose setters only store values
 * into an OfficeRecurencePattern; nothing is checked until AddRecurrence turns the stored pattern
 * into an Exchange Recurrence during OfficeTask.CreateTask.
 */
using System;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("6B080726-2D1D-4DD9-A549-FF8900F5A66B")]
    public interface IOfficeRecurrence
    {
        void setDayOfMonth(int dayOfMonth);
        void setDayOfWeekMask(int dayOfWeekMask);
        void setEndTime(DateTime endTime);
        void setInstance(int instance);
        void setInterval(int interval);
        void setMonthOfYear(int monthOfYear);
        void setNoEndDate(bool noEndTime);
        void setOccurrences(int occurrence);
        void setPatternEndDate(DateTime patternEndDate);
        void setPatternStartDate(DateTime patternStartDate);
        /// <summary>
        /// The int is cast straight to OfficeRecurrenceType, so 4, which has no member, makes
        /// AddRecurrence return null.
        /// </summary>
        void setRecurrenceType(int recurrenceType);
        void setREgenerate(bool reGenerate);
        void setStartTime(DateTime startTime);
    }
}
