// Replacement of the EWS Managed API (stand-in, not Microsoft's code): folders, got, listed and
// created on the server.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Only four names exist here, whereas the EWS Managed API has many more, such as Inbox.
    /// </summary>
    public enum WellKnownFolderName { MsgFolderRoot, Calendar, Contacts, Tasks }

    public class FolderId
    {
        public FolderId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public FolderId(WellKnownFolderName folderName) : this(folderName.ToString().ToLowerInvariant()) { }

        public string UniqueId { get; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; }
    }

    /// <summary>
    /// This is a plain list of folders here, whereas in the EWS Managed API the results hold them
    /// in a Folders property along with TotalCount and MoreAvailable.
    /// </summary>
    public class FindFoldersResults : List<Folder> { }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public int ChildFolderCount { get; private set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return Bind(service, new FolderId(name));
        }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            return Read(service, service.Send(new XElement("GetFolder", new XAttribute("FolderId", id.UniqueId))));
        }

        public FindFoldersResults FindFolders(FolderView view)
        {
            var results = new FindFoldersResults();
            var request = new XElement("FindFolder", new XAttribute("ParentFolderId", Id.UniqueId), new XAttribute("MaxEntries", view.PageSize));
            foreach (XElement folder in service.Send(request).Elements())
            {
                results.Add(Read(service, folder));
            }
            return results;
        }

        public void Save(FolderId parentFolderId)
        {
            var request = new XElement("CreateFolder", new XAttribute("ParentFolderId", parentFolderId.UniqueId),
                new XAttribute("DisplayName", DisplayName), new XAttribute("FolderClass", FolderClass ?? ""));
            Id = new FolderId((string)service.Send(request).Attribute("Id"));
        }

        private static Folder Read(ExchangeService service, XElement xml)
        {
            return new Folder(service)
            {
                Id = new FolderId((string)xml.Attribute("Id")),
                DisplayName = (string)xml.Attribute("DisplayName"),
                FolderClass = (string)xml.Attribute("FolderClass"),
                ChildFolderCount = (int)xml.Attribute("ChildFolderCount"),
            };
        }
    }
}
