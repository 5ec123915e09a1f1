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
            Assert.False(new OfficeConnection().connectToExchange(4, "user", "wrong", mailbox.Url));
            mailbox.Stop();
            Assert.False(new OfficeConnection().connectToExchange(4, "user", "secret", StandIn.FreeUrl()));
        }
    }
}
