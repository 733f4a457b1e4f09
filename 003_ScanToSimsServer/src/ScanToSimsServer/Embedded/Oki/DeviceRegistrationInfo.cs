/*
 * Carries one Oki device's registration: its IP address, the administrator account and password,
 * the application URL and the lock setting, all kept as strings. Util.GetAllDeviceInfoFromXml
 * builds one of these for each stored device and passes in the password already decrypted.
 */
using Newtonsoft.Json;
using System.ServiceModel;


namespace ScanToSimsServer.Embedded.Oki
{
    public class DeviceRegistrationInfo
    {
        private string ipAddress;
        private string adminPassword;
        private string applicationUrl;
        private string lockConfiguration;
        private string adminUser;

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        public string AdminPassword
        {
            get { return adminPassword; }
            set { adminPassword = value; }
        }

        public string ApplicationUrl
        {
            get { return applicationUrl; }
            set { applicationUrl = value; }
        }
        public string LockConfiguration
        {
            get { return lockConfiguration; }
            set { lockConfiguration = value; }
        }

        public string AdminUser
        {
            get { return adminUser; }
            set { adminUser = value; }
        }

        /// <summary>
        /// The administrator name is the second argument even though AdminUser is assigned last.
        /// All five values are stored as given, with no checks, so a null is kept as null.
        /// </summary>
        public DeviceRegistrationInfo(string ipAddress, string adminUsername, string adminPassword, string applicationUrl, string lockConfiguration)
        {
            this.IpAddress = ipAddress;
            this.AdminPassword = adminPassword;
            this.ApplicationUrl = applicationUrl;
            this.LockConfiguration = lockConfiguration;
            this.AdminUser = adminUsername;
        }

    }
}
