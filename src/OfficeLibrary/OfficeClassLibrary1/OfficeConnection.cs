/*
 * Opens and holds the Exchange Web Services connection that the appointment and contact classes
 * read when they are constructed, and builds folder paths under the message folder root.
 * connectToExchange fills the static fields and checks the connection by binding the root folder.
 * addFolderTree walks a backslash-separated path, finding or creating each level, and records the
 * final folder in a shared map.
 */
namespace OfficeClassLibrary1
{
	using System;
	using System.Collections.Generic;
	using System.Security.Cryptography.X509Certificates;
	using System.Net.Security;
	using Microsoft.Exchange.WebServices.Data;
	using System.Security.Cryptography;
	using System.Threading.Tasks;
	using System.Runtime.InteropServices;

	[Guid("5CFF8B37-C419-4FD1-B5DD-135B34A18CBE")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("OfficeClassLibrary1.OfficeConnection")]

	public class OfficeConnection : IOfficeConnection
	{
		/// <summary>
		/// Static, so every instance and the item classes share one service and one set of
		/// credentials.
		/// </summary>
		public static ExchangeService service;
		public static int exchangeVersion;
		public static string username;
		public static string password;
		public static string url;

		public static Dictionary<long, FolderId> FolderList = new Dictionary<long, FolderId>();

		/// <summary>
		/// Returns true only when the root folder bind succeeds; a bad version number, URL or
		/// credentials makes it return false.
		/// </summary>
		public bool connectToExchange(int eVer, string user, string pass, string url)
		{
			bool ok = false;
			try
			{
				exchangeVersion = eVer;
				username = user;
				password = pass;

				service = new ExchangeService((ExchangeVersion)eVer);
				service.Credentials = new WebCredentials(user, pass);
				service.TraceEnabled = true;
				service.TraceFlags = TraceFlags.All;
				service.Url = new Uri(url);
				// This bind exists only to test the connection; its result is discarded.
				Folder.Bind(service, WellKnownFolderName.MsgFolderRoot);
				ok = true;
			}
			catch (Exception e)
			{
				ok = false;
			}

			return ok;
		}

        	/// <summary>
        	/// For "Archive\Projects", looks for Archive directly under the root and creates it if
        	/// absent, then does the same for Projects inside it. Name matching ignores case.
        	/// </summary>
        	public bool addFolderTree(long id, string path)
		{
			//Create folder structure under msgfolderroot
			Folder msgfolderroot = Folder.Bind(service, WellKnownFolderName.MsgFolderRoot);
			FolderId currentFolderId = msgfolderroot.Id;
			foreach (string folderName in path.Split('\\'))
			{
				FolderId tmpFolderId = FindFolderIdByDisplayName(folderName, currentFolderId);

				if (tmpFolderId != null) {
					currentFolderId = tmpFolderId;
				}
				else {
					currentFolderId = CreateFolder(folderName, currentFolderId);
				}
			}

			if (currentFolderId != null)
			{
				// An existing entry with the same id is overwritten.
				FolderList[id] = currentFolderId;
				return true;
			}
			return false;
		}

		//Create a folder
		private FolderId CreateFolder(string DisplayName, FolderId DestinationFolder)
		{
			Folder NewFolder = new Folder(service);

			NewFolder.DisplayName = DisplayName;

			// The folder class follows the display name, ignoring case: "Calendar" becomes
			// IPF.Appointment, while "inbox" and any unrecognised name become IPF.Note.
			if (DisplayName.Equals("inbox",StringComparison.OrdinalIgnoreCase))
			{
				NewFolder.FolderClass = "IPF.Note";
			}

			else if (DisplayName.Equals("contacts",StringComparison.OrdinalIgnoreCase))
			{
				NewFolder.FolderClass = "IPF.Contact";
			}
			else if (DisplayName.Equals("calendar", StringComparison.OrdinalIgnoreCase))
			{
				NewFolder.FolderClass = "IPF.Appointment";
			}
			else if (DisplayName.Equals("tasks", StringComparison.OrdinalIgnoreCase))
			{
				NewFolder.FolderClass = "IPF.Task";
			}
			else
			{
				NewFolder.FolderClass = "IPF.Note";
			}
			NewFolder.Save(DestinationFolder);

			return NewFolder.Id;
		}

		//Find a folder ID by DisplayName
		private FolderId FindFolderIdByDisplayName(string DisplayName, FolderId SearchFolder)
		{
			Folder BindedSearchFolder = Folder.Bind(service, SearchFolder);

			if (BindedSearchFolder.ChildFolderCount > 0)
			{
				// Sizing the view to ChildFolderCount fetches all direct children in a single
				// page.
				FolderView TestView = new FolderView(BindedSearchFolder.ChildFolderCount);
				FindFoldersResults TestResults = BindedSearchFolder.FindFolders(TestView);


				foreach (Folder tmpFolder in TestResults)
				{

					if (DisplayName.Equals(tmpFolder.DisplayName, StringComparison.OrdinalIgnoreCase))
					{
						return tmpFolder.Id;
					}

				}
            }
            // Also reached when the folder has no children; only direct children are searched.
            return null; // Didn't find it return null

		}
    }
}
