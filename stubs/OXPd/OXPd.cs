// Stands in for the HP OXPd SDK (namespaces OXPd.Common, OXPd.Domain.ServiceDiscovery, OXPd.Helpers,
// OXPd.Service.UIConfiguration, OXPd.Service.Scan): what the web site's HP install page and panel page use to
// register the panel button and start a scan on a device. Plain stand-in: no device is rebuilt. Each device call is
// sent to https://<device address>/ as an HTTP POST naming the operation; where no device answers, the connection's
// WebException goes to the caller as from the real SDK; a device that does answer is refused, as the stand-in does
// not read its protocol. The data classes only carry what the pages set and read.
using System.Net;
using OXPd.Common;
using OXPd.Domain.ServiceDiscovery;
using OXPd.Service.Scan;
using OXPd.Service.UIConfiguration;

namespace OXPd
{
    internal static class Device
    {
        internal static T Send<T>(string address, string operation)
        {
            string url = "https://" + address + "/";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = operation;
            request.ContentLength = 0;
            using (request.GetResponse())
            {
            }
            throw new WebException("The device at " + url + " answered " + operation + ", but this stand-in does not read device answers.", WebExceptionStatus.ProtocolError);
        }
    }
}

namespace OXPd.Common
{
    public enum Binding
    {
        None,
        SECURE
    }

    public class KeyValuePair
    {
        public string key;
        public string valueString;
    }

    public class LocalizedString
    {
        public string code;
        public string value;
    }

    public class WebResource
    {
        public Binding binding;
        public string uri;
    }

    public class NetworkCredentials
    {
        public string userName;
        public string password;
    }

    public class WebResourceWithTimeoutAndRetry : WebResource
    {
        public NetworkCredentials networkCredentials;
        public int connectionTimeout;
        public int responseTimeout;
        public int maxConsecutiveRetries;
        public int retryInterval;
    }
}

namespace OXPd.Domain.ServiceDiscovery
{
    public class OXPdDiscoveryTree
    {
    }

    public static class DiscoveryTreeTranslator
    {
        public static OXPdDiscoveryTree GetOXPdDiscoveryTree(string address)
        {
            return Device.Send<OXPdDiscoveryTree>(address, "GetDiscoveryTree");
        }
    }
}

namespace OXPd.Service.UIConfiguration
{
    public class BrowserTarget
    {
        public WebResource webApplication;
    }

    public class TopLevelButtonRecord
    {
        public string id;
        public LocalizedString[] title;
        public LocalizedString[] description;
        public BrowserTarget browserTarget;
        public int requestedPosition;
        public byte[] icon;
    }

    public class UIProfile
    {
        public bool isColor;
        public string lookAndFeel;
        public int buttonIconWidth;
    }
}

namespace OXPd.Service.Scan
{
    public enum TransmissionMode { Store }
    public enum BlankImageRemovalMode { None }
    public enum CropMode { None }
    public enum PreviewMode { None }
    public enum PlexMode { Simplex, Duplex }
    public enum FileType { Pdf, Tiff, Jpeg }
    public enum ColorMode { Color, BlackAndWhite }
    public enum Resolution { Dpi100, Dpi150, Dpi200, Dpi300, Dpi400, Dpi500, Dpi600 }

    public class BasicOptions
    {
        public BlankImageRemovalMode blankImageRemovalMode;
        public CropMode cropMode;
        public FileType fileType;
        public ColorMode colorMode;
        public PreviewMode previewMode;
        public PlexMode plexMode;
        public Resolution resolution;
    }

    public class FileOptions
    {
    }

    public class ScanTicket
    {
        public WebResourceWithTimeoutAndRetry destination;
        public TransmissionMode transmissionMode;
        public object metadata;
        public string scanFileNameBase;
        public object callback;
        public BasicOptions basicOptions;
        public FileOptions fileOptions;
    }
}

namespace OXPd.Helpers
{
    public interface IUIConfigurationProxy
    {
        KeyValuePair[] GetUIAttributes();
        UIProfile GetUIProfile();
        void RegisterTopLevelButton(TopLevelButtonRecord record);
        void UnregisterTopLevelButton(string id);
        TopLevelButtonRecord[] GetTopLevelButtonRecords();
    }

    public interface IScanProxy
    {
        BasicOptions GetDefaultBasicOptions(TransmissionMode transmissionMode);
        FileOptions GetDefaultFileOptions(FileType fileType, ColorMode colorMode);
        void ValidateScanTicket(ScanTicket scanTicket);
        void StartScanJob(string uiContextId, string sessionId, ScanTicket scanTicket);
    }

    public abstract class ProxyFactory<T>
    {
        public abstract T CreateProxy(OXPdDiscoveryTree discoveryTree, string address, string password = null);
    }

    public class UIConfigurationProxyFactory : ProxyFactory<IUIConfigurationProxy>
    {
        public override IUIConfigurationProxy CreateProxy(OXPdDiscoveryTree discoveryTree, string address, string password = null)
        {
            return new UIConfigurationProxy(address);
        }
    }

    public class ScanProxyFactory : ProxyFactory<IScanProxy>
    {
        public override IScanProxy CreateProxy(OXPdDiscoveryTree discoveryTree, string address, string password = null)
        {
            return new ScanProxy(address);
        }
    }

    internal class UIConfigurationProxy : IUIConfigurationProxy
    {
        private readonly string address;

        internal UIConfigurationProxy(string address)
        {
            this.address = address;
        }

        public KeyValuePair[] GetUIAttributes() { return Device.Send<KeyValuePair[]>(address, "GetUIAttributes"); }
        public UIProfile GetUIProfile() { return Device.Send<UIProfile>(address, "GetUIProfile"); }
        public void RegisterTopLevelButton(TopLevelButtonRecord record) { Device.Send<object>(address, "RegisterTopLevelButton"); }
        public void UnregisterTopLevelButton(string id) { Device.Send<object>(address, "UnregisterTopLevelButton"); }
        public TopLevelButtonRecord[] GetTopLevelButtonRecords() { return Device.Send<TopLevelButtonRecord[]>(address, "GetTopLevelButtonRecords"); }
    }

    internal class ScanProxy : IScanProxy
    {
        private readonly string address;

        internal ScanProxy(string address)
        {
            this.address = address;
        }

        public BasicOptions GetDefaultBasicOptions(TransmissionMode transmissionMode) { return Device.Send<BasicOptions>(address, "GetDefaultBasicOptions"); }
        public FileOptions GetDefaultFileOptions(FileType fileType, ColorMode colorMode) { return Device.Send<FileOptions>(address, "GetDefaultFileOptions"); }
        public void ValidateScanTicket(ScanTicket scanTicket) { Device.Send<object>(address, "ValidateScanTicket"); }
        public void StartScanJob(string uiContextId, string sessionId, ScanTicket scanTicket) { Device.Send<object>(address, "StartScanJob"); }
    }
}
