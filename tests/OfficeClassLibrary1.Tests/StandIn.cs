using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Xml.XPath;
using ExchangeServer;
using OfficeClassLibrary1;
using Xunit;

// OfficeConnection keeps its connection in static fields: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OfficeClassLibrary1.Tests
{
    internal static class StandIn
    {
        public static string FreeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/EWS/";
        }

        // Starts a stand-in with a new mailbox and connects the library to it.
        public static Mailbox StartAndConnect()
        {
            var mailbox = new Mailbox(FreeUrl(), "user", "secret");
            mailbox.Start();
            // Called at the start of each test so the library talks to that test's own mailbox.
            Assert.True(new OfficeConnection().connectToExchange(4, "user", "secret", mailbox.Url));
            return mailbox;
        }

        // Each path below the stored item holds its value.
        public static void AssertValues(XElement item, params (string Path, string Value)[] expected)
        {
            foreach (var (path, value) in expected)
            {
                // A missing path yields null, and the test then fails with a
                // NullReferenceException rather than an assert message.
                Assert.Equal(value, item.XPathSelectElement(path).Value);
            }
        }

        // The value of the extended property with this tag, as the stand-in stored it.
        public static string ExtendedProperty(XElement item, int tag)
        {
            // Tags compare as decimal text, so 0x0037 matches "55"; Single fails when the tag is
            // absent or repeated.
            return item.Element("ExtendedProperties").Elements()
                .Single(p => p.Element("PropertyDefinition").Element("Tag").Value == tag.ToString()).Element("Value").Value;
        }
    }
}
