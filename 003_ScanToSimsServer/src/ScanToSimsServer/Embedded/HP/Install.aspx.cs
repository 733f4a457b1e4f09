/*
 * An ASP.NET page that lists, registers and removes top-level buttons on a device at a typed IP
 * address, using an OXPd UI configuration proxy. Each button handler adds the host to DeviceHosts,
 * then builds a discovery tree and a proxy from the IP and admin password, and finally refills the
 * list box through GetApplicationList. Registering also chooses an icon from what the device
 * reports and stores the discovery tree in the application cache, keyed by IP. Page_Load installs
 * a process-wide certificate callback; on the first load it can prefill the IP and password from
 * the query string and fetch the list straight away. Feedback reaches the browser as at most one
 * startup alert per response.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography.X509Certificates;
using OXPd.Domain.ServiceDiscovery;
using OXPd.Common;
using OXPd.Helpers;
using OXPd.Service.UIConfiguration;

namespace ScanToSimsServer.Embedded.HP
{
    public class Install : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are bound by the page parser to the server controls in the markup whose IDs
        /// match the field names.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtIpAddress;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Button btnGetApps;
        protected System.Web.UI.WebControls.ListBox appList;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtURL;
        protected System.Web.UI.WebControls.Button btnRegister;

        /// <summary>
        /// A case-insensitive set of device hosts; only the keys matter, and this page always
        /// stores true. Every handler adds the typed IP here before it builds a proxy, so
        /// RemoteCertificateValidate accepts that device's certificate. This page only ever adds
        /// entries.
        /// </summary>
        internal static readonly ConcurrentDictionary<string, bool> DeviceHosts =
            new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns true only for this circumstance as we are using self sign certificate.
        /// This is used to fix - The underlying connection was closed: 
        /// Could not establish trust relationship for the SSL/TLS secure channel.
        /// </summary>
        /// <param name="sender">object param</param>
        /// <param name="certificate">object param</param>
        /// <param name="chain">object param</param>
        /// <param name="sslPolicyErrors">object param</param>
        /// <returns>Validation Result</returns>
        public static bool RemoteCertificateValidate(
            object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {            
            // A certificate that passes normal validation is accepted for any host. For a failing
            // certificate, the sender must be an HttpWebRequest whose host is in DeviceHosts. Any
            // other sender type gives null and is rejected.
            if (sslPolicyErrors == SslPolicyErrors.None) return true;
            HttpWebRequest request = sender as HttpWebRequest;
            return request != null && DeviceHosts.ContainsKey(request.RequestUri.Host);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager settings are static, so the callback and the protocol list
                // apply to every outgoing request in the process. The += adds another delegate on
                // each page load.
                ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(RemoteCertificateValidate);
                // With this off, requests send their body at once instead of first waiting for an
                // HTTP 100 Continue reply.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                if (!IsPostBack)
                {
                    // If the IP or Pass parameter is missing, the indexer returns null and
                    // ToString throws. The empty catch swallows this, and the form is simply left
                    // blank.
                    string ipAddress = Request.QueryString["IP"].ToString();
                    string password = Request.QueryString["Pass"].ToString();

                    if (!String.IsNullOrEmpty(ipAddress) && !String.IsNullOrEmpty(password))
                    {
                        txtIpAddress.Text = ipAddress;
                        txtPassword.Text = password;

                        // The Page's own sender and EventArgs are passed through, so this runs
                        // exactly as if the list button had been clicked.
                        btnGetApps_Click(sender, e);
                    }
                }
            }
            catch { }

            // The current text is written into the rendered value attribute so the field comes
            // back filled on the next response. This runs even when the block above threw.
            txtPassword.Attributes.Add("value", txtPassword.Text);
        }

        protected void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;
                string name = txtName.Text;
                string description = "DRADANOR for SIMS";
                string url = txtURL.Text;

                if (!String.IsNullOrEmpty(ipAddress) && !String.IsNullOrEmpty(password) && !String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(url))
                {
                    TopLevelButtonRecord topLevelButtonRecord = new TopLevelButtonRecord();
                    // A fresh GUID is used as the button id. That id is what appears as the list
                    // item value, and btnDelete_Click later passes it to UnregisterTopLevelButton.
                    topLevelButtonRecord.id = Guid.NewGuid().ToString();
                    topLevelButtonRecord.title = new LocalizedString[] {new LocalizedString { code = "en-GB", value = name } };
                    topLevelButtonRecord.description = new LocalizedString[] { new LocalizedString { code = "en-GB", value = description } };
                    topLevelButtonRecord.browserTarget = new BrowserTarget();
                    topLevelButtonRecord.browserTarget.webApplication = new WebResource();
                    // The button points at the typed URL with a secure binding, and its title and
                    // description are both tagged en-GB.
                    topLevelButtonRecord.browserTarget.webApplication.binding = OXPd.Common.Binding.SECURE;
                    topLevelButtonRecord.browserTarget.webApplication.uri = url;
                    topLevelButtonRecord.requestedPosition = 1;

                    //Set the Icon
                    DeviceHosts[ipAddress] = true;
                    OXPdDiscoveryTree oxpdDiscoveryTree = DiscoveryTreeTranslator.GetOXPdDiscoveryTree(ipAddress);
                    IUIConfigurationProxy uiConfigurationProxy = new UIConfigurationProxyFactory().CreateProxy(oxpdDiscoveryTree, ipAddress, password);
                    try
                    {
                        //Use KeyValuePair List to return IconSize and LookAndFeel
                        foreach (OXPd.Common.KeyValuePair pair in uiConfigurationProxy.GetUIAttributes())
                        {
                            // Only the first buttonIconHeight attribute is looked at, because the
                            // break below ends the loop whatever its value is. An unlisted value
                            // such as "50" leaves the icon null, and the profile-based fallback
                            // further down then chooses one.
                            if (pair.key.Equals("buttonIconHeight"))
                            {
                                switch (pair.valueString)
                                {
                                    case "46":
                                        topLevelButtonRecord.icon = IconToBytes(Server.MapPath("~/Icons/colour46x46.png"));
                                        break;
                                    // A reported height of 66 is given the 60x55 file.
                                    case "66":
                                        topLevelButtonRecord.icon = IconToBytes(Server.MapPath("/Embedded/HP/Icons/colour60x55.png"));
                                        break;
                                    case "90":
                                        topLevelButtonRecord.icon = IconToBytes(Server.MapPath("/Embedded/HP/Icons/colour90x90.png"));
                                        break;
                                    case "140":
                                        topLevelButtonRecord.icon = IconToBytes(Server.MapPath("/Embedded/HP/Icons/colour140x140.png"));
                                        break;
                                }
                                break;
                            }

                        }
                    }
                    catch { }

                    //Try to set the icon
                    try
                    {
                        //If the icon is still missing 
                        if (topLevelButtonRecord.icon == null)
                        {
                            // This fallback runs when no attribute matched, or when IconToBytes
                            // returned null because a file could not be read. A null lookAndFeel
                            // would make Equals throw, and the catch below would then use the
                            // generic icon.
                            UIProfile uiProfile = uiConfigurationProxy.GetUIProfile();
                            if (uiProfile.isColor)
                            {
                                //MFP v1.5, V1.6
                                if (uiProfile.lookAndFeel.Equals("MF1.5", StringComparison.OrdinalIgnoreCase))
                                {
                                    // This is the only branch that sends the file bytes unchanged;
                                    // every other branch re-encodes the image to GIF through
                                    // IconToBytes.
                                    topLevelButtonRecord.icon = File.ReadAllBytes(Server.MapPath("/Embedded/HP/Icons/colour128x128.png"));
                                }
                                //MFP v2.0
                                else if (uiProfile.buttonIconWidth > 59)
                                {
                                    // Width is tested before the equality check. For example,
                                    // width 60 gives 60x55, width 46 gives the 46x46 GIF, and
                                    // width 50 falls to the 30x30 default.
                                    topLevelButtonRecord.icon = IconToBytes(Server.MapPath("/Embedded/HP/Icons/colour60x55.png"));
                                }
                                //MFP v1.0
                                else if (uiProfile.buttonIconWidth == 46)
                                {
                                    topLevelButtonRecord.icon = IconToBytes(Server.MapPath("~/Icons/colour46x46.gif"));
                                }
                                else
                                {
                                    //default color icon
                                    topLevelButtonRecord.icon = IconToBytes(Server.MapPath("~/Icons/colour30x30.gif"));
                                }
                            }
                            else
                            {
                                //default grayscale icon
                                topLevelButtonRecord.icon = IconToBytes(Server.MapPath("~/Icons/grayscale48x44.gif"));
                            }
                        }
                    }

                    catch
                    {
                        //Use generic color icon
                        topLevelButtonRecord.icon = IconToBytes(Server.MapPath("/Embedded/HP/Icons/colour128x128.png"));
                    }

                    //Register Application
                    uiConfigurationProxy.RegisterTopLevelButton(topLevelButtonRecord);

                    //To Save Discovery Tree in Cache
                    try
                    {
                        // The first registration in the app domain creates the shared dictionary.
                        // Later registrations reuse whatever instance is in the cache.
                        if (HttpRuntime.Cache.Get("DiscoveryTrees") == null)
                        {
                            HttpRuntime.Cache.Insert("DiscoveryTrees", new Dictionary<string, OXPdDiscoveryTree>());
                        }

                        Dictionary<string, OXPdDiscoveryTree> discoveryTrees =
                            (Dictionary<string, OXPdDiscoveryTree>)HttpRuntime.Cache["DiscoveryTrees"];

                        // Once an IP is present, its first stored tree is kept and the new one is
                        // not stored. Assigning the same dictionary back re-inserts it under the
                        // same cache key.
                        if (!discoveryTrees.ContainsKey(ipAddress))
                        {
                            discoveryTrees.Add(ipAddress, oxpdDiscoveryTree);
                            HttpRuntime.Cache["DiscoveryTrees"] = discoveryTrees;
                        }
                    }
                    catch { }

                    // If this shows an error alert, the success message below is dropped, because
                    // ShowMessageBox registers only one alert per response.
                    GetApplicationList(uiConfigurationProxy);

                    ShowMessageBox("Application registered successfully.");
                }
                else
                {
                    ShowMessageBox("Please Fill All Details");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox("Registration Failed - " + ex.Message);
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;

                if (!String.IsNullOrEmpty(ipAddress) && !String.IsNullOrEmpty(password))
                {
                    // With nothing selected this is an empty string, and whatever the device does
                    // with it is caught by the catch below.
                    string id = appList.SelectedValue;

                    DeviceHosts[ipAddress] = true;
                    OXPdDiscoveryTree oxpdDiscoveryTree = DiscoveryTreeTranslator.GetOXPdDiscoveryTree(ipAddress);
                    IUIConfigurationProxy uiConfigurationProxy = new UIConfigurationProxyFactory().CreateProxy(oxpdDiscoveryTree, ipAddress, password);
                    uiConfigurationProxy.UnregisterTopLevelButton(id);

                    GetApplicationList(uiConfigurationProxy);

                    // After a delete or a list fetch, the name and URL boxes are reset to their
                    // default text.
                    ClearFields();

                    ShowMessageBox("Application deleted successfully.");
                }
                else
                {
                    ShowMessageBox("Please Fill MFP IP Address and Admin Password");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        protected void btnGetApps_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;

                if (!String.IsNullOrEmpty(ipAddress) && !String.IsNullOrEmpty(password))
                {
                    DeviceHosts[ipAddress] = true;
                    OXPdDiscoveryTree oxpdDiscoveryTree = DiscoveryTreeTranslator.GetOXPdDiscoveryTree(ipAddress);
                    IUIConfigurationProxy uiConfigurationProxy = new UIConfigurationProxyFactory().CreateProxy(oxpdDiscoveryTree, ipAddress, password);

                    GetApplicationList(uiConfigurationProxy);

                    ClearFields();
                }
                else
                {
                    ShowMessageBox("Please Fill MFP IP Address and Admin Password");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        private void ClearFields()
        {
            try
            {
                txtName.Text = "DRADANOR for SIMS";
                // The bracketed IPAddress part is left literally in the box for the user to
                // replace.
                txtURL.Text = "http://[IPAddress]:2704/Embedded/HP/SelectAndScan.aspx";
            }
            catch { }
        }

        /// <summary>
        /// To Convert Icons into byte array
        /// </summary>
        /// <param name="filename">File Path</param>
        /// <returns></returns>
        private byte[] IconToBytes(string filename)
        {
            // Returns null for an empty path, or for any load or encode failure. Callers treat
            // null as "no icon yet".
            if (String.IsNullOrEmpty(filename)) return null;

            try
            {
                System.Drawing.Image iconImage = System.Drawing.Image.FromFile(filename);
                MemoryStream ms = new MemoryStream();
                // Every source format (PNG or GIF) is re-encoded as GIF. The stream is then
                // rewound and copied into an array of exactly its length.
                iconImage.Save(ms, ImageFormat.Gif);

                byte[] data = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(data, 0, (int)ms.Length);
                ms.Dispose();
                iconImage.Dispose();

                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// To get the OXPd Applications
        /// </summary>
        /// <param name="uiConfigurationProxy"></param>
        private void GetApplicationList(IUIConfigurationProxy uiConfigurationProxy)
        {
            try
            {
                // The list is cleared first, so if the fetch fails it stays empty rather than
                // showing a previous device's buttons.
                appList.Items.Clear();

                TopLevelButtonRecord[] topLevelButtonRecords = uiConfigurationProxy.GetTopLevelButtonRecords();
                foreach (TopLevelButtonRecord button in topLevelButtonRecords)
                {
                    // Each item shows the first title entry and carries the button id as its
                    // value. A record with no title entries throws, and the catch shows that
                    // message without storing the session list or enabling the controls.
                    appList.Items.Add(new ListItem(button.title[0].value, button.id));                    
                }

                //Save the Applications in Session
                Session["ApplicationList"] = topLevelButtonRecords;
                appList.Enabled = true;
                btnDelete.Enabled = true;
                // The first button is selected, so a Delete with no explicit choice removes the
                // first listed button.
                appList.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        protected void ShowMessageBox(string message)
        {
            // Only the first call in a request registers a script. Later messages in the same
            // response are silently dropped.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String cstext = "<script language='javascript'>\n";
                // JavaScriptStringEncode escapes quotes, backslashes and control characters, so
                // the message fits inside the single-quoted alert literal.
                cstext += "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');\n";
                cstext += "</script>";

                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
            }
        }
    }
}
