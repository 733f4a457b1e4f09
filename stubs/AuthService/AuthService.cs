// Stand-in for the licence server's web service proxy. There is no licence server here, so every
// request is refused with "<code>:<message>", the form the licence page shows to the user.
namespace ScanToSimsServer.AuthService
{
    public class AuthService
    {
        public string GetCode2(string serial, int productCode, string domain, string machine)
        {
            return "1:The licence server cannot be reached; the serial number was not activated.";
        }
    }
}
