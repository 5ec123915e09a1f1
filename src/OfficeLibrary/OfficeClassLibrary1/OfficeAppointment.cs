/*
 * Builds a single Exchange calendar appointment through a series of COM-visible setter calls and
 * then saves it to the Calendar folder with CreateAppointment. The Appointment object is bound to
 * the shared OfficeConnection.service when the instance is created, so connectToExchange must have
 * succeeded before an OfficeAppointment is constructed. Most setters copy their argument straight
 * onto the appointment. The recurrence and the ICS file path are only held in fields and applied
 * inside CreateAppointment. Methods that can fail report through a string that is "true" on
 * success or the exception message otherwise.
 */
namespace OfficeClassLibrary1
{
	using System;
	using System.IO;
	using System.Security.Authentication;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography.X509Certificates;
	using System.Net.Security;
	using Microsoft.Exchange.WebServices.Data;
	using System.Net.Mail;


	[Guid("78E6BA82-DDE2-4830-B119-7731497108D1")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("OfficeClassLibrary1.OfficeAppointment")]

	public class OfficeAppointment : IOfficeAppointment
	{
		/// <summary>
		/// Reads the static service once, at construction; a later reconnect does not rebind an
		/// existing instance.
		/// </summary>
		private Appointment appointment = new Appointment(OfficeConnection.service);
		private IOfficeRecurrence recurrence;
		/// <summary>
		/// Index that the next attachment added by setAttachment is expected to occupy, so hidden
		/// attachments can be found right after they are added.
		/// </summary>
		private int Attachmentcounter = 0;

		private string icspath;
		/// <summary>
		/// Becomes true on the first CreateAppointment call, so the ICS and recurrence setup runs
		/// at most once per instance.
		/// </summary>
		bool flag = false;

		public void setSubject(string subject)
		{
			appointment.Subject = subject;
		}

		public void setStart(DateTime start)
		{
			appointment.Start = start;
		}

		public void setEnd(DateTime end)
		{
			appointment.End = end;
		}


		public void setIsAllDayEvent(bool flag)
		{
			appointment.IsAllDayEvent = flag;
		}

		public void setBusyStatus(int flag)
		{
			// The integer is cast to LegacyFreeBusyStatus without a range check.
			appointment.LegacyFreeBusyStatus = (LegacyFreeBusyStatus)(flag);
		}

		public void setConferenceType(int type)
		{
			appointment.ConferenceType = type;
		}

		/// <summary>
		/// Returns "true" or the exception message, for example when FindSystemTimeZoneById does
		/// not recognise the id.
		/// </summary>
		public string setEndTimeZone(string id)
		{
			try
			{
				appointment.EndTimeZone = TimeZoneInfo.FindSystemTimeZoneById(id);
				return "true";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		public void setLocation(string Location)
		{
			appointment.Location = Location;
		}

		/// <summary>
		/// Set recurrence of the appointment
		/// </summary>
		public void setRecurrence(IOfficeRecurrence recurrence)
		{
			this.recurrence = recurrence;
		}

		public void setIsOnlineMeeting(bool flag)
		{
			appointment.IsOnlineMeeting = flag;
		}

		public void setMeetingWorkspaceUrl(string url)
		{
			appointment.MeetingWorkspaceUrl = url;
		}

		public void setMeetingOrganizer(string organizerEmail)
		{
			// Organizer is read-only: the organizer goes in PR_SENT_REPRESENTING_EMAIL_ADDRESS.
			appointment.SetExtendedProperty(new ExtendedPropertyDefinition(0x0065, MapiPropertyType.String), organizerEmail);
		}

		public void setNetShowUrl(string netShowUrl)
		{
			appointment.NetShowUrl = netShowUrl;
		}

		/// <summary>
		/// Each piece of the split is added as an attendee, including the empty pieces that
		/// consecutive or trailing separators produce; a null string throws before anything is
		/// added.
		/// </summary>
		public void setOptionalAttendees(string optionalAttendees, char separator)
		{
			string[] mail = optionalAttendees.Split(separator);
			foreach (string email in mail)
			{
				appointment.OptionalAttendees.Add(email);
			}
		}

		public void setReminderMinutesBeforeStart(int reminderMinutesBeforeStart)
		{
			appointment.ReminderMinutesBeforeStart = reminderMinutesBeforeStart;
		}

		public void setRequiredAttendees(string requiredAttendees, char separator)
		{
			string[] mail = requiredAttendees.Split(separator);
			foreach (string email in mail)
			{
				appointment.RequiredAttendees.Add(email);
			}
		}

		public void setIsResponseRequested(Boolean isResponseRequested)
		{
			appointment.IsResponseRequested = isResponseRequested;
		}


		/// <summary>
		/// Null input is ignored, and any exception from compression or setting the property is
		/// swallowed, so the caller gets no sign of failure.
		/// </summary>
		public void setRTFBody(string rtfBody)
		{
			try
			{
				if (rtfBody != null)
				{
					// The binary property receives the RTF text compressed by
					// CompressedRtf.FromRtf rather than the raw RTF string.
					ExtendedPropertyDefinition prop = new ExtendedPropertyDefinition(0x1009, MapiPropertyType.Binary);
					appointment.SetExtendedProperty(prop, CompressedRtf.FromRtf(rtfBody));
				}
			}
			catch (Exception e)
			{

			}

		}
		public void setHTMLBody(string htmlBody)
		{
			try
			{
				if (htmlBody != null)
				{
					appointment.Body = new MessageBody(BodyType.HTML, htmlBody);

				}
			}
			catch (Exception e)
			{

			}
		}

		public void setTextBody(string textBody)
		{
			try
			{
				if (textBody != null)
				{
					appointment.Body = new MessageBody(BodyType.Text, textBody);
				}
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// Type 5 passes only the path; any other type also passes the display name. A hidden
		/// attachment is marked inline with the given content id, located by Attachmentcounter.
		/// </summary>
		public void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType)
		{
			int attachmentTypeFile = 5;
			if (attachmentType == attachmentTypeFile)
			{
				appointment.Attachments.AddFileAttachment(attachmentPath);
			}
			else {
				appointment.Attachments.AddFileAttachment(name, attachmentPath);
			}

			if (hidden)
			{
				appointment.Attachments[Attachmentcounter].IsInline = true;
				appointment.Attachments[Attachmentcounter].ContentId = cid;
			}

			Attachmentcounter++;

		}

		/// <summary>
		/// Returns false instead of throwing when the tag, the type cast or the value is rejected.
		/// </summary>
		public bool setExtendedProperty(int tag, int dataType, object value)
		{
			try
			{
				appointment.SetExtendedProperty(new ExtendedPropertyDefinition(tag, (MapiPropertyType)dataType), value);
				return true;
			}
			catch (Exception e)
			{
				return false;
			}

		}

		/// <summary>
		/// Only the path is stored; the file is read when CreateAppointment runs.
		/// </summary>
		public void setIcs(string path)
		{
			icspath = path;
		}

		public string setStartTimeZone(string id)
		{
			try
			{
				appointment.StartTimeZone = TimeZoneInfo.FindSystemTimeZoneById(id);
				return "true";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// On the first call this loads the ICS file into MimeContent and attaches the recurrence,
		/// then saves to the Calendar folder. It returns "true", or the message of any exception.
		/// </summary>
		public string CreateAppointment()
		{
			
			try
			{

			if (flag == false)
			{

				// A null recurrence casts to null and skips the recurrence step; an
				// IOfficeRecurrence of another class throws here.
				OfficeRecurrence myRecurrence = (OfficeRecurrence) recurrence;

				if (icspath != null)
				{
					using (FileStream fs = new FileStream(icspath, FileMode.Open, FileAccess.Read))
					{
						byte[] fileContents = new byte[fs.Length];
						int size = (int)fs.Length;
						int offset = 0;

						// Stream.Read may return fewer bytes than requested, so reading repeats
						// until the length is filled; a zero read ends the loop early at end of
						// stream.
						while (size > 0)
						{
							int read = fs.Read(fileContents, offset, size);
							if (read == 0)
								break;

							offset += read;
							size -= read;
						}

						// The whole file becomes the item's MIME content, tagged with the UTF-8
						// charset.
						appointment.MimeContent = new MimeContent("UTF-8", fileContents);
					}
				}
				if (myRecurrence != null)
				{
					appointment.Recurrence = myRecurrence.AddRecurrence(myRecurrence.recPattern);
				}
			}
				// Set before Save, so a retry after a failed save goes straight to Save without
				// repeating the setup.
				flag = true;
				appointment.Save(WellKnownFolderName.Calendar);
				return "true";
			

			}
			catch (Exception e)
			{
				return e.Message;
			}
		}
        }
    }
