/*
 * Checks that OfficeTask.CreateTask saves every field into the Tasks folder, along with an
 * attachment, a monthly recurrence, a flag, an extended property and the EML content. It saves the
 * same task twice, first with status 2 and then with status 4.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExchangeServer;
using Xunit;

namespace OfficeClassLibrary1.Tests
{
    public class OfficeTaskTests
    {
        [Fact]
        public void CreateTaskSavesEveryValueAndTheEmlInTasks()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            string eml = Path.GetTempFileName();
            File.WriteAllText(eml, "Subject: Report\r\n\r\nDue soon\r\n");
            string sheet = Path.GetTempFileName();
            File.WriteAllText(sheet, "figures");

            // Status 2 is expected as Completed and 4 as Deferred, and the two passes differ only
            // in status.
            foreach (int status in new[] { 2, 4 })
            {
                IOfficeRecurrence recurrence = new OfficeRecurrence();
                // Recurrence type 2 with day of month 15 becomes a MonthlyPattern, and no end is
                // set.
                recurrence.setRecurrenceType(2);
                recurrence.setPatternStartDate(new DateTime(2027, 2, 1));
                recurrence.setInterval(1);
                recurrence.setDayOfMonth(15);
                recurrence.setNoEndDate(true);

                IOfficeTask task = new OfficeTask();
                task.setSubject("Report");
                task.setTextBody("Write it.");
                task.setStartDate(new DateTime(2027, 2, 1));
                task.setDueDate(new DateTime(2027, 2, 15));
                task.setCompletedDate(new DateTime(2027, 2, 14));
                task.setStatus(status);
                task.setPercentComplete(50);
                task.setTotalWork(120);
                task.setActualWork(60);
                // setFlag takes no value, and the test only requires a Flag element to exist.
                task.setFlag();
                task.setAttachment("sheet.csv", sheet, false, null, 1);
                task.setRecurrence(recurrence);
                // The value here is the int 7, which comes back as the text "7" under tag 0x8104.
                Assert.True(task.setExtendedProperty(0x8104, 3, 7));
                // The EML file's bytes are expected as MimeContent/Content alongside the separate
                // text body.
                task.setEML(eml);
                Assert.Equal("true", task.CreateTask());
            }

            MailFolder tasks = mailbox.Root.Children.Single(f => f.DisplayName == "Tasks");
            Assert.Equal(2, tasks.Items.Count);
            XElement item = tasks.Items[0];
            Assert.Equal("Task", item.Name);
            StandIn.AssertValues(item,
                ("Subject", "Report"), ("Body/Text", "Write it."), ("StartDate", "2027-02-01T00:00:00"), ("DueDate", "2027-02-15T00:00:00"),
                ("CompleteDate", "2027-02-14T00:00:00"), ("Status", "Completed"), ("PercentComplete", "50"), ("TotalWork", "120"),
                ("ActualWork", "60"), ("Attachments/FileAttachment/Name", "sheet.csv"), ("Recurrence/DayOfMonth", "15"), ("MimeContent/Content", Convert.ToBase64String(File.ReadAllBytes(eml))));
            Assert.Equal("MonthlyPattern", (string)item.Element("Recurrence").Attribute("Type"));
            Assert.NotNull(item.Element("Flag"));
            Assert.Equal("7", StandIn.ExtendedProperty(item, 0x8104));
            Assert.Equal("Deferred", tasks.Items[1].Element("Status").Value);
        }
    }
}
