/*
 * Declares the dual COM interface through which a client builds a contact by calling one setter
 * per field, most of them taking a single string, and finally calls createContact, which returns a
 * string. The attachment and extended-property setters have the same signatures as those on the
 * task and appointment interfaces, so one client routine can drive several item kinds.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Exchange.WebServices.Data;

namespace OfficeClassLibrary1
{
    [GuidAttribute("FBD3FB01-7BF8-4618-83AF-FDC3029DBB70")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeContact
    {
        /// <summary>
        /// Returns a string instead of a bool so the outcome can carry text; OfficeTask.CreateTask,
        /// the shown counterpart, returns "true" on success and an error description otherwise.
        /// </summary>
        String createContact();
        /// <summary>
        /// Takes a file path to the picture rather than the image bytes themselves.
        /// </summary>
        void setContactPicture(String strPath);
        /// <summary>
        /// Same parameter list as IOfficeTask.setAttachment; there, attachmentType 5 ignores name,
        /// and hidden marks the attachment inline under the content id cid.
        /// </summary>
        void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType);
        void setInitials(String Initials);
        void setFirstName(String FirstName);
        void setMiddleName(String MiddleName);
        void setLastName(String LastName);
        void setFullName(String FullName);
        void setCompanyName(String CompanyName);
        void setHome2TelephoneNumber(String Home2TelephoneNumber);
        void setCarTelephoneNumber(String CarTelephoneNumber);
        void setEmail1Address(String Email1Address);
        void setEmail2Address(String Email2Address);
        void setEmail3Address(String Email3Address);
        void setIMAddress(String IMAddress);
        void setSpouseName(String spouseName);
        void setMessageClass(String MessageClass);
        void setHomeAddressStreet(String HomeAddressStreet);
        void setHomeAddressCity(String HomeAddressCity);
        void setHomeAddressState(String HomeAddressState);
        void setHomeAddressPostalCode(String HomeAddressPostalCode);
        void setHomeAddressCountry(String HomeAddressCountry);
        void setBusinessAddressStreet(String BusinessAddressStreet);
        void setBusinessAddressCity(String BusinessAddressCity);
        void setBusinessAddressState(String BusinessAddressState);
        void setBusinessAddressPostalCode(String BusinessAddressPostalCode);
        void setBusinessAddressCountry(String BusinessAddressCountry);
        void setAssistantName(String AssistantName);
        void setBirthday(DateTime birthday);
        void setBusinessHomePage(String BusinessHomePage);
        void setCategories(String Categories);
        void setChildren(String Children);
        void setDepartment(String Department);
        void setJobTitle(String JobTitle);
        void setOfficeLocation(String OfficeLocation);
        void setBusinessFaxNumber(String BusinessFaxNumber);
        void setPagerNumber(String PagerNumber);
        void setOtherTelephoneNumber(String OtherTelephoneNumber);
        void setTextBody(String textBody);
        void setHTMLBody(String htmlBody);
        /// <summary>
        /// Unlike the other field setters this one returns a string, so the caller receives text
        /// back from setting the anniversary.
        /// </summary>
        String setWeddingAnniversary(DateTime weddingAnniversary);
        /// <summary>
        /// Same contract as setExtendedProperty on OfficeMail and OfficeTask, where tag and
        /// dataType become an Exchange ExtendedPropertyDefinition (dataType cast to
        /// MapiPropertyType) and false means the library rejected the value.
        /// </summary>
        bool setExtendedProperty(int tag, int dataType, object value);
        void setProfession(string profession);
        void setNickName(string nickName);
        void setMileage(string mileage);
        void setManagerName(string manager);
        void setAssistantPhone(string assistantPhone);
        void setCallback(string callback);
        void setBusinessPhone(string businessPhone);
        void setBusinessPhone2(string businessPhone2);
        void setCompanyMainPhone(string companyMainPhone);
        void setTtyTddPhone(string ttyTddPhone);
        void setTelex(string telex);
        void setRadioPhone(string radioPhone);
        void setPrimaryPhone(string primaryPhone);
        void setMobilePhone(string mobilePhone);
        void setIsdn(string isdn);
        void setHomeFax(string homeFax);
        void setOtherAddressCountry(string OtherAddressCountry);
        void setOtherAddressPostalCode(string OtherAddressPostalCode);
        void setOtherAddressState(string OtherAddressState);
        void setOtherAddressCity(string OtherAddressCity);
        void setOtherAddressStreet(string OtherAddressStreet);
        void setHomeTelephoneNumber(string HomeTelephoneNumber);
        void setOtherFax(string OtherFax);
        
    }
}
