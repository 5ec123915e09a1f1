// Replacement of the EWS Managed API (stand-in, not Microsoft's code): the appointment item.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum LegacyFreeBusyStatus { Free = 0, Tentative, Busy, OOF, WorkingElsewhere, NoData }

    public class EmailAddress
    {
        public EmailAddress() { }

        public EmailAddress(string address)
        {
            Address = address;
        }

        public string Address { get; set; }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service) { }

        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        public bool IsAllDayEvent { get => Get<bool>(); set => Set(value); }
        public LegacyFreeBusyStatus LegacyFreeBusyStatus { get => Get<LegacyFreeBusyStatus>(); set => Set(value); }
        public int ConferenceType { get => Get<int>(); set => Set(value); }
        public TimeZoneInfo StartTimeZone { get => Get<TimeZoneInfo>(); set => Set(value); }
        public TimeZoneInfo EndTimeZone { get => Get<TimeZoneInfo>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public bool IsOnlineMeeting { get => Get<bool>(); set => Set(value); }
        public string MeetingWorkspaceUrl { get => Get<string>(); set => Set(value); }
        // Read-only: the server sets it, so a new appointment has none.
        public EmailAddress Organizer => Get<EmailAddress>();
        public string NetShowUrl { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Attendees are plain strings here, whereas the EWS Managed API uses an AttendeeCollection
        /// of Attendee objects.
        /// </summary>
        public List<string> OptionalAttendees => GetOrAdd<List<string>>();
        public List<string> RequiredAttendees => GetOrAdd<List<string>>();
        public int ReminderMinutesBeforeStart { get => Get<int>(); set => Set(value); }
        public bool IsResponseRequested { get => Get<bool>(); set => Set(value); }
        public Recurrence Recurrence { get => Get<Recurrence>(); set => Set(value); }
    }
}
