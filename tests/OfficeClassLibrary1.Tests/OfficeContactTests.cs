/*
 * Checks that OfficeContact saves each value it is given into the Contacts folder of a freshly
 * connected Mailbox, including lists, addresses, a picture, an attachment and an extended
 * property. A second contact with only a second email must keep just that address. A second test
 * stops the server before createContact and expects the text answer "Request Exception".
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExchangeServer;
using Xunit;

namespace OfficeClassLibrary1.Tests
{
    public class OfficeContactTests
    {
        [Fact]
        public void CreateContactSavesEveryValueInContacts()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            string picture = Path.GetTempFileName();
            File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
            string attachment = Path.GetTempFileName();
            File.WriteAllText(attachment, "notes");

            IOfficeContact contact = new OfficeContact();
            // Setter names differ from the saved element names: first, middle and last name become
            // GivenName, MiddleName and Surname, and setFullName becomes DisplayName.
            contact.setFirstName("Ada");
            contact.setMiddleName("B.");
            contact.setLastName("Lovelace");
            contact.setFullName("Ada B. Lovelace");
            contact.setInitials("ABL");
            contact.setNickName("Ada");
            contact.setCompanyName("Engines Ltd");
            contact.setJobTitle("Analyst");
            contact.setDepartment("Research");
            contact.setBusinessPhone("111");
            contact.setMobilePhone("222");
            contact.setHomeFax("333");
            contact.setEmail1Address("ada@example.com");
            contact.setEmail2Address("ada2@example.com");
            contact.setEmail3Address("ada3@example.com");
            contact.setIMAddress("ada@im.example.com");
            contact.setHomeAddressStreet("1 Home St");
            contact.setHomeAddressCity("London");
            contact.setBusinessAddressCity("Cambridge");
            contact.setBusinessAddressCountry("UK");
            contact.setOtherAddressPostalCode("OX1");
            contact.setBirthday(new DateTime(1815, 12, 10));
            // Unlike the other setters used here, setWeddingAnniversary answers a result text,
            // "true" on success.
            Assert.Equal("true", contact.setWeddingAnniversary(new DateTime(1835, 7, 8)));
            // Comma-separated text is split into one element per entry, in order, for both
            // Categories and Children.
            contact.setCategories("Friends,Work");
            contact.setChildren("Byron,Annabella");
            // The picture file's bytes 1, 2, 3 are expected back as the base64 "AQID" under
            // ContactPicture/Content.
            contact.setContactPicture(picture);
            contact.setAttachment("notes.txt", attachment, false, null, 1);
            contact.setTextBody("Met at the salon.");
            // Extended properties take a tag, a second number and a value, and answer a bool; the
            // value comes back under tag 0x3A45.
            Assert.True(contact.setExtendedProperty(0x3A45, 30, "Countess"));
            Assert.Equal("true", contact.createContact());

            var second = new OfficeContact();
            // A null first address must leave no EmailAddress1 element, so this contact lists
            // EmailAddress2 alone.
            second.setEmail1Address(null);
            second.setEmail2Address("other@example.com");
            Assert.Equal("true", second.createContact());

            MailFolder contacts = mailbox.Root.Children.Single(f => f.DisplayName == "Contacts");
            // Items are kept in save order, so index 0 is the full contact.
            Assert.Equal(2, contacts.Items.Count);
            XElement item = contacts.Items[0];
            Assert.Equal("Contact", item.Name);
            // FileAsMapping is never set in this test, yet CompanySurnameGivenName is expected.
            StandIn.AssertValues(item,
                ("GivenName", "Ada"), ("MiddleName", "B."), ("Surname", "Lovelace"), ("DisplayName", "Ada B. Lovelace"),
                ("Initials", "ABL"), ("NickName", "Ada"), ("CompanyName", "Engines Ltd"), ("JobTitle", "Analyst"),
                ("Department", "Research"), ("PhoneNumbers/BusinessPhone", "111"), ("PhoneNumbers/MobilePhone", "222"),
                ("PhoneNumbers/HomeFax", "333"), ("EmailAddresses/EmailAddress1/Address", "ada@example.com"),
                ("EmailAddresses/EmailAddress2/Address", "ada2@example.com"), ("EmailAddresses/EmailAddress3/Address", "ada3@example.com"),
                ("ImAddresses/ImAddress1", "ada@im.example.com"), ("PhysicalAddresses/Home/Street", "1 Home St"),
                ("PhysicalAddresses/Home/City", "London"), ("PhysicalAddresses/Business/City", "Cambridge"),
                ("PhysicalAddresses/Business/CountryOrRegion", "UK"), ("PhysicalAddresses/Other/PostalCode", "OX1"),
                ("Birthday", "1815-12-10T00:00:00"), ("WeddingAnniversary", "1835-07-08T00:00:00"),
                ("FileAsMapping", "CompanySurnameGivenName"), ("Body/BodyType", "Text"), ("Body/Text", "Met at the salon."),
                ("Attachments/FileAttachment/Name", "notes.txt"), ("Attachments/FileAttachment/Content", Convert.ToBase64String(File.ReadAllBytes(attachment))),
                ("ContactPicture/Content", "AQID"));
            Assert.Equal(new[] { "Friends", "Work" }, item.Element("Categories").Elements().Select(e => e.Value));
            Assert.Equal(new[] { "Byron", "Annabella" }, item.Element("Children").Elements().Select(e => e.Value));
            Assert.Equal("Countess", StandIn.ExtendedProperty(item, 0x3A45));
            Assert.Equal(new[] { "EmailAddress2" }, contacts.Items[1].Element("EmailAddresses").Elements().Select(e => e.Name.LocalName));
        }

        [Fact]
        public void CreateContactAnswersRequestExceptionWhenTheServerIsGone()
        {
            Mailbox mailbox = StandIn.StartAndConnect();
            var contact = new OfficeContact();
            contact.setFirstName("Ada");
            // Stopping after setup makes the save itself fail, and createContact is expected to
            // answer with a text rather than throw.
            mailbox.Stop();
            Assert.Equal("Request Exception", contact.createContact());
        }
    }
}
