/*
 * Plain holder for one device application's settings, mostly primary and secondary server
 * connections and two function versions. Install sets Name and ID and passes it to
 * Common.SetApplication along with the SDK application info.
 */
namespace ScanToSimsServer.Embedded.KM
{
    public class AppConfig
    {
        public string Name;
        public string ID;
        public string PimaryServerAddress;
        public int PriamryServerPort;
        public bool PrimarySSL;
        public string SecondaryServerAddress;
        public int SecondaryServerPort;
        public bool SecondarySSL;
        public string SLKFile;
        public MFPConfig.FV.FuncVer AppFunctionVersion;
        public MFPConfig.FV.FuncVer SetupFunctionVersion;
        public string ClientCertificatePath;
        public string PrimaryServerConnectionDestinationURI;
        public string SecondaryServerConnectionDestinationURI;

        /// <summary>
        /// Strings start empty, the primary port at 50003 with SSL on, and both versions at 0.0.
        /// The secondary fields and certificate path keep the language defaults of null, 0 and
        /// false.
        /// </summary>
        public AppConfig()
        {
            Name = string.Empty;
            ID = string.Empty;
            PimaryServerAddress = string.Empty;
            PriamryServerPort = 50003;
            PrimarySSL = true;
            SLKFile = string.Empty;
            AppFunctionVersion = new MFPConfig.FV.FuncVer();
            SetupFunctionVersion = new MFPConfig.FV.FuncVer();
            PrimaryServerConnectionDestinationURI = string.Empty;
            SecondaryServerConnectionDestinationURI = string.Empty;
        }
    }
}
