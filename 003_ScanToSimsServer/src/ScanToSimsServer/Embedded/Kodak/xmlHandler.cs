/*
 * Stores per-device settings (IP address, DMS link, location) in one XML file, with one
 * DeviceSettings element per device keyed by its IpAddress attribute. saveConfig inserts or
 * updates an entry, getConfig reads all entries back and deleteConfig removes entries by IP. Each
 * call reloads the whole file and saveConfig and deleteConfig rewrite it. Failures come back as 0
 * or an empty or partial list rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace ScanToSimsServer.Embedded.Kodak
{
    public class XmlHandler
    {
        /// <summary>
        /// A rooted path, so the file sits at the root of the current drive or filesystem, not
        /// beside the application.
        /// </summary>
        private static string filePath = "/DeviceSettings.xml";

        public static int saveConfig(DeviceSettings deviceSettings)
        {
            try
            {
                XElement loadedData = XElement.Load(filePath);
                // Entries without an IpAddress attribute cast to null and never match a non-null
                // IP.
                IEnumerable<XElement> device = from dev in loadedData.Elements("DeviceSettings")
                                               where (string)dev.Attribute("IpAddress") == deviceSettings.IpAddress
                                               select dev;

                if (device.Count() > 0)
                {
                    foreach (XElement ipItem in device)
                    {
                        // Only the first matching entry is updated because the method returns
                        // inside the loop; ReplaceNodes swaps each child's content for the new
                        // text.
                        ipItem.Element("DmsLink").ReplaceNodes(deviceSettings.DmsLink);
                        ipItem.Element("DeviceLocation").ReplaceNodes(deviceSettings.DeviceLocation);
                        loadedData.Save(filePath);
                        return 1;
                    }

                }
                else
                {
                    // No entry for this IP yet, so a new one is appended under the existing root.
                    loadedData.Add(
                        new XElement("DeviceSettings",
                                 new XAttribute("IpAddress", deviceSettings.IpAddress),
                                 new XElement("DmsLink", deviceSettings.DmsLink),
                                 new XElement("DeviceLocation", deviceSettings.DeviceLocation)
                                 )
                    );

                    loadedData.Save(filePath);
                    return 1;

                }
                loadedData.Save(filePath);
            }
            catch (FileNotFoundException)
            {
                // Loading failed because the file does not exist, so a new document is created
                // with a Devices root holding just this entry.
                try
                {
                    // create new
                    XElement newDeviceConfig = new XElement("Devices",
                        new XElement("DeviceSettings",
                                 new XAttribute("IpAddress", deviceSettings.IpAddress),
                                 new XElement("DmsLink", deviceSettings.DmsLink),
                                 new XElement("DeviceLocation", deviceSettings.DeviceLocation)
                                 ));
                    File.WriteAllText(filePath, newDeviceConfig.ToString());
                    return 1;

                }
                catch (Exception fileIssue)
                {
                    // Write errors are only printed; the method then falls through to return 0.
                    Console.WriteLine(fileIssue.ToString());
                }
            }
            catch (Exception myOtherIssues)
            {
                Console.WriteLine(myOtherIssues.ToString());
            }
            // 0 signals failure; 1 is returned on every successful save.
            return 0;
        }


        public static List<DeviceSettings> getConfig()
        {
            DeviceSettings deviceSetting = new DeviceSettings();
            List<DeviceSettings> getDeviceSetting = new List<DeviceSettings>();
            try
            {
                XElement loadedData = XElement.Load(filePath);
                 var getDeviceConfig = loadedData.Elements("DeviceSettings");

                // An entry missing an attribute or child throws, and the catch then returns only
                // the entries read before it.
                foreach (var item in getDeviceConfig)
                {
                    deviceSetting = new DeviceSettings();
                    deviceSetting.IpAddress = item.Attribute("IpAddress").Value;
                    deviceSetting.DmsLink = item.Element("DmsLink").Value; 
                    deviceSetting.DeviceLocation = item.Element("DeviceLocation").Value;

                    getDeviceSetting.Add(deviceSetting);
                }
            }
            catch (Exception)
            {
            }
            return getDeviceSetting;
        }


        public static int deleteConfig(string deviceIP)
        {
            DeviceSettings deviceSetting = new DeviceSettings();
            List<DeviceSettings> getDeviceSetting = new List<DeviceSettings>();
            try
            {
                XElement loadedData = XElement.Load(filePath);
                var getDeviceConfig = loadedData.Elements("DeviceSettings");

                // ToList takes a snapshot first, since removing elements while lazily enumerating
                // Elements can end the loop early and skip entries.
                foreach (var item in getDeviceConfig.ToList())
                {
                    if (item.Attribute("IpAddress").Value == deviceIP)
                    {
                        item.Remove();
                    }
                }

                // The file is saved and 1 returned even when no entry matched the IP.
                loadedData.Save(filePath);
                return 1;
            }
            catch (Exception)
            {
            }
            // 0 means the file could not be loaded or saved, or an entry lacked an IpAddress
            // attribute; the file is not saved in those cases.
            return 0;
        }
    }

}
