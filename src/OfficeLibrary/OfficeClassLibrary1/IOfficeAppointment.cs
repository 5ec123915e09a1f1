/*
 * Declares the dual COM interface (fixed GUID, reachable through both IDispatch and the vtable)
 * through which a client fills an appointment one field at a time and then calls
 * CreateAppointment, which hands back a string. Recurrence is passed in as a separately built
 * IOfficeRecurrence object. The two time-zone setters return strings rather than void.
 */
using System;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("60C8B589-C22B-4C02-8DD8-FF17AE750B1F")]
    public interface IOfficeAppointment
    {
        void setSubject(string subject);
        void setStart(DateTime start);
        void setEnd(DateTime end);
        void setLocation(string Location);
        string CreateAppointment();
        /// <summary>
        /// Same signature as the attachment setters on IOfficeTask and IOfficeContact. In the shown
        /// OfficeTask implementation, an attachmentType of 5 drops the name, and hidden pairs with
        /// cid to make the attachment inline.
        /// </summary>
        void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType);
        void setRecurrence(IOfficeRecurrence recurrence);
        void setBusyStatus(int flag);
        void setConferenceType(int type);
        string setEndTimeZone(string id);
        void setIsOnlineMeeting(bool flag);
        void setMeetingWorkspaceUrl(string url);
        void setMeetingOrganizer(string organizerEmail);
        void setNetShowUrl(string netShowUrl);
        void setOptionalAttendees(string optionalAttendees, char separator);
        void setReminderMinutesBeforeStart(int reminderMinutesBeforeStart);
        void setRequiredAttendees(string requiredAttendees, char separator);
        void setIsResponseRequested(bool isResponseRequested);
        void setIcs(string path);
        string setStartTimeZone(string id);
        void setHTMLBody(string htmlBody);
        void setTextBody(string textBody);
        void setRTFBody(string rtfBody);
        bool setExtendedProperty(int tag, int dataType, object value);
        void setIsAllDayEvent(bool flag);
    }
}
