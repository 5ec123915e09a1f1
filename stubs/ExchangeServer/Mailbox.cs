// A plain stand-in for Exchange Server, not Microsoft's: an HTTP listener on loopback that checks the
// Basic credentials of each request from the EWS replacement in stubs/ and keeps one mailbox in memory.
// Run: dotnet run --project stubs/ExchangeServer -- http://127.0.0.1:8080/EWS/ user secret
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ExchangeServer
{
    public class MailFolder
    {
        public string Id = Guid.NewGuid().ToString("N");
        public string DisplayName;
        public string FolderClass;
        public List<MailFolder> Children = new List<MailFolder>();
        public List<XElement> Items = new List<XElement>();
    }

    public class Mailbox
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string authorization;
        private readonly Dictionary<string, MailFolder> folders = new Dictionary<string, MailFolder>();

        public Mailbox(string url, string user, string password)
        {
            Url = url;
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            listener.Prefixes.Add(url);
            Root = Add(null, "Top of Information Store", null);
            folders["msgfolderroot"] = Root;
            // Only the root and these four folders exist at start, found by lower-case name; a
            // real Exchange mailbox has more well-known folders, such as sent items and deleted
            // items.
            foreach (var (name, folderClass) in new[] { ("Inbox", "IPF.Note"), ("Calendar", "IPF.Appointment"), ("Contacts", "IPF.Contact"), ("Tasks", "IPF.Task") })
            {
                folders[name.ToLowerInvariant()] = Add(Root, name, folderClass);
            }
        }

        public string Url { get; }
        public MailFolder Root { get; }

        public static void Main(string[] args)
        {
            new Mailbox(args[0], args[1], args[2]).Start();
            Console.WriteLine("Exchange stand-in listening on " + args[0] + " for user " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                string answer;
                try
                {
                    if (context.Request.Headers["Authorization"] != authorization)
                    {
                        context.Response.StatusCode = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Basic");
                        answer = "<Error>The user name or password is wrong.</Error>";
                    }
                    else
                    {
                        // The request is a bare element such as GetFolder, not the SOAP envelope
                        // Exchange Server expects, and folders and items stay only in memory until
                        // the process ends.
                        answer = Answer(XElement.Load(context.Request.InputStream)).ToString();
                    }
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    answer = new XElement("Error", e.Message).ToString();
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(XElement request)
        {
            switch (request.Name.LocalName)
            {
                case "GetFolder":
                    return Describe(Find(request, "FolderId"));
                case "FindFolder":
                    // Only direct children are listed, at most MaxEntries of them, with none of
                    // the paging or deep traversal that Exchange Server offers.
                    return new XElement("Folders", Find(request, "ParentFolderId").Children.Take((int)request.Attribute("MaxEntries")).Select(Describe));
                case "CreateFolder":
                    MailFolder parent = Find(request, "ParentFolderId");
                    MailFolder folder = Add(parent, (string)request.Attribute("DisplayName"), (string)request.Attribute("FolderClass"));
                    Console.WriteLine("stored folder " + folder.DisplayName + " (" + folder.FolderClass + ") in " + parent.DisplayName);
                    return Describe(folder);
                case "CreateItem":
                    MailFolder target = Find(request, "ParentFolderId");
                    XElement item = request.Elements().Single();
                    item.SetAttributeValue("Id", Guid.NewGuid().ToString("N"));
                    target.Items.Add(item);
                    Console.WriteLine("stored " + item.Name + " " + item.Attribute("Id").Value + " in " + target.DisplayName);
                    return new XElement("Item", item.Attribute("Id"));
                default:
                    throw new InvalidOperationException("The request " + request.Name + " is not known.");
            }
        }

        private MailFolder Find(XElement request, string attribute)
        {
            string id = (string)request.Attribute(attribute);
            return folders.TryGetValue(id, out MailFolder folder) ? folder : throw new KeyNotFoundException("The folder " + id + " was not found.");
        }

        private MailFolder Add(MailFolder parent, string displayName, string folderClass)
        {
            var folder = new MailFolder { DisplayName = displayName, FolderClass = folderClass };
            folders[folder.Id] = folder;
            parent?.Children.Add(folder);
            return folder;
        }

        private static XElement Describe(MailFolder folder)
        {
            return new XElement("Folder", new XAttribute("Id", folder.Id), new XAttribute("DisplayName", folder.DisplayName),
                new XAttribute("FolderClass", folder.FolderClass ?? ""), new XAttribute("ChildFolderCount", folder.Children.Count));
        }
    }
}
