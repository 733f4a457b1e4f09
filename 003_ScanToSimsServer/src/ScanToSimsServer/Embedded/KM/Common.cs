/*
 * Wraps device setup calls from the OpenAPI SDK in static helpers that keep no state between
 * calls. CreateSetupManager builds a configured setup facade from an MFPConfig. Most request
 * helpers create or receive an SDK request, copy the optional function version and client
 * certificate path from AppConfig onto its ClientProtocol, and send it to the given IP address.
 * Lookups run from GetApplicationList through AppIsRegistered or GetAppNumber into GetAppDetails,
 * where an app number of 0 means not found. The delete and set calls report a rejected request
 * through an errorInfo string built from the request's NackError.
 */
using System;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary;

namespace ScanToSimsServer.Embedded.KM
{
    /// <summary>
    /// Every member is static, so callers pass the device address, password and AppConfig on each
    /// call rather than holding an instance.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Create an instance of the SetupLibrary Main Facade Manager
        /// </summary>
        /// <param name="MFP"></param>
        /// <param name="Logging"></param>
        /// <returns></returns>
        public static MainControlManagerFacade CreateSetupManager(MFPConfig MFP, bool Logging)
        {
            // The facade is bound to the device address here; logging and communication settings
            // are applied to it below before it is returned.
            MainControlManagerFacade tmpManager = new MainControlManagerFacade(MFP.Address);
            //Debug output params
            if (Logging == true)
            {
                // When logging is on, the SDK is given the application's base directory; the same
                // directory is passed when logging is off, so only the level differs.
                tmpManager.InitCommonLibrarySetting(LogLevel.LOG_ON, AppDomain.CurrentDomain.BaseDirectory);
            }
            else
            {
                tmpManager.InitCommonLibrarySetting(LogLevel.LOG_OFF, AppDomain.CurrentDomain.BaseDirectory);
            }
            SetupFunctionVersionType FuncVersion;
            try
            {
                // The highest supported setup version is turned into an enum member name, e.g. 3.5
                // becomes "v3_5"; the invariant culture keeps the separator a dot, so the Replace
                // always yields an underscore.
                FuncVersion = StringToEnum<SetupFunctionVersionType>("v" + MFP.FunctionVersion.Setup.Highest.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", "_"));
            }
            catch
            {
                // Reached when no enum member has that name (Enum.Parse throws) or when any part
                // of the version chain is missing, so setup still proceeds with UNKNOWN.
                FuncVersion = SetupFunctionVersionType.UNKNOWN;
            }
            //Initialize communication settings
            tmpManager.InitDeviceCommunicationSetting(FuncVersion, MFP.Port, 20000, MFP.SSL, "", MFP.OpenAPIPassword, "Admin", MFP.Password);
            
            // The returned facade already has the port, SSL flag and both passwords from MFP
            // applied by the call above, so callers can use it without further setup.
            return tmpManager;
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and throws ArgumentException for a name with no
        /// matching member, which CreateSetupManager relies on to fall back to UNKNOWN.
        /// </summary>
        private static T StringToEnum<T>(string EnumName)
        {
            return (T)Enum.Parse(typeof(T), EnumName);
        }

        /// <summary>
        /// Checks if the app is already installed on the device
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        public static bool AppIsRegistered(string ipAddress, AppConfig appConfig)
        {
            // Any exception from the list request is swallowed, so a communication failure also
            // yields false.
            try
            {
                //Get a list of apps installed
                ApplicationInfoCollection apps = new ApplicationInfoCollection();
                apps = GetApplicationList(ipAddress, appConfig);

                if (apps.Count >= 0)
                {
                    foreach (ApplicationInfo item in apps)
                    {
                        // Exact, case-sensitive match on the whole name, unlike GetAppNumber's
                        // case-insensitive prefix match; the first hit returns true.
                        if (item.Name == appConfig.Name)
                        {
                            //an equal name was found
                            return true;
                        }
                    }

                }
                else
                {
                    //Error in getting the app list
                    return false;
                }
            }
            catch
            {
            }

            // Reached when no installed app has the name or when an exception occurred; the two
            // cases are not told apart.
            return false;
        }

        /// <summary>
        /// Get a list of apps installed
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        public static ApplicationInfoCollection GetApplicationList(string ipAddress, AppConfig appConfig)
        {
            GetApplicationInfosRequest request = new GetApplicationInfosRequest();
            // The result is whatever collection the SDK returns; AppIsRegistered and GetAppNumber
            // iterate it by Name and No.
            return request.Send(ipAddress);
        }

        /// <summary>
        /// Get details of an app installed
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="adminPassword"></param>
        /// <returns></returns>
        public static ApplicationSettingInfo GetApplicationDetails(string ipAddress, string adminPassword, AppConfig appConfig, int appNo)
        {
            GetApplicationRequest request = new GetApplicationRequest();

            // This request identifies the app by both its configured ID and its device-assigned
            // number, the latter usually from GetAppNumber.
            request.ApplicationID = appConfig.ID;
            request.ApplicationNo = appNo;

            // The function version is copied only when configured; otherwise the request keeps the
            // SDK default.
            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            // A client certificate is attached only for a non-empty path.
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            return request.Send(ipAddress);
        }

        /// <summary>
        /// Delete an application on the device
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="adminPassword"></param>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        public static string DeleteApplication(string ipAddress, string adminPassword, AppConfig appConfig, int appNo, out string errorInfo)
        {
            DeleteApplicationRequest request = new DeleteApplicationRequest();
            string appRegistrationID = string.Empty;
            errorInfo = string.Empty;

            request.ApplicationNo = appNo;

            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            // Send returns the registration ID as a string; null or empty means the device
            // rejected the request.
            appRegistrationID = request.Send(ipAddress, adminPassword);
            
            if (string.IsNullOrEmpty(appRegistrationID))
            {
                // errorInfo takes the form "code: description" from the device's negative reply;
                // it stays empty on success.
                errorInfo = request.NackError.ErrorCode + ": " + request.NackError.Description;
            }
            return appRegistrationID;
        }

        /// <summary>
        /// Registers or updates an app from appSettingInfo; isAutoNumbering is passed through to
        /// the request. Returns the registration ID, with 0 meaning failure and errorInfo filled.
        /// </summary>
        public static int SetApplication(string ipAddress, string adminPassword, AppConfig appConfig, ApplicationSettingInfo appSettingInfo, string solutionKeyPath, bool isAutoNumbering, out string errorInfo)
        {
            SetApplicationRequest request = new SetApplicationRequest();
            errorInfo = string.Empty;

            request.Application = appSettingInfo;
            request.AutoNumbering = isAutoNumbering;

            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            // The solution key sent is the hex string from GetCertificateFile, or an empty string
            // when the key file is absent or unreadable.
            solutionKeyPath = GetCertificateFile();

            int appRegistrationID = request.Send(ipAddress, adminPassword, solutionKeyPath);
            
            // A zero ID is the failure signal; the device's reason is copied into errorInfo.
            if (appRegistrationID == 0)
            {
                errorInfo = request.NackError.ErrorCode + ": " + request.NackError.Description;
            }
            return appRegistrationID;
        }

        /// <summary>
        /// Same as the overload above, but sends solutionKeyPath as passed and receives the
        /// device's remaining content area size by ref. RemainingContentAreaSize starts empty and
        /// stays empty if Send does not set it.
        /// </summary>
        public static int SetApplication(string ipAddress, string adminPassword, AppConfig appConfig, ApplicationSettingInfo appSettingInfo, string solutionKeyPath, bool isAutoNumbering, out string errorInfo, out string RemainingContentAreaSize)
        {
            SetApplicationRequest request = new SetApplicationRequest();
            errorInfo = string.Empty;
            RemainingContentAreaSize = string.Empty;
            request.Application = appSettingInfo;
            request.AutoNumbering = isAutoNumbering;

            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;
            
            int appRegistrationID = request.Send(ipAddress, adminPassword, solutionKeyPath, ref RemainingContentAreaSize);
            
            if (appRegistrationID == 0)
            {
                errorInfo = request.NackError.ErrorCode + ": " + request.NackError.Description;
            }
            return appRegistrationID;
        }

        /// <summary>
        /// Get an admin login session
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="adminPassword"></param>
        /// <returns></returns>
        public static bool AdminLogin(string ipAddress, string adminPassword, AppConfig appConfig)
        {
            LoginAdminRequest request = new LoginAdminRequest();

            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            // Returns the SDK's result for the login attempt; no session object is kept here.
            return request.Send(ipAddress, adminPassword);
        }

        public static bool AdminLogout(string ipAddress)
        {
            LogoutAdminRequest request = new LogoutAdminRequest();
            // Logout is sent with only the address, without the version or certificate settings
            // the other requests get.
            return request.Send(ipAddress);
        }

        /// <summary>
        /// Set the image
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="adminPassword"></param>
        /// <param name="appConfig"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool SetIcon(string ipAddress, string adminPassword, AppConfig appConfig, SetApplicationLogoIconRequest request, string filePath)
        {
            // The caller builds the icon request and fills its icon-specific fields; this method
            // only adds protocol settings and sends it with the file path.
            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            return request.Send(ipAddress, adminPassword, filePath);
        }

        public static int SetIcon(string ipAddress, string adminPassword, AppConfig appConfig, SetCommonIconRequest request, string filePath)
        {
            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            // Unlike the logo overload, this Send result is cast to int and returned as is.
            int returnValue = (int)request.Send(ipAddress, adminPassword, filePath);

            return returnValue;
        }

        /// <summary>
        /// Get the number of an installed app
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="appConfig"></param>
        /// <returns></returns>
        public static int GetAppNumber(string ipAddress, AppConfig appConfig)
        {
            try
            {
                //Get a list of apps installed
                ApplicationInfoCollection apps = new ApplicationInfoCollection();
                apps = GetApplicationList(ipAddress, appConfig);

                if (apps.Count >= 0)
                {
                    foreach (ApplicationInfo item in apps)
                    {
                        // Case-insensitive prefix match, e.g. a configured name "Scan" matches an
                        // installed "scan tool", so the first such app's number is returned.
                        if (item.Name.StartsWith(appConfig.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            //a matching name was found
                            return item.No;
                        }
                    }

                }
                else
                {
                    //Error in getting the app list
                    return 0;
                }
            }
            catch
            {
            }

            // 0 is the not-found sentinel, also returned after any exception; GetAppDetails checks
            // for it.
            return 0;
        }

        /// <summary>
        /// Get details of an app installed
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="adminPassword"></param>
        /// <returns></returns>
        public static ApplicationSettingInfo GetAppDetails(string ipAddress, string adminPassword, AppConfig appConfig)
        {
            int appNo = GetAppNumber(ipAddress, appConfig);
            // Stops before a details request when the app was not found or the list failed.
            if (appNo == 0)
                return null;


            ApplicationSettingInfo appDetails = GetApplicationDetails(ipAddress, adminPassword, appConfig, appNo);
            // Either branch returns the same value, so a null from the device passes straight
            // through.
            if (appDetails != null)
                return appDetails;
            else
                return null;
        }

        /// <summary>
        /// Sends a browser-app certificate from the caller's open stream with its password; the
        /// stream is not closed here, so the caller keeps ownership.
        /// </summary>
        public static bool SetBrowserApplicationCertificate(int appNo, string appID, string ipAddress, string adminPassword, string certificatePassword, FileStream fileStream, AppConfig appConfig)
        {
            SetBrowserApplicationCertificateRequest request = new SetBrowserApplicationCertificateRequest();

            request.ApplicationID = appID;
            request.ApplicationNo = appNo;
            request.Password = certificatePassword;

            if (appConfig.SetupFunctionVersion != null)
            {
                request.ClientProtocol.FunctionVersion.Major = appConfig.SetupFunctionVersion.Major;
                request.ClientProtocol.FunctionVersion.Minor = appConfig.SetupFunctionVersion.Minor;
            }
            if (!string.IsNullOrEmpty(appConfig.ClientCertificatePath))
                request.ClientProtocol.CertificateFile = appConfig.ClientCertificatePath;

            return request.Send(ipAddress, adminPassword, fileStream);
        }
        public static string GetCertificateFile()
        {
            // Empty string is the result whenever the key file is missing or cannot be read.
            string solutionKey = "";
            try
            {
                // The key file is looked up in the application's base directory under a fixed
                // name.
                string soluteKeyFile = AppDomain.CurrentDomain.BaseDirectory + 
                                       "DRADANOR_Solution_key.slk";

                if (File.Exists(soluteKeyFile))
                {
                    byte[] SolutionKeyData = null;
                    using (FileStream file = new FileStream(soluteKeyFile, FileMode.Open, FileAccess.Read))
                    using (BinaryReader reader = new BinaryReader(file))
                    {
                        try
                        {
                            // The buffer is sized to the whole file so the key is read in one
                            // call.
                            SolutionKeyData = new byte[file.Length];
                            reader.Read(SolutionKeyData, 0, SolutionKeyData.Length);
                        }
                        catch
                        { }
                        finally
                        {
                            file.Close();
                            reader.Close();
                        }
                        // Bytes become uppercase hex with BitConverter's dashes stripped, e.g.
                        // bytes 0A and FF become "0AFF". If the buffer was never allocated, this
                        // throws and the outer catch leaves the result empty.
                        solutionKey = BitConverter.ToString(SolutionKeyData).Replace("-", "");
                    }
                }
            }
            catch (Exception)
            {
            }
            // Returns the hex key, or the empty default after any failure.
            return solutionKey;

        }
    }
}
