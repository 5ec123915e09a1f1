/*
 * Builds one Exchange task through the EWS Managed API and saves it to the mailbox's Tasks folder.
 * The task object is created with the instance, bound to OfficeConnection.service, and most
 * setters write their field onto it at once. setRecurrence and setEML only remember their
 * argument, and CreateTask applies them just before Save: recurrence first, then MIME content from
 * the file. The attachment setter counts its calls so the attachment just added can be found by
 * index and marked inline. Results reach the COM caller as strings or bools rather than
 * exceptions.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices.Data;

namespace OfficeClassLibrary1
{
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("52A46901-D29F-4221-B661-9B62687C8E9C")]
    [ProgId("OfficeClassLibrary1.OfficeTask")]
    public class OfficeTask : IOfficeTask
    {
        /// <summary>
        /// Bound at construction to whatever OfficeConnection.service holds at that moment.
        /// </summary>
        Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(OfficeConnection.service);
        private IOfficeRecurrence recurrence;
        /// <summary>
        /// Position of the next attachment to be added; it matches task.Attachments only while
        /// every attachment comes through setAttachment.
        /// </summary>
        private int Attachmentcounter;
        private String emlPath;
        /// <summary>
        /// Errors are swallowed so a bad body never reaches the COM caller. Text and HTML bodies
        /// share task.Body, so whichever setter runs last wins.
        /// </summary>
        public void setHTMLBody(string htmlBody)
        {
            try
            {
                if (htmlBody != null)
                {
                    task.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(BodyType.HTML, htmlBody);
                }
            }
            catch (Exception)
            {
            }
        }

        public void setTextBody(string textBody)
        {
            try
            {
                if (textBody != null)
                {
                    task.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(BodyType.Text, textBody);
                }
            }
            catch (Exception)
            {
            }
            
        }

        public void setSubject(string subject)
        {
            task.Subject = subject;
        }

        public void setPercentComplete(double percentComplete)
        {
            task.PercentComplete = percentComplete;
        }

        public void setDueDate(DateTime dueDate)
        {
            task.DueDate = dueDate;
        }

        public void setStartDate(DateTime startDate)
        {
            task.StartDate = startDate;
        }

        public void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType)
        {
            // Type 5 uses the overload that takes only the path, so name is ignored and the
            // library names the attachment after the file.
            if (attachmentType != 5)
            {
                task.Attachments.AddFileAttachment(name, attachmentPath);
            }
            else
            {
                task.Attachments.AddFileAttachment(@attachmentPath);
                
            }
            // Marks the attachment just added as inline with cid as its content id, relying on the
            // counter equalling its position.
            if (hidden)
            {
                task.Attachments[Attachmentcounter].IsInline = true;
                task.Attachments[Attachmentcounter].ContentId = cid;
            }
            // Advanced whether or not the attachment was hidden, so the next call still indexes
            // its own attachment.
            Attachmentcounter++;
        }

        public void setTotalWork(int totalWork)
        {
            task.TotalWork = totalWork;
        }

        public void setActualWork(int actualWork)
        {
            task.ActualWork = actualWork;
        }

        public void setCompletedDate(DateTime completedDate)
        {
            task.CompleteDate = completedDate;
        }

        public void setEML(string path)
        {
            emlPath = path;            
        }

        public void setStatus(int status)
        {
            // Maps OfficeTaskStatus values 0 to 4 one to one onto EWS statuses; any other int
            // leaves the status as it was.
            if (status == (int)OfficeTaskStatus.olTaskNotStarted)
            {
                task.Status = Microsoft.Exchange.WebServices.Data.TaskStatus.NotStarted;
            }
            else if (status == (int)OfficeTaskStatus.olTaskInProgress)
            {
                task.Status = Microsoft.Exchange.WebServices.Data.TaskStatus.InProgress;
            }
            else if (status == (int)OfficeTaskStatus.olTaskComplete)
            {
                task.Status = Microsoft.Exchange.WebServices.Data.TaskStatus.Completed;
            }
            else if (status == (int)OfficeTaskStatus.olTaskWaiting)
            {
                task.Status = Microsoft.Exchange.WebServices.Data.TaskStatus.WaitingOnOthers;
            }
            else if (status == (int)OfficeTaskStatus.olTaskDeferred)
            {
                task.Status = Microsoft.Exchange.WebServices.Data.TaskStatus.Deferred;
            }

        }

        public void setRecurrence(IOfficeRecurrence recurrence)
        {
            this.recurrence = recurrence;
        }

        public void setFlag()
        {
            // Replaces any existing flag with a fresh Flag object; no flag fields are set here.
            task.Flag = new Microsoft.Exchange.WebServices.Data.Flag();
        }

        public bool setExtendedProperty(int tag, int dataType, object value)
        {
            try
            {
                // Returns false instead of throwing when the library rejects the tag, type or
                // value.
                task.SetExtendedProperty(new ExtendedPropertyDefinition(tag, (MapiPropertyType)dataType), value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the stored recurrence and MIME file, saves the task to the default Tasks folder
        /// and reports "true" or an error text. The stored IOfficeRecurrence is cast to
        /// OfficeRecurrence; any other implementation throws InvalidCastException, which the last
        /// catch turns into its message. A missing or unreadable .eml file likewise comes back as
        /// the exception message, and Save is not reached.
        /// </summary>
        public string CreateTask()
        {

            try
            {
                
                OfficeRecurrence rec = (OfficeRecurrence)this.recurrence;
                if (rec!= null)
                {
                    task.Recurrence = rec.AddRecurrence(rec.recPattern);
                }
                if (emlPath != null)
                {
                    // Runs after the recurrence is assigned; File.ReadAllBytes loads the whole
                    // file in one call.
                    task.MimeContent = new MimeContent("UTF-8", System.IO.File.ReadAllBytes(emlPath));
                }

               
                task.Save(WellKnownFolderName.Tasks);

                return "true";
            }
            catch (ServiceRequestException)
            {
                return "Request Exception";
            }
            catch (ServerBusyException)
            {
                return "Server Busy Exception";
            }
            catch (ServiceResponseException)
            {
                return "Response Exception";
            }
            catch (ServiceVersionException)
            {
                return "Version Exception";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
