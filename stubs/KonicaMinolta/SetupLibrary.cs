// Stands in for the Konica Minolta OpenAPI SDK's common and setup libraries (KONICAMINOLTA.OpenAPISDK.CommonLibrary,
// .SequenceCommonLibrary, .SequenceSetupLibrary): what the web site's KM/Develop install pages use to read a device's
// description and to register the scan browser application on it. Plain stand-in: every request is taken by the
// device stand-in (see Device.cs), which describes itself as a bizhub with OpenAPI on port 50003 over SSL, accepts
// each request and keeps the applications registered on it; the data classes only carry what the pages set and read.
using System;
using System.Collections.Generic;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ConnectionErrorNS;

namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary
{
    public enum LogLevel
    {
        LOG_ON,
        LOG_OFF
    }

    public class ProtocolVersion
    {
        public int Major;
        public int Minor;
    }

    public class ClientProtocol
    {
        public ProtocolVersion FunctionVersion = new ProtocolVersion();
        public string CertificateFile;
    }

    public class NackError
    {
        public string ErrorCode;
        public string Description;
    }

    public class ApplicationInfo
    {
        public string Name;
        public int No;
    }

    public class ApplicationInfoCollection : List<ApplicationInfo>
    {
    }

    public class ApplicationSettingInfo
    {
    }

    public abstract class DeviceRequest
    {
        public ClientProtocol ClientProtocol = new ClientProtocol();
        public NackError NackError = new NackError();

        /// <summary>
        /// Every request class sends through here. The stub only writes the class name to the
        /// device log and answers the type's default. So a bool Send gives false, an int Send gives
        /// 0, and a collection, setting or string Send gives null. The password, file path and
        /// certificate arguments go unused.
        /// </summary>
        protected T Send<T>(string ipAddress)
        {
            Device.Keep(ipAddress, GetType().Name);
            return default(T);
        }
    }

    public class GetApplicationInfosRequest : DeviceRequest
    {
        public ApplicationInfoCollection Send(string ipAddress)
        {
            return Send<ApplicationInfoCollection>(ipAddress);
        }
    }

    public class GetApplicationRequest : DeviceRequest
    {
        public string ApplicationID;
        public int ApplicationNo;

        public ApplicationSettingInfo Send(string ipAddress)
        {
            return Send<ApplicationSettingInfo>(ipAddress);
        }
    }

    public class DeleteApplicationRequest : DeviceRequest
    {
        public int ApplicationNo;

        public string Send(string ipAddress, string adminPassword)
        {
            return Send<string>(ipAddress);
        }
    }

    public class SetApplicationRequest : DeviceRequest
    {
        public ApplicationSettingInfo Application;
        public bool AutoNumbering;

        // Registers the application; answers its number on the device.
        public int Send(string ipAddress, string adminPassword, string solutionKey)
        {
            ScanBrowserApplicationInfo app = (ScanBrowserApplicationInfo)Application;
            SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection apps = Device.Applications(ipAddress);
            // The new number is one past the last entry's number, and an empty list gives 1. For
            // example, with applications 1 and 4 the new one gets 5. AutoNumbering is not read.
            int no = apps.Count == 0 ? 1 : apps[apps.Count - 1].No + 1;
            apps.Add(new SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfo { Name = app.Name, No = no });
            Device.Keep(ipAddress, "SetApplication No=" + no + " ID=" + app.ID + " Name=" + app.Name + " URL=" + app.BrowserSetting.URL + " MfpNode=" + app.MfpNode
                + " Server=" + app.PrimaryServer.Address + ":" + app.PrimaryServer.PortNo + " Authentication=" + app.AuthenticationType + " SolutionKeyLength=" + (solutionKey ?? "").Length);
            return no;
        }

        public int Send(string ipAddress, string adminPassword, string solutionKey, ref string remainingContentAreaSize)
        {
            // remainingContentAreaSize comes back unchanged.
            return Send(ipAddress, adminPassword, solutionKey);
        }
    }

    public class LoginAdminRequest : DeviceRequest
    {
        public bool Send(string ipAddress, string adminPassword)
        {
            return Send<bool>(ipAddress);
        }
    }

    public class LogoutAdminRequest : DeviceRequest
    {
        public bool Send(string ipAddress)
        {
            return Send<bool>(ipAddress);
        }
    }

    public class SetApplicationLogoIconRequest : DeviceRequest
    {
        public bool Send(string ipAddress, string adminPassword, string filePath)
        {
            return Send<bool>(ipAddress);
        }
    }

    public class SetCommonIconRequest : DeviceRequest
    {
        public int Send(string ipAddress, string adminPassword, string filePath)
        {
            return Send<int>(ipAddress);
        }
    }

    public class SetBrowserApplicationCertificateRequest : DeviceRequest
    {
        public string ApplicationID;
        public int ApplicationNo;
        public string Password;

        public bool Send(string ipAddress, string adminPassword, FileStream certificate)
        {
            return Send<bool>(ipAddress);
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade
{
    public enum SDKLogLevel
    {
        ERR,
        INFO
    }

    public class SDKLog
    {
        public SDKLogLevel LogLevel { get; set; }
    }

    public static class SDKServicePointManager
    {
        public static SDKLog Log { get; } = new SDKLog();
    }

    public enum ApplicationAuthenticationType
    {
        User,
        External
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary
{
    using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS;

    public class ConnectionResult
    {
        public string ResultStatusInfo;
    }

    public class DeviceDescriptionManager
    {
        /// <summary>
        /// The setting, and so the address, is not read. Every call fills the same description,
        /// leaves External as the caller had it and reports status "1".
        /// </summary>
        public ConnectionResult GetDeviceDescription(DeviceDescriptionSetting setting, ref DeviceDescription description)
        {
            description.Configuration = new Configuration { OpenApiConfiguration = new OpenApiConfiguration { PortNo = 50003, Ssl = true }, DeviceConfiguration = new DeviceConfiguration { ProductName = "KONICA MINOLTA bizhub" } };
            description.device = new DeviceInfo { UDN = "uuid:00000000-0000-0000-0000-000000000001" };
            return new ConnectionResult { ResultStatusInfo = "1" };
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS
{
    public class DeviceDescriptionSetting
    {
        public string IPAddress;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS
{
    public class DeviceDescription
    {
        public Configuration Configuration;
        public DeviceInfo device;
        public External External;
    }

    public class Configuration
    {
        public OpenApiConfiguration OpenApiConfiguration;
        public DeviceConfiguration DeviceConfiguration;
    }

    public class OpenApiConfiguration
    {
        public int PortNo;
        public bool Ssl;
    }

    public class DeviceConfiguration
    {
        public string ProductName;
    }

    public class DeviceInfo
    {
        public string UDN;
    }

    public class External
    {
        public FunctionInfoList FunctionInfoList;
    }

    public class FunctionInfoList
    {
        public string ArraySize;
        public FunctionInfo[] FunctionInfo;
    }

    public class FunctionInfo
    {
        public string FunctionName;
        public FunctionVersion FunctionVersion;
    }

    public class FunctionVersion
    {
        public string Major;
        public string Minor;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary
{
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
    using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS;

    public enum ConnectionResult
    {
        Success,
        Fail,
        OK = Success,
        NG = Fail
    }

    public enum SetupFunctionVersionType
    {
        UNKNOWN
    }

    public class MainControlManager
    {
        private readonly string address;

        public MainControlManager(string address)
        {
            this.address = address;
        }

        public bool IsSupportedFunctionVersion(FunctionVersion functionVersion)
        {
            // Every version is reported as supported, and the argument is not read.
            return true;
        }
    }

    /// <summary>
    /// Setup session with one device (the device stand-in at the address).
    /// </summary>
    public class MainControlManagerFacade
    {
        private readonly string address;

        public ConnectionError LastConnectionError { get; private set; }

        public MainControlManagerFacade(string address)
        {
            this.address = address;
        }

        // The stand-in keeps no SDK log.
        public void InitCommonLibrarySetting(CommonLibrary.LogLevel logLevel, string logFolder)
        {
        }

        public void InitDeviceCommunicationSetting(SetupFunctionVersionType functionVersion, int port, int timeout, bool ssl,
            string openApiUserName, string openApiPassword, string adminUserName, string adminPassword)
        {
        }

        public ConnectionResult GetApplicationList(out ApplicationInfoCollection applications)
        {
            applications = new ApplicationInfoCollection();
            // The device's entries are copied into a new collection, so adding to or removing from
            // the returned collection leaves the registered list as it is.
            applications.AddRange(Device.Applications(address));
            return ConnectionResult.Success;
        }

        public ConnectionResult SetExternalAppsButtonName(string name)
        {
            Device.Keep(address, "SetExternalAppsButtonName " + name);
            return ConnectionResult.Success;
        }

        public ConnectionResult DeleteApplication(int applicationNo)
        {
            // Success is answered even when no application has this number.
            Device.Applications(address).RemoveAll(a => a.No == applicationNo);
            Device.Keep(address, "DeleteApplication No=" + applicationNo);
            return ConnectionResult.Success;
        }

        public ConnectionResult Logout()
        {
            return ConnectionResult.Success;
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade
{
    using KONICAMINOLTA.OpenAPISDK.CommonLibrary;

    public enum CookieType
    {
        SharedWithOtherApplication,
        None
    }

    public class ServerSetting
    {
        public string Address;
        public int PortNo;
        public string ConnectionDestinationURI;
    }

    public class BrowserSetting
    {
        public CookieType Cookie;
        public bool DisplayStatusBar;
        public string FolderID;
        public bool EnableLocalAccess;
        public int TimeOut;
        public Uri URL;
    }

    public class ScanBrowserApplicationInfo : ApplicationSettingInfo
    {
        public ProtocolVersion FunctionVersion = new ProtocolVersion();
        public string ID;
        public string Name;
        public ServerSetting PrimaryServer = new ServerSetting();
        public ServerSetting SecondaryServer = new ServerSetting();
        public ServerSetting JobNotifyServer = new ServerSetting();
        public string MfpNode;
        public ApplicationAuthenticationType AuthenticationType;
        public bool EnableJobNotify;
        public BrowserSetting BrowserSetting = new BrowserSetting();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS
{
    public class ApplicationInfo
    {
        public string Name;
        public int No;
    }

    public class ApplicationInfoCollection : System.Collections.Generic.List<ApplicationInfo>
    {
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS
{
    public class FunctionVersion
    {
        public string Major;
        public string Minor;
        public string Special;
        public string ApplicationType;
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ConnectionErrorNS
{
    public class ConnectionError
    {
        public ErrorInfoList ErrorInfoList = new ErrorInfoList();
    }

    public class ErrorInfoList
    {
        public StatusErrorInfo[] StatusErrorInfo;
    }

    public class StatusErrorInfo
    {
        public StatusResult Result = new StatusResult();
    }

    public class StatusResult
    {
        public ErrorInfo ErrorInfo = new ErrorInfo();
    }

    public class ErrorInfo
    {
        public string Description;
    }
}
