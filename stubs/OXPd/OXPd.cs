// Stands in for the HP OXPd SDK (namespaces OXPd.Common, OXPd.Domain.ServiceDiscovery, OXPd.Helpers,
// OXPd.Service.UIConfiguration, OXPd.Service.Scan): what the web site's HP install page and panel page use to
// register the panel button and start a scan on a device. Plain stand-in: the device at each address is played here,
// in the host's process. It accepts every call, keeps the panel buttons registered on it (in memory) and writes each
// registration and scan job it takes, one line each, to App_Data/Devices/HP <address>.txt under the host's folder.
// The data classes only carry what the pages set and read.
using System;
using System.Collections.Generic;
using OXPd.Common;
using OXPd.Domain.ServiceDiscovery;
using OXPd.Service.Scan;
using OXPd.Service.UIConfiguration;

namespace OXPd
{
    internal static class Device
    {
        private static readonly Dictionary<string, List<TopLevelButtonRecord>> buttons = new Dictionary<string, List<TopLevelButtonRecord>>();

        // The panel buttons registered on the device at this address.
        internal static List<TopLevelButtonRecord> Buttons(string address)
        {
            lock (buttons)
            {
                if (!buttons.ContainsKey(address))
                {
                    buttons[address] = new List<TopLevelButtonRecord>();
                }
                return buttons[address];
            }
        }

        internal static void Keep(string address, string call)
        {
            string folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Devices");
            System.IO.Directory.CreateDirectory(folder);
            lock (buttons)
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(folder, "HP " + address + ".txt"), DateTime.Now.ToString("s") + " " + call + Environment.NewLine);
            }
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
            // No device is contacted. The tree is empty, and the factories below ignore it and the
            // password.
            return new OXPdDiscoveryTree();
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

        public KeyValuePair[] GetUIAttributes() { return new KeyValuePair[0]; }
        public UIProfile GetUIProfile() { return new UIProfile { isColor = true, lookAndFeel = "", buttonIconWidth = 60 }; }

        public void RegisterTopLevelButton(TopLevelButtonRecord record)
        {
            // Ids are not checked. Registering an id twice keeps both records, and unregistering
            // removes every record with that id.
            Device.Buttons(address).Add(record);
            // The record is already in the list when its first title and browser target are read,
            // so a record lacking them throws but stays registered.
            Device.Keep(address, "RegisterTopLevelButton id=" + record.id + " title=" + record.title[0].value + " uri=" + record.browserTarget.webApplication.uri);
        }

        public void UnregisterTopLevelButton(string id)
        {
            Device.Buttons(address).RemoveAll(b => b.id == id);
            Device.Keep(address, "UnregisterTopLevelButton id=" + id);
        }

        public TopLevelButtonRecord[] GetTopLevelButtonRecords() { return Device.Buttons(address).ToArray(); }
    }

    internal class ScanProxy : IScanProxy
    {
        private readonly string address;

        internal ScanProxy(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Fixed defaults whatever the mode: each enum's first member, so Pdf, Color, Simplex and
        /// Dpi100.
        /// </summary>
        public BasicOptions GetDefaultBasicOptions(TransmissionMode transmissionMode) { return new BasicOptions(); }
        public FileOptions GetDefaultFileOptions(FileType fileType, ColorMode colorMode) { return new FileOptions(); }
        /// <summary>
        /// Every ticket passes.
        /// </summary>
        public void ValidateScanTicket(ScanTicket scanTicket) { }

        public void StartScanJob(string uiContextId, string sessionId, ScanTicket scanTicket)
        {
            BasicOptions options = scanTicket.basicOptions;
            // The job is only logged and nothing is scanned or sent. The destination must carry
            // network credentials.
            Device.Keep(address, "StartScanJob UIContextId=" + uiContextId + " destination=" + scanTicket.destination.uri + " userName=" + scanTicket.destination.networkCredentials.userName
                + " scanFileNameBase=" + scanTicket.scanFileNameBase + " fileType=" + options.fileType + " colorMode=" + options.colorMode + " plexMode=" + options.plexMode + " resolution=" + options.resolution);
        }
    }
}
