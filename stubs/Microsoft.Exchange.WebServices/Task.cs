// Replacement of the EWS Managed API (stand-in, not Microsoft's code): the task item.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum TaskStatus { NotStarted, InProgress, Completed, WaitingOnOthers, Deferred }

    /// <summary>
    /// Flag is empty here, whereas in the EWS Managed API it has FlagStatus and start, due and
    /// complete dates.
    /// </summary>
    public class Flag { }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }

        public double PercentComplete { get => Get<double>(); set => Set(value); }
        public DateTime DueDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime StartDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime CompleteDate { get => Get<DateTime>(); set => Set(value); }
        public int TotalWork { get => Get<int>(); set => Set(value); }
        public int ActualWork { get => Get<int>(); set => Set(value); }
        public TaskStatus Status { get => Get<TaskStatus>(); set => Set(value); }
        public Recurrence Recurrence { get => Get<Recurrence>(); set => Set(value); }
        public Flag Flag { get => Get<Flag>(); set => Set(value); }
    }
}
