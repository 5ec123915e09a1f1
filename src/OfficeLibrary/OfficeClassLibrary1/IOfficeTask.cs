/*
 * Declares the dual COM interface implemented by OfficeTask: setters stage fields on an in-memory
 * task, setRecurrence and setEML are only stored, and CreateTask applies them and saves to the
 * Tasks folder, returning "true" or an error description.
 */
using System;
using System.Runtime.InteropServices;

namespace OfficeClassLibrary1
{
    [GuidAttribute("61B9AD4A-24D7-4C21-A782-AF2244E3AF0E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeTask
    {
        void setHTMLBody(String htmlBody);
        void setTextBody(String textBody);
        void setSubject(String subject);
        void setDueDate(DateTime dueDate);
        void setStartDate(DateTime startDate);
        void setTotalWork(int totalWork);
        void setActualWork(int actualWork);
        void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType);
        void setCompletedDate(DateTime completedDate);
        void setEML(string path);
        /// <summary>
        /// Takes OfficeTaskStatus values 0 to 4; OfficeTask ignores any other value.
        /// </summary>
        void setStatus(int status);
        void setRecurrence(IOfficeRecurrence recurrence);
        void setFlag();
        bool setExtendedProperty(int tag, int dataType, object value);
        void setPercentComplete(double percentComplete);
        string CreateTask();
    }
}
