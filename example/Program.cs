// Plays the part of the program that calls OfficeClassLibrary1: connects, builds a folder tree, uploads an
// EML file into it, creates a contact, an appointment with a weekly recurrence and a task, and prints each
// answer. Run: dotnet run --project example -- <url> <user> <password> <eml-file>
using System;
using OfficeClassLibrary1;

if (args.Length != 4)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <url> <user> <password> <eml-file>");
    return 2;
}

var connection = new OfficeConnection();
// The library takes version, user, password and then URL, while the command line gives the URL
// first. The 4 is cast to ExchangeVersion.
bool connected = connection.connectToExchange(4, args[1], args[2], args[0]);
Console.WriteLine("connectToExchange: " + connected);
// OfficeAppointment reads the static OfficeConnection.service when it is built, so the objects
// below cannot work without a connection.
if (!connected)
{
    return 1;
}
// Stores the last folder of the tree in OfficeConnection.FolderList under key 1.
Console.WriteLine("addFolderTree: " + connection.addFolderTree(1, "Inbox\\Imported"));

IOfficeEmail mail = new OfficeMail();
mail.setEmlPath(args[3]);
mail.setImportance(2);
Console.WriteLine("UploadMIMEEmail: " + mail.UploadMIMEEmail(1));

IOfficeContact contact = new OfficeContact();
contact.setFirstName("Ada");
contact.setLastName("Lovelace");
contact.setEmail1Address("ada@example.com");
Console.WriteLine("createContact: " + contact.createContact());

// Tomorrow at 09:00 local time.
DateTime start = DateTime.Today.AddDays(1).AddHours(9);
IOfficeRecurrence weekly = new OfficeRecurrence();
weekly.setRecurrenceType(1);
weekly.setStartTime(start);
weekly.setInterval(1);
// Mask 2 is Monday, as the recurrence tests show: 2, 8 and 32 become Monday, Wednesday and Friday.
weekly.setDayOfWeekMask(2);
weekly.setPatternStartDate(start.Date);
weekly.setPatternEndDate(start.Date.AddDays(70));
IOfficeAppointment appointment = new OfficeAppointment();
appointment.setSubject("Weekly review");
appointment.setStart(start);
appointment.setEnd(start.AddHours(1));
appointment.setRecurrence(weekly);
Console.WriteLine("CreateAppointment: " + appointment.CreateAppointment());

IOfficeTask task = new OfficeTask();
task.setSubject("Write the report");
task.setDueDate(start.AddDays(7));
task.setStatus(1);
Console.WriteLine("CreateTask: " + task.CreateTask());
return 0;
