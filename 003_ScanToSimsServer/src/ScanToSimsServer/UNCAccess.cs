using System.IO;

namespace DRADANOR.AccessManager
{
    /// <summary>
    /// Access to a network share (UNC path) with the given account. Under Mono there is no share
    /// log-on: the share is reached as a folder of the file system (mounted or local), and
    /// LastError is 0 when that folder is there, else 53 (ERROR_BAD_NETPATH).
    /// </summary>
    public class UNCAccess
    {
        public int LastError { get; private set; }

        public UNCAccess(string uncPath, string userName, string domain, string password)
        {
            LastError = Directory.Exists(uncPath) ? 0 : 53;
        }
    }
}
