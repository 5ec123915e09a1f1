// Replacement of the EWS Managed API (stand-in, not Microsoft's code): the service that sends each
// operation as XML by HTTP POST to its Url, with Basic credentials, and the errors it throws.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1 = 0, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum TraceFlags { None = 0, All = -1 }

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }
        public string Password { get; }
    }

    public class ExchangeService
    {
        private readonly HttpClient client = new HttpClient();

        private readonly ExchangeVersion version;

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            version = requestedServerVersion;
        }

        public WebCredentials Credentials { get; set; }
        public Uri Url { get; set; }
        public bool TraceEnabled { get; set; }
        public TraceFlags TraceFlags { get; set; }

        internal XElement Send(XElement request)
        {
            // The version travels as an attribute on a bare XML element, whereas the EWS Managed
            // API sends a SOAP envelope with a RequestServerVersion header.
            request.SetAttributeValue("Version", version);
            Trace("request", request);
            var message = new HttpRequestMessage(HttpMethod.Post, Url) { Content = new StringContent(request.ToString(), Encoding.UTF8, "text/xml") };
            if (Credentials != null)
            {
                string pair = Credentials.Username + ":" + Credentials.Password;
                message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(pair)));
            }
            HttpResponseMessage response;
            string body;
            try
            {
                response = client.SendAsync(message).GetAwaiter().GetResult();
                body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                throw new ServiceRequestException("The request failed. " + e.Message, e);
            }
            Trace("response " + (int)response.StatusCode, body);
            if ((int)response.StatusCode == 401)
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.", null);
            }
            if ((int)response.StatusCode == 503)
            {
                throw new ServerBusyException(body);
            }
            if (!response.IsSuccessStatusCode)
            {
                // Only a message is kept here, whereas in the EWS Managed API this exception also
                // carries the server's response with its error code.
                throw new ServiceResponseException(body.StartsWith("<") ? XElement.Parse(body).Value : body);
            }
            return XElement.Parse(body);
        }

        private void Trace(string kind, object xml)
        {
            if (TraceEnabled)
            {
                Console.WriteLine("EWS " + kind + ":" + Environment.NewLine + xml);
            }
        }
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }

    public class ServerBusyException : ServiceResponseException
    {
        public ServerBusyException(string message) : base(message) { }
    }

    public class ServiceVersionException : Exception
    {
        public ServiceVersionException(string message) : base(message) { }
    }
}
