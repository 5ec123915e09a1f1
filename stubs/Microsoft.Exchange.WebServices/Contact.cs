// Replacement of the EWS Managed API (stand-in, not Microsoft's code): the contact item.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum FileAsMapping { None, CompanySurnameGivenName }

    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }

    public enum ImAddressKey { ImAddress1 }

    public enum PhysicalAddressKey { Home, Business, Other }

    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone, HomePhone2,
        Isdn, MobilePhone, OtherFax, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service) { }

        public string Initials { get => Get<string>(); set => Set(value); }
        public string GivenName { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string Surname { get => Get<string>(); set => Set(value); }
        public string DisplayName { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string Profession { get => Get<string>(); set => Set(value); }
        public string Mileage { get => Get<string>(); set => Set(value); }
        public string Manager { get => Get<string>(); set => Set(value); }
        public string AssistantName { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public string OfficeLocation { get => Get<string>(); set => Set(value); }
        public string SpouseName { get => Get<string>(); set => Set(value); }
        public string BusinessHomePage { get => Get<string>(); set => Set(value); }
        public DateTime Birthday { get => Get<DateTime>(); set => Set(value); }
        public DateTime WeddingAnniversary { get => Get<DateTime>(); set => Set(value); }
        public StringList Children { get => Get<StringList>(); set => Set(value); }
        public FileAsMapping FileAsMapping { get => Get<FileAsMapping>(); set => Set(value); }
        /// <summary>
        /// These four are plain dictionaries here, whereas the EWS Managed API uses its own
        /// dictionary classes for phone numbers and for email, IM and physical addresses.
        /// </summary>
        public Dictionary<PhoneNumberKey, string> PhoneNumbers => GetOrAdd<Dictionary<PhoneNumberKey, string>>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses => GetOrAdd<Dictionary<EmailAddressKey, EmailAddress>>();
        public Dictionary<ImAddressKey, string> ImAddresses => GetOrAdd<Dictionary<ImAddressKey, string>>();
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses => GetOrAdd<Dictionary<PhysicalAddressKey, PhysicalAddressEntry>>();

        public void SetContactPicture(string fileName)
        {
            // The picture is kept as a value named ContactPicture, not in Attachments as in the
            // EWS Managed API, and the file is read only when Save turns the value into XML.
            Set(new FileAttachment("ContactPicture.jpg", fileName), "ContactPicture");
        }
    }
}
