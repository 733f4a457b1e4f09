// Stands in for the transport of the Konica Minolta OpenAPI SDK (KONICAMINOLTA.OpenAPISDK): the requests the
// web site sends to a device. Plain stand-in: no device is rebuilt. Each request is sent to the device's address
// as an HTTP POST naming the operation; where no device answers, the connection's WebException goes to the
// caller as from the real SDK; a device that does answer is refused, as the stand-in does not read its protocol.
using System.Net;

namespace KONICAMINOLTA.OpenAPISDK
{
    internal static class Device
    {
        // The OpenAPI port and SSL that the web site's MFPConfig takes when the device tells it nothing else.
        internal static string OpenApiUrl(string address)
        {
            return "https://" + address + ":50003/";
        }

        internal static T Send<T>(string url, string operation, int timeout = 100000)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = operation;
            request.ContentLength = 0;
            request.Timeout = timeout;
            using (request.GetResponse())
            {
            }
            throw new WebException("The device at " + url + " answered " + operation + ", but this stand-in does not read device answers.", WebExceptionStatus.ProtocolError);
        }
    }
}
