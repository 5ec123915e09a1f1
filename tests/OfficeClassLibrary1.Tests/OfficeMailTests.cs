/*
 * Checks that OfficeMail.UploadMIMEEmail stores the EML file as MIME content in the folder that
 * addFolderTree registered under the given id. Importance, message flags, received time, RTF and
 * an extended property are stored with it, and an unregistered id saves nothing.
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
    public class OfficeMailTests
    {
        [Fact]
        public void UploadMIMEEmailSavesTheEmlIntoTheRegisteredFolderOnly()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            Assert.True(new OfficeConnection().addFolderTree(7, "Inbox\\Projects\\2026"));
            string eml = Path.GetTempFileName();
            File.WriteAllText(eml, "Subject: Hello\r\n\r\nHi\r\n");

            // Uploading the same file twice gives two items, so nothing is merged.
            for (int i = 0; i < 2; i++)
            {
                IOfficeEmail mail = new OfficeMail();
                mail.setEmlPath(eml);
                mail.setMessageFlags(1);
                mail.setReceivedTime(new DateTime(2026, 3, 4, 5, 6, 7));
                mail.setRTFBody("{\\rtf1 Hi}");
                mail.setImportance(2);
                Assert.True(mail.setExtendedProperty(0x0037, 30, "Hello"));
                Assert.Equal("true", mail.UploadMIMEEmail(7));
            }

            // Walks Inbox, Projects and 2026 by position; these are the folders made at the start.
            MailFolder folder = mailbox.Root.Children[0].Children[0].Children[0];
            Assert.Equal("2026", folder.DisplayName);
            Assert.Equal(2, folder.Items.Count);
            XElement item = folder.Items[0];
            Assert.Equal("EmailMessage", item.Name);
            Assert.Equal(File.ReadAllBytes(eml), Convert.FromBase64String(item.Element("MimeContent").Element("Content").Value));
            Assert.Equal("High", item.Element("Importance").Value);
            // Message flags and received time are expected under tags 3591 and 3590, and the RTF
            // under 4105, which is 0x1009. {\rtf1 Hi} is 10 bytes, so the first size is 12 + 10 =
            // 22.
            Assert.Equal("1", StandIn.ExtendedProperty(item, 3591));
            Assert.Equal("2026-03-04T05:06:07", StandIn.ExtendedProperty(item, 3590));
            // PR_RTF_COMPRESSED holds the RTF uncompressed: the sizes, "MELA", a zero CRC, then the text.
            Assert.Equal(new byte[] { 22, 0, 0, 0, 10, 0, 0, 0, 0x4D, 0x45, 0x4C, 0x41, 0, 0, 0, 0 }.Concat(Encoding.ASCII.GetBytes("{\\rtf1 Hi}")),
                Convert.FromBase64String(StandIn.ExtendedProperty(item, 4105)));
            Assert.Equal("Hello", StandIn.ExtendedProperty(item, 0x0037));

            var lost = new OfficeMail();
            lost.setEmlPath(eml);
            // Id 8 was never registered, so the answer is "Folder id is null" and the folder still
            // holds two items.
            Assert.Equal("Folder id is null", lost.UploadMIMEEmail(8));
            Assert.Equal(2, folder.Items.Count);
        }
    }
}
