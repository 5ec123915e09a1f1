/*
 * Defines the numeric codes that COM callers pass as ints. Day flags are powers of two so they
 * combine into a mask (olMonday is 2 by implicit numbering). Recurrence types skip 4, and task
 * statuses run 0 to 4.
 */
namespace OfficeClassLibrary1
{
    public enum OfficeDaysOfWeek { olSunday = 1, olMonday, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 };
    public enum OfficeRecurrenceType { olRecursDaily = 0, olRecursWeekly, olRecursMonthly, olRecursMonthNth, olRecursYearly = 5, olRecursYearNth }
    public enum OfficeTaskStatus { olTaskNotStarted = 0, olTaskInProgress, olTaskComplete, olTaskWaiting, olTaskDeferred }
}
