/*
 * Builds one Exchange contact through COM-visible setter calls and saves it to the Contacts folder
 * with createContact. The Contact is bound to OfficeConnection.service when the instance is
 * created, so the connection has to be opened first. Most setters write straight onto the contact.
 * The home, business and other addresses are gathered in three lazily created entries and attached
 * only inside createContact. Attachments, bodies and extended properties follow the same patterns
 * as in OfficeAppointment.
 */
namespace OfficeClassLibrary1
{
	using System;
	using System.Security.Authentication;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography.X509Certificates;
	using System.Net.Security;
	using System.Net.Sockets;
	using Microsoft.Exchange.WebServices.Data;
	using System.Net.Mail;

	[Guid("8829B1B3-0D5F-4369-9396-59C28BEBEE84")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("OfficeClassLibrary1.OfficeContact")]

	public class OfficeContact : IOfficeContact
	{
		/// <summary>
		/// Takes the static service at construction; reconnecting later does not affect an existing
		/// instance.
		/// </summary>
		private Contact contact = new Contact(OfficeConnection.service);
		/// <summary>
		/// paEntry1 holds the home address, paEntry2 the business address and paEntry3 the other
		/// address; each stays null until one of its setters runs.
		/// </summary>
		private PhysicalAddressEntry paEntry1;
		private PhysicalAddressEntry paEntry2;
		private PhysicalAddressEntry paEntry3;
		public string Department;

		/// <summary>
		/// Position the next attachment added by setAttachment should occupy, used to reach a
		/// hidden attachment right after it is added.
		/// </summary>
		private int Attachmentcounter = 0;
		bool flag = false;

		public void setContactPicture(string strPath)
		{
			contact.SetContactPicture(strPath);
		}

		/// <summary>
		/// Type 5 adds the file by path alone; other types pass the name too. A hidden attachment
		/// is marked inline and given the content id.
		/// </summary>
		public void setAttachment(string name, string attachmentPath, bool hidden, string cid, int attachmentType)
		{
			int attachmentTypeFile = 5;

			if (attachmentType == attachmentTypeFile)
			{
				contact.Attachments.AddFileAttachment(attachmentPath);
			}
			else {
				contact.Attachments.AddFileAttachment(name, attachmentPath);
			}
			if (hidden)
			{
				contact.Attachments[Attachmentcounter].IsInline = true;
				contact.Attachments[Attachmentcounter].ContentId = cid;
			}
			Attachmentcounter++;

		}
		public void setInitials(string Initials)
		{
			contact.Initials = Initials;
		}

		public void setFirstName(string FirstName)
		{
			contact.GivenName = FirstName;
		}

		public void setProfession(string profession)
		{

			contact.Profession = profession;
		}
		public void setNickName(string nickName)
		{
			contact.NickName = nickName;
		}
		public void setMileage(string mileage)
		{
			contact.Mileage = mileage;
		}
		public void setManagerName(string manager)
		{
			contact.Manager = manager;
		}
		public void setBirthday(DateTime birthday)
		{
			contact.Birthday = birthday;
		}

		public void setMiddleName(string MiddleName)
		{
			contact.MiddleName = MiddleName;
		}


		public void setLastName(string LastName)
		{
			contact.Surname = LastName;
		}


		public void setFullName(string FullName)
		{
			contact.DisplayName = FullName;
		}


		public void setCompanyName(string CompanyName)
		{
			contact.CompanyName = CompanyName;
		}


		public void setHome2TelephoneNumber(string Home2TelephoneNumber)
		{
			// Each phone setter assigns into the PhoneNumbers dictionary by key, so calling it
			// again replaces the earlier number.
			contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = Home2TelephoneNumber;
		}


		public void setHomeTelephoneNumber(string HomeTelephoneNumber)
		{
			contact.PhoneNumbers[PhoneNumberKey.HomePhone] = HomeTelephoneNumber;
		}


		public void setOtherFax(string OtherFax)
		{
			contact.PhoneNumbers[PhoneNumberKey.OtherFax] = OtherFax;
		}


		public void setCarTelephoneNumber(string CarTelephoneNumber)
		{
			contact.PhoneNumbers[PhoneNumberKey.CarPhone] = CarTelephoneNumber;
		}

		public void setAssistantPhone(string assistantPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantPhone;
		}


		public void setBusinessFaxNumber(string businessFaxNumber)
		{
			contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFaxNumber;
		}


		public void setCallback(string callback)
		{
			contact.PhoneNumbers[PhoneNumberKey.Callback] = callback;
		}


		public void setHomeFax(string homeFax)
		{
			contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFax;
		}


		public void setIsdn(string isdn)
		{
			contact.PhoneNumbers[PhoneNumberKey.Isdn] = isdn;
		}

		public void setMobilePhone(string mobilePhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilePhone;
		}


		public void setPrimaryPhone(string primaryPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryPhone;
		}


		public void setRadioPhone(string radioPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioPhone;
		}


		public void setTelex(string telex)
		{
			contact.PhoneNumbers[PhoneNumberKey.Telex] = telex;
		}


		public void setTtyTddPhone(string ttyTddPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyTddPhone;
		}

		public void setOtherTelephoneNumber(string otherTelephoneNumber)
		{
			contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherTelephoneNumber;
		}


		public void setPagerNumber(string pagerNumber)
		{
			contact.PhoneNumbers[PhoneNumberKey.Pager] = pagerNumber;
		}


		public void setCompanyMainPhone(string companyMainPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainPhone;
		}


		public void setBusinessPhone2(string businessPhone2)
		{
			contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = businessPhone2;
		}


		public void setBusinessPhone(string businessPhone)
		{
			contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessPhone;
		}


		/// <summary>
		/// A null address leaves any existing entry unchanged; the same rule holds for the second
		/// and third email.
		/// </summary>
		public void setEmail1Address(string Email1Address)
		{
			if (Email1Address != null)
			{
				contact.EmailAddresses[EmailAddressKey.EmailAddress1] = new EmailAddress(Email1Address);
			}
		}


		public void setEmail2Address(string Email2Address)
		{
			if (Email2Address != null)
			{
				contact.EmailAddresses[EmailAddressKey.EmailAddress2] = new EmailAddress(Email2Address);
			}
		}


		public void setEmail3Address(string Email3Address)
		{
			if (Email3Address != null)
			{
				contact.EmailAddresses[EmailAddressKey.EmailAddress3] = new EmailAddress(Email3Address);
			}
		}


		public void setIMAddress(string IMAddress)
		{
			contact.ImAddresses[ImAddressKey.ImAddress1] = IMAddress;
		}


		public void setMessageClass(string MessageClass)
		{
			contact.ItemClass = MessageClass;
		}

		/// <summary>
		/// Every address setter creates its entry on first use, so the street, city, state, postal
		/// code and country can be set in any order.
		/// </summary>
		public void setHomeAddressStreet(string HomeAddressStreet)
		{
				if (paEntry1 == null)
				{
					paEntry1 = new PhysicalAddressEntry();
				}
				paEntry1.Street = HomeAddressStreet;

		}


		public void setHomeAddressCity(string HomeAddressCity)
		{
			if (paEntry1 == null)
			{
				paEntry1 = new PhysicalAddressEntry();
			}
			paEntry1.City = HomeAddressCity;

		}


		public void setHomeAddressState(string HomeAddressState)
		{
			if (paEntry1 == null)
			{
				paEntry1 = new PhysicalAddressEntry();
			}
			paEntry1.State = HomeAddressState;

		}


		public void setHomeAddressPostalCode(string HomeAddressPostalCode)
		{
			if (paEntry1 == null)
			{
				paEntry1 = new PhysicalAddressEntry();
			}
			paEntry1.PostalCode = HomeAddressPostalCode;


		}


		public void setHomeAddressCountry(string HomeAddressCountry)
		{
			if (paEntry1 == null)
			{
				paEntry1 = new PhysicalAddressEntry();
			}
			paEntry1.CountryOrRegion = HomeAddressCountry;
		}


		public void setBusinessAddressStreet(string BusinessAddressStreet)
		{
				if (paEntry2 == null)
				{
					paEntry2 = new PhysicalAddressEntry();
				}
				paEntry2.Street = BusinessAddressStreet;
		

		}


		public void setBusinessAddressCity(string BusinessAddressCity)
		{
			if (paEntry2 == null)
			{
				paEntry2 = new PhysicalAddressEntry();
			}
			paEntry2.City = BusinessAddressCity;


		}


		public void setBusinessAddressState(string BusinessAddressState)
		{
			if (paEntry2 == null)
			{
				paEntry2 = new PhysicalAddressEntry();
			}
			paEntry2.State = BusinessAddressState;

		}


		public void setBusinessAddressPostalCode(string BusinessAddressPostalCode)
		{
			if (paEntry2 == null)
			{
				paEntry2 = new PhysicalAddressEntry();
			}
			paEntry2.PostalCode = BusinessAddressPostalCode;
		}


		public void setBusinessAddressCountry(string BusinessAddressCountry)
		{
			if (paEntry2 == null)
			{
				paEntry2 = new PhysicalAddressEntry();
			}
			paEntry2.CountryOrRegion = BusinessAddressCountry;
		}


		public void setOtherAddressStreet(string OtherAddressStreet)
		{
				if (paEntry3 == null)
				{
					paEntry3 = new PhysicalAddressEntry();
				}
				paEntry3.Street = OtherAddressStreet;
		}


		public void setOtherAddressCity(string OtherAddressCity)
		{
			if (paEntry3 == null)
			{
				paEntry3 = new PhysicalAddressEntry();
			}
			paEntry3.City = OtherAddressCity;

		}


		public void setOtherAddressState(string OtherAddressState)
		{
			if (paEntry3 == null)
			{
				paEntry3 = new PhysicalAddressEntry();
			}
			paEntry3.State = OtherAddressState;
		}


		public void setOtherAddressPostalCode(string OtherAddressPostalCode)
		{
			if (paEntry3 == null)
			{
				paEntry3 = new PhysicalAddressEntry();
			}
			paEntry3.PostalCode = OtherAddressPostalCode;
		}


		public void setOtherAddressCountry(string OtherAddressCountry)
		{
			if (paEntry3 == null)
			{
				paEntry3 = new PhysicalAddressEntry();
			}
			paEntry3.CountryOrRegion = OtherAddressCountry;
		}


		public void setAssistantName(string AssistantName)
		{
			contact.AssistantName = AssistantName;
		}

		public void setBusinessHomePage(string BusinessHomePage)
		{
			contact.BusinessHomePage = BusinessHomePage;
		}


		public void setCategories(string Categories)
		{
			// Splits on commas without trimming, so "A, B" yields "A" and " B"; a null string
			// throws. setChildren behaves the same way.
			contact.Categories = new StringList(Categories.Split(','));
		}


		public void setChildren(string Children)
		{
			contact.Children = new StringList(Children.Split(','));

		}


		public void setDepartment(string Department)
		{
			contact.Department = Department;
		}


		public void setSpouseName(string spouseName)
		{
			contact.SpouseName = spouseName;
		}


		/// <summary>
		/// Returns "true", or the exception message if the assignment fails.
		/// </summary>
		public string setWeddingAnniversary(DateTime weddingAnniversary)
		{
			try
			{
				contact.WeddingAnniversary = weddingAnniversary;
				return "true";
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}


		public void setJobTitle(string JobTitle)
		{
			contact.JobTitle = JobTitle;
		}


		public void setOfficeLocation(string OfficeLocation)
		{
			contact.OfficeLocation = OfficeLocation;
		}
		/// <summary>
		/// Returns false instead of throwing when the tag, type or value is rejected.
		/// </summary>
		public bool setExtendedProperty(int tag, int dataType, object value)
		{
			try
			{
				contact.SetExtendedProperty(new ExtendedPropertyDefinition(tag, (MapiPropertyType)dataType), value);
				return true;
			}
			catch (Exception e)
			{
				return false;
			}

		}
		/// <summary>
		/// Null is ignored and exceptions are swallowed; the text body setter does the same, and
		/// whichever runs last sets the body.
		/// </summary>
		public void setHTMLBody(string htmlBody)
		{
			try
			{
				if (htmlBody != null)
				{
					contact.Body = new MessageBody(BodyType.HTML, htmlBody);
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
					contact.Body = new MessageBody(BodyType.Text, textBody);
				}
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// This method creates a contact object.
		/// </summary>
		public string createContact()
		{
			try
			{
				// Set the file-as mapping before saving.
				if (!flag)
				{

					// The file-as name is built from company, surname and given name.
					contact.FileAsMapping = FileAsMapping.CompanySurnameGivenName;


					// Only the address kinds that had at least one field set are written to the
					// contact.
					if (paEntry1 != null)
					{
						contact.PhysicalAddresses[PhysicalAddressKey.Home] = paEntry1;
					}

					if (paEntry2 != null)
					{
						contact.PhysicalAddresses[PhysicalAddressKey.Business] = paEntry2;
					}
					if (paEntry3 != null)
					{
						contact.PhysicalAddresses[PhysicalAddressKey.Other] = paEntry3;
					}

				}
				// Set before Save, so a retry after a failed save skips the mapping and address
				// steps.
				flag = true;

				// Saves to the well-known Contacts folder, not to a folder recorded by
				// addFolderTree.
				contact.Save(WellKnownFolderName.Contacts);

				return "true";

			}
			catch (ServiceRequestException)
			{
				// Known EWS errors map to fixed strings and anything else returns its message.
				return "Request Exception";
			}
			catch (ServerBusyException)
			{
				// ServerBusyException derives from ServiceResponseException, so its catch has to
				// come before the ServiceResponseException catch; C# rejects a catch that follows
				// one for its base type.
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
