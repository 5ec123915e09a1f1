/*
 * Checks that OfficeAppointment stores an appointment in the Calendar folder of a Mailbox that
 * StandIn.StartAndConnect has started and connected, with each value under the expected element or
 * extended property. Temp files supply the attachments and the ICS content. The saved XElement is
 * read back with StandIn.AssertValues and StandIn.ExtendedProperty. A second test checks the text
 * answered for an unknown time zone, and a third drives OfficeRecurrence through several
 * recurrence types and compares the saved Recurrence element.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ExchangeServer;
using Xunit;

namespace OfficeClassLibrary1.Tests
{
    public class OfficeAppointmentTests
    {
        [Fact]
        public void CreateAppointmentSavesEveryValueInCalendar()
        {
            // The library keeps its connection in static fields, so this call also points every
            // later library call in the test at this new mailbox.
            Mailbox mailbox = StandIn.StartAndConnect();
            string agenda = Path.GetTempFileName();
            File.WriteAllText(agenda, "agenda");
            string logo = Path.GetTempFileName();
            File.WriteAllBytes(logo, new byte[] { 9, 8, 7 });
            string ics = Path.GetTempFileName();
            File.WriteAllText(ics, "BEGIN:VCALENDAR\r\nEND:VCALENDAR\r\n");

            IOfficeAppointment appointment = new OfficeAppointment();
            appointment.setSubject("Review");
            appointment.setStart(new DateTime(2027, 1, 4, 9, 0, 0));
            appointment.setEnd(new DateTime(2027, 1, 4, 10, 0, 0));
            appointment.setLocation("Room 1");
            // The time zone setters answer the text "true" on success, not a bool, and the ids
            // come back unchanged as StartTimeZone and EndTimeZone.
            Assert.Equal("true", appointment.setStartTimeZone("Europe/Berlin"));
            Assert.Equal("true", appointment.setEndTimeZone("Europe/London"));
            appointment.setRequiredAttendees("a@example.com;b@example.com", ';');
            appointment.setOptionalAttendees("c@example.com", ';');
            appointment.setMeetingOrganizer("boss@example.com");
            appointment.setReminderMinutesBeforeStart(15);
            // Busy status 2 is expected to be saved as LegacyFreeBusyStatus Busy.
            appointment.setBusyStatus(2);
            // Both bodies are set: the HTML becomes Body with BodyType HTML, and the RTF goes
            // separately into extended property 0x1009.
            appointment.setHTMLBody("<b>Agenda</b>");
            appointment.setRTFBody("{\\rtf1 A}");
            // The name "ignored" is expected not to be used: the first saved attachment carries
            // the temp file's own name, IsInline false and no ContentId element.
            appointment.setAttachment("ignored", agenda, false, null, 5);
            // An inline attachment keeps its given name and content id, and its Content is the
            // base64 of the bytes 9, 8, 7, which is "CQgH".
            appointment.setAttachment("logo.png", logo, true, "logo@review", 1);
            // The ICS file's raw bytes are expected back, base64 encoded, as MimeContent/Content.
            appointment.setIcs(ics);
            Assert.Equal("true", appointment.CreateAppointment());

            // No folder id is given, and Assert.Single requires exactly one item in Calendar.
            XElement item = Assert.Single(mailbox.Root.Children.Single(f => f.DisplayName == "Calendar").Items);
            Assert.Equal("Appointment", item.Name);
            StandIn.AssertValues(item,
                ("Subject", "Review"), ("Start", "2027-01-04T09:00:00"), ("End", "2027-01-04T10:00:00"), ("Location", "Room 1"),
                ("StartTimeZone", "Europe/Berlin"), ("EndTimeZone", "Europe/London"),
                ("ReminderMinutesBeforeStart", "15"), ("LegacyFreeBusyStatus", "Busy"), ("Body/BodyType", "HTML"),
                ("Body/Text", "<b>Agenda</b>"), ("MimeContent/Content", Convert.ToBase64String(File.ReadAllBytes(ics))));
            Assert.Equal("boss@example.com", StandIn.ExtendedProperty(item, 0x0065));
            // Worked example of CompressedRtf.FromRtf: {\rtf1 A} is 9 ASCII bytes, so the first
            // size is 12 + 9 = 21 and the second is 9, followed by the bytes of "MELA", a zero CRC
            // and then the text itself.
            Assert.Equal(new byte[] { 21, 0, 0, 0, 9, 0, 0, 0, 0x4D, 0x45, 0x4C, 0x41, 0, 0, 0, 0 }.Concat(Encoding.ASCII.GetBytes("{\\rtf1 A}")),
                Convert.FromBase64String(StandIn.ExtendedProperty(item, 0x1009)));
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, item.Element("RequiredAttendees").Elements().Select(e => e.Value));
            Assert.Equal(new[] { "c@example.com" }, item.Element("OptionalAttendees").Elements().Select(e => e.Value));
            XElement[] attachments = item.Element("Attachments").Elements().ToArray();
            // Attachments keep the order of the setAttachment calls, so index 0 is the agenda file
            // and index 1 is the logo.
            Assert.Equal((Path.GetFileName(agenda), "false"), (attachments[0].Element("Name").Value, attachments[0].Element("IsInline").Value));
            Assert.Null(attachments[0].Element("ContentId"));
            Assert.Equal(("logo.png", "true", "logo@review", "CQgH"),
                (attachments[1].Element("Name").Value, attachments[1].Element("IsInline").Value, attachments[1].Element("ContentId").Value, attachments[1].Element("Content").Value));
        }

        [Fact]
        public void SetStartTimeZoneAnswersTheErrorForAnUnknownId()
        {
            StandIn.StartAndConnect();
            // An unknown id gives an error text that names the id instead of "true".
            string answer = new OfficeAppointment().setStartTimeZone("No/Such_Zone");
            Assert.NotEqual("true", answer);
            Assert.Contains("No/Such_Zone", answer);
        }

        [Fact]
        public void RecurrenceBecomesTheMatchingPatternWithItsEnd()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            MailFolder calendar = mailbox.Root.Children.Single(f => f.DisplayName == "Calendar");
            // Every setter is called in every case, so each case shows which fields its type uses.
            // The values are interval 2, month 3, 10 occurrences by default, a start time of 4
            // January 2027 and a pattern start of 5 January 2027. Items accumulate in Calendar, so
            // Last picks the one just saved.
            XElement Saved(int type, int mask, int instance, bool regenerate, bool noEnd, DateTime patternEnd, int occurrences = 10)
            {
                IOfficeRecurrence recurrence = new OfficeRecurrence();
                recurrence.setRecurrenceType(type);
                recurrence.setDayOfWeekMask(mask);
                recurrence.setInstance(instance);
                recurrence.setREgenerate(regenerate);
                recurrence.setNoEndDate(noEnd);
                recurrence.setPatternEndDate(patternEnd);
                recurrence.setInterval(2);
                recurrence.setMonthOfYear(3);
                recurrence.setOccurrences(occurrences);
                recurrence.setStartTime(new DateTime(2027, 1, 4));
                recurrence.setPatternStartDate(new DateTime(2027, 1, 5));
                IOfficeAppointment appointment = new OfficeAppointment();
                appointment.setSubject("Series");
                appointment.setRecurrence(recurrence);
                Assert.Equal("true", appointment.CreateAppointment());
                return calendar.Items.Last().Element("Recurrence");
            }
            // Returns the Type attribute first, then each named child's text, or null where that
            // element is missing.
            string[] Fields(XElement recurrence, params string[] names) =>
                names.Select(name => recurrence.Element(name)?.Value).Prepend(recurrence.Attribute("Type").Value).ToArray();
            // Passed as the pattern end in each case that expects no EndDate.
            DateTime outlookNoEnd = new DateTime(4501, 1, 1);

            // Weekly: the mask's bits become the days; starts on the pattern's start date, not the start time's; never ends.
            XElement weekly = Saved(1, 2 | 8 | 32, 0, false, true, outlookNoEnd);
            // StartDate is the pattern start of 2027-01-05, not the start time of 4 January.
            // Because noEnd is true, both count and end date stay unset even though 10 occurrences
            // were passed.
            Assert.Equal(new[] { "WeeklyPattern", "2027-01-05T00:00:00", "2", null, null }, Fields(weekly, "StartDate", "Interval", "NumberOfOccurrences", "EndDate"));
            // The mask 2 | 8 | 32 = 42 yields Monday, Wednesday and Friday in that order. In the
            // later cases, 62 = 2 + 4 + 8 + 16 + 32 is expected as Weekday, and 127, every bit
            // from 1 to 64, as Day.
            Assert.Equal(new[] { "Monday", "Wednesday", "Friday" }, weekly.Element("DaysOfTheWeek").Elements().Select(e => e.Value));

            // Month-nth: the weekday mask and instance 5 become Weekday and Last; ends after the occurrences.
            Assert.Equal(new[] { "RelativeMonthlyPattern", "Weekday", "Last", "10", null },
                Fields(Saved(3, 62, 5, false, false, outlookNoEnd), "DayOfTheWeek", "DayOfTheWeekIndex", "NumberOfOccurrences", "EndDate"));

            // Year-nth: mask 127 and instance 1 become Day and First, in the month.
            Assert.Equal(new[] { "RelativeYearlyPattern", "Day", "First", "March" },
                Fields(Saved(6, 127, 1, false, true, outlookNoEnd), "DayOfTheWeek", "DayOfTheWeekIndex", "Month"));

            // Yearly: the month and the pattern's start date.
            Assert.Equal(new[] { "YearlyPattern", "2027-01-05T00:00:00", "March" }, Fields(Saved(5, 0, 0, false, true, outlookNoEnd), "StartDate", "Month"));

            // Regenerate: the regeneration pattern of the type; an end date before 4500-09-01 ends it then, with no count set.
            Assert.Equal(new[] { "DailyRegenerationPattern", "2027-01-05T00:00:00", null, "2027-03-01T00:00:00" },
                Fields(Saved(0, 0, 0, true, false, new DateTime(2027, 3, 1), 0), "StartDate", "NumberOfOccurrences", "EndDate"));
        }
    }
}
