/*
 * Serves an install page whose static methods, marked WebMethod and ScriptMethod, are called from
 * client script and answer in JSON. GetDevices lists the configurations XmlHandler has stored.
 * Update and Delete first push settings to a device through KodakScanBrowserServiceWeb and change
 * the local store only after that. Both push methods assign the static
 * KodakScanBrowserServiceWeb.IpAddress before they create the service and post, so that address is
 * shared by every request in the process. Each push method returns a dictionary with at most one
 * entry, whose value carries deviceIP and a message.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Collections.Specialized;
using Newtonsoft.Json;
using ScanToSimsServer.Embedded.Oki;

namespace ScanToSimsServer.Embedded.Kodak
{
    public partial class Install : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Replaces the process-wide ServicePointManager.SecurityProtocol on every page
                // load, so any later WebRequest-based connection in the application domain may
                // negotiate TLS 1.0, 1.1 or 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                // A failure is only written to the console, and the page still loads with the
                // previous protocol setting.
                Console.WriteLine(ex.ToString());
            }

        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod()]
        public static List<DeviceSettings> GetDevices()
        {
            // The list is returned as is and serialized to JSON by the ASP.NET AJAX page-method
            // handler.
            return XmlHandler.getConfig();
        }

        protected void ShowMessageBox(string message)
        {
            // The fixed key "MessageBox" lets only the first call in a request register an alert;
            // later calls in the same request are dropped and not shown.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String script = "<script language=javascript>\n";
                // JavaScriptStringEncode escapes quotes and control characters, so a message such
                // as It's done becomes It\'s done and cannot end the single-quoted literal early.
                script += "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');\n";

                script += "</script>";

                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", script);
            }
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod()]
        public static Dictionary<string, object> Update(string deviceIP, string deviceURL, string deviceLocation)

        {
            Dictionary<string, object> output = new Dictionary<string, object>();
            try
            {
                // The IP and the URL are both required; if either is null or empty, nothing is
                // sent and an empty dictionary is returned. deviceLocation is sent even when it is
                // empty.
                if (!string.IsNullOrEmpty(deviceIP) && !string.IsNullOrEmpty(deviceURL))
                {
                    NameValueCollection paramData = new NameValueCollection();
                    // The keys are the SettingsTags member names produced by ToString.
                    paramData.Add(SettingsTags.DeviceLocation.ToString(), deviceLocation);     //string
                    paramData.Add(SettingsTags.DmsLink.ToString(), deviceURL);                 //string
                    paramData.Add(SettingsTags.IpAddress.ToString(), deviceIP);                 //string

                    // The static address is set before the instance is created and posts, which is
                    // the order both this method and Delete follow.
                    KodakScanBrowserServiceWeb.IpAddress = deviceIP;
                    KodakScanBrowserServiceWeb service = new KodakScanBrowserServiceWeb();
                    ResponseModel response = service.PostMethod(RequestTags.SaveConfig, paramData);


                    if (response.status == StatusCode.DeviceNotAvailable)
                    {
                        output.Add("Error", new { deviceIP, message = "Unable to connect to the device." });
                        return output;
                    }
                    else if (response.status == StatusCode.SettingsApplied)
                    {
                        // The local record is written only after the device reports
                        // SettingsApplied, so the store lists only devices that accepted these
                        // settings.
                        XmlHandler.saveConfig(new DeviceSettings { IpAddress = deviceIP, DmsLink = deviceURL, DeviceLocation = deviceLocation });
                        output.Add("Success", new { deviceIP, message = "Settings applied." });
                        return output;
                    }
                    else if (response.status == StatusCode.SettingsNotApplied || response.status == StatusCode.GenericError)
                    {
                        // GenericError is also handled by this branch and reports "Settings NOT
                        // applied."; any status not tested here falls through and returns an empty
                        // dictionary.
                        output.Add("Error", new { deviceIP, message = "Settings NOT applied." });
                        return output;
                    }
                    else if (response.status == StatusCode.GenericError)
                    {
                        output.Add("Error", new { deviceIP, message = "Unable to connect to the device." });
                        return output;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Any exception, including one from the device call or from saveConfig, is
                // reported to the client as a failed update.
                output.Add("Error", new { deviceIP, message = "Settings NOT applied." });
            }

            return output;
        }

        [System.Web.Services.WebMethod]
        [System.Web.Script.Services.ScriptMethod()]
        public static Dictionary<string, object> Delete(string deviceIP, string deviceURL, string sleepTime, string deviceLocation)
        {
            Dictionary<string, object> output = new Dictionary<string, object>();
            try
            {
                if (!string.IsNullOrEmpty(deviceIP) && !string.IsNullOrEmpty(deviceURL))
                {
                    NameValueCollection paramData = new NameValueCollection();
                    paramData.Add(SettingsTags.DeviceLocation.ToString(), deviceLocation);     //string
                    paramData.Add(SettingsTags.DmsLink.ToString(), deviceURL);                 //string
                    // Unlike Update, this request also carries the sleep time.
                    paramData.Add(SettingsTags.SleepTime.ToString(), sleepTime);                //in secs
                    paramData.Add(SettingsTags.IpAddress.ToString(), deviceIP);                 //string

                    KodakScanBrowserServiceWeb.IpAddress = deviceIP;
                    // The same SaveConfig request as in Update is posted, and the local entry is
                    // removed only when the device answers SettingsApplied.
                    ResponseModel response = new KodakScanBrowserServiceWeb().PostMethod(RequestTags.SaveConfig, paramData);

                    if (response.status == StatusCode.DeviceNotAvailable)
                    {
                        output.Add("Error", new { deviceIP, message = "Unable to connect to the device." });
                        return output;
                    }
                    else if (response.status == StatusCode.SettingsApplied)
                    {
                        XmlHandler.deleteConfig(deviceIP);
                        // The entry key here is an empty string, not "Success", so callers tell a
                        // deletion from a refusal by the message text.
                        output.Add("", new { deviceIP, message = "Device deleted." });
                        return output;
                    }
                    else if (response.status == StatusCode.SettingsNotApplied)
                    {
                        output.Add("", new { deviceIP, message = "Device NOT deleted." });
                        return output;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike Update, an exception adds no entry, so the caller gets an empty
                // dictionary, the same result as for missing input or an unhandled status.
                Console.WriteLine(ex.ToString());
            }

            return output;
        }

        protected void btnUpdate_Click(object sender, EventArgs e)
        {


        }

        protected void btnAddMoreDevices_Click(object sender, EventArgs e)
        {


        }
    }
}
