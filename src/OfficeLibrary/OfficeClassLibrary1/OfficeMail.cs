/*
 * Uploads one email to an Exchange folder from an .eml file through the EWS Managed API. Each
 * instance wraps a single EmailMessage bound to the shared OfficeConnection.service when the
 * object is created. Setters write importance and MAPI extended properties straight onto it, while
 * setEmlPath only records a path. UploadMIMEEmail resolves the target folder from
 * OfficeConnection.FolderList, loads the file bytes as the message's MIME content on the first
 * call only, saves, and reports the outcome as a string instead of throwing across COM.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices.Data;
using System.IO;

namespace OfficeClassLibrary1
{
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("42026305-B59B-420A-B574-949D840C2663")]
    [ProgId("OfficeClassLibrary1.OfficeMail")]
    public class OfficeMail : IOfficeEmail
    {
        /// <summary>
        /// Becomes true once UploadMIMEEmail gets past the folder lookup and the file load; later
        /// calls then skip rereading the .eml file and save the message as it stands. If reading
        /// the file throws, it stays false.
        /// </summary>
        private bool flag;
        /// <summary>
        /// Created with the object, so whatever OfficeConnection.service holds at construction is
        /// the service this message uses for every later save.
        /// </summary>
        Microsoft.Exchange.WebServices.Data.EmailMessage email = new EmailMessage(OfficeConnection.service);

        private String emlPath;

        public void setImportance(int importance)
        {
            // The int is cast directly, so it must follow the numbering of the library's
            // Importance enum; no range check is made.
            email.Importance = (Microsoft.Exchange.WebServices.Data.Importance)importance;
        }

        public void setRTFBody(string rtfBody)
        {
            // A null body leaves the message untouched; otherwise the RTF text is compressed and
            // stored as a binary extended property.
            if (rtfBody != null)
            {
                email.SetExtendedProperty(new ExtendedPropertyDefinition(4105, MapiPropertyType.Binary), CompressedRtf.FromRtf(rtfBody));
            }
        }

        public bool setExtendedProperty(int tag, int dataType, object value)
        {
            try
            {
                // Any failure, such as a dataType that does not match the value, is reported as
                // false rather than thrown.
                email.SetExtendedProperty(new ExtendedPropertyDefinition(tag, (MapiPropertyType)dataType), value);
                return true;
            }
            catch (Exception )
            {
                return false;
            }

        }

        public void setMessageFlags(int value)
        {
            Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition PR_MESSAGE_FLAGS = new ExtendedPropertyDefinition(3591, MapiPropertyType.Integer);
            email.SetExtendedProperty(PR_MESSAGE_FLAGS, value);
        }

        public void setEmlPath(string emlPath)
        {
            this.emlPath = emlPath;
        }

        public void setReceivedTime(DateTime receivedDate)
        {
            email.SetExtendedProperty(new ExtendedPropertyDefinition(3590, MapiPropertyType.SystemTime), receivedDate);
        }

        public string UploadMIMEEmail(long id)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.FolderId folderId = null;
                // TryGetValue leaves folderId null when the id is not registered, which the next
                // line turns into an error string.
                OfficeConnection.FolderList.TryGetValue(id, out folderId);
                if (folderId == null) return "Folder id is null";

                // The MIME content is loaded only on the first call that reaches here, and only
                // when a path was set. With no path, the message is saved with whatever the
                // setters put on it.
                if (!flag && emlPath != null)
                {

                    using (FileStream stream = new System.IO.FileStream(emlPath,
                        System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        Byte[] bytes = new Byte[stream.Length];
                        int numBytesToRead = (int)stream.Length;
                        int numBytesRead = 0;

                        // Read may return fewer bytes than requested, so this loops until the
                        // whole length is in. A zero return means end of file and stops early,
                        // leaving the rest of the array zero.
                        while (numBytesToRead > 0)
                        {
                            int n = stream.Read(bytes, numBytesRead, numBytesToRead);

                            if (n == 0)
                            {
                                break;
                            }
                            else
                            {
                                numBytesRead += n;
                                numBytesToRead -= n;
                            }
                        }

                        email.MimeContent = new MimeContent("UTF-8", bytes);
                    }
                }
                // Set before Save, so even when Save throws, a retry saves again without rereading
                // the file.
                flag = true;
                email.Save(folderId);

                // Success is reported as the text "true" because every outcome goes back to the
                // COM caller as a string.
                return "true";
            }
            catch (ServiceRequestException)
            {
                return "Request Exception";
            }
            catch (ServerBusyException)
            {
                // ServerBusyException derives from ServiceResponseException, so it has to be
                // caught above it for this message to be reachable.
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
            catch(Exception e)
            {
                return e.Message;
            }
        }
    }
}
