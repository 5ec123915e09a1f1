/*
 * Checks OfficeConnection against a Mailbox started through StandIn. Connecting fails on a wrong
 * password and on a URL where nothing listens, and addFolderTree creates, reuses and registers
 * folders, which are read back through the static OfficeConnection.FolderList keyed by the
 * caller's id.
 */
using System.Linq;
using ExchangeServer;
using Xunit;

namespace OfficeClassLibrary1.Tests
{
    public class OfficeConnectionTests
    {
        [Fact]
        public void ConnectsOnlyWithTheRightCredentialsToAListeningServer()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            // A bad password gives false rather than an exception, and after Stop a free port with
            // no listener gives false as well.
            Assert.False(new OfficeConnection().connectToExchange(4, "user", "wrong", mailbox.Url));
            mailbox.Stop();
            Assert.False(new OfficeConnection().connectToExchange(4, "user", "secret", StandIn.FreeUrl()));
        }

        [Fact]
        public void AddFolderTreeMakesMissingFoldersWithTheirClassAndReusesExistingOnes()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            IOfficeConnection connection = new OfficeConnection();

            // The path splits on backslashes: Inbox already exists, while Projects and Calendar
            // are created, the last one as IPF.Appointment.
            Assert.True(connection.addFolderTree(101, "Inbox\\Projects\\Calendar"));
            MailFolder inbox = mailbox.Root.Children.Single(f => f.DisplayName == "Inbox");
            MailFolder projects = Assert.Single(inbox.Children);
            MailFolder calendar = Assert.Single(projects.Children);
            Assert.Equal(("Projects", "IPF.Note"), (projects.DisplayName, projects.FolderClass));
            Assert.Equal(("Calendar", "IPF.Appointment"), (calendar.DisplayName, calendar.FolderClass));
            Assert.Equal(calendar.Id, OfficeConnection.FolderList[101].UniqueId);

            // Names match regardless of case, so nothing new is created and id 102 maps to the
            // same folder as 101.
            Assert.True(connection.addFolderTree(102, "inbox\\PROJECTS\\Calendar"));
            Assert.Equal(4, mailbox.Root.Children.Count);
            Assert.Single(inbox.Children);
            Assert.Single(projects.Children);
            Assert.Equal(calendar.Id, OfficeConnection.FolderList[102].UniqueId);

            // An id registered before, as by an earlier import, now stands for the new folder.
            Assert.True(connection.addFolderTree(101, "Tasks"));
            Assert.Equal(mailbox.Root.Children.Single(f => f.DisplayName == "Tasks").Id, OfficeConnection.FolderList[101].UniqueId);
        }
    }
}
