/*
 * Code-behind for a web form that lists, registers and deletes applications on a device reached by
 * IP address and admin password, and opens a settings page for one of them. Each button handler
 * builds an MFPConfig, calls QueryMFP, gets a setup facade from Common.CreateSetupManager, acts on
 * it, refreshes the list box through GetApplicationList and calls Logout. When an exception
 * interrupts register or delete, the catch calls Common.AdminLogout with the typed address
 * instead. GetApplicationList stores the fetched collection in Session so btnSettings can turn the
 * selected index into an application number. Messages reach the browser as one startup alert per
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;

using System.Net;
using System.Net.Sockets;
using System.Data.SqlClient;

namespace ScanToSimsServer.Embedded.KM
{
    public partial class Install : System.Web.UI.Page
    {
        /// <summary>
        /// On the first request, IP and Pass in the query string fill the two text boxes and run
        /// the same lookup as the Get Apps button. If either parameter is absent, the lookup yields
        /// null and ToString throws; the empty catch absorbs this, so the form just renders empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager is process-wide, so this sets the allowed TLS versions for
                // every outgoing connection, including the device calls made later in this
                // request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                if (!IsPostBack)
                {
                    string ipAddr = Request.QueryString["IP"].ToString();
                    string adminPass = Request.QueryString["Pass"].ToString();

                    if (!string.IsNullOrEmpty(ipAddr) && !string.IsNullOrEmpty(adminPass))
                    {
                        txtIpAddress.Text = ipAddr;
                        txtPassword.Text = adminPass;
                        btnGetApps_Click(sender, e);
                    }
                }
            }
            catch 
            {               
            }
            // Writes the current text into the rendered value attribute, so the password field
            // comes back filled on each response, including postbacks handled by the button
            // events.
            txtPassword.Attributes.Add("value", txtPassword.Text);
        }

        /// <summary>
        /// Registers a browser-based scan application on the device, using the host of the entered
        /// URL for the primary, secondary and job-notify servers. All four text fields must be
        /// non-empty; otherwise only a prompt is shown.
        /// </summary>
        protected void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddr = txtIpAddress.Text;
                string adminPass = txtPassword.Text;
                string appName = txtName.Text;
                string url = txtURL.Text;

                if (!string.IsNullOrEmpty(ipAddr) && !string.IsNullOrEmpty(adminPass)
                    && !string.IsNullOrEmpty(appName) && !string.IsNullOrEmpty(url))
                {
                    MFPConfig config = new MFPConfig();
                    config.Address = ipAddr;
                    config.Password = adminPass;
                    // QueryMFP swallows its own errors, so an unreachable device leaves the
                    // MFPConfig defaults in place rather than stopping the registration here.
                    config.QueryMFP();

                    AppConfig pullPrint = new AppConfig();
                    pullPrint.Name = appName;
                    // The ID is a fixed string; it is reused below as the browser folder ID.
                    pullPrint.ID = "DRADANOR";
                    // A malformed or relative URL throws UriFormatException here, and the outer
                    // catch reports it after calling Common.AdminLogout.
                    Uri uri = new Uri(url);
                    // The server port comes from Application["KMPort"]. If that entry is missing
                    // or not an integer, the exception is ignored and 51111 stays. For example,
                    // KMPort "2704" gives 2704 for all three servers, whatever port the URL itself
                    // names.
                    int port = 51111;
                    try
                    {
                        port = int.Parse(Application["KMPort"].ToString());
                    }
                    catch { }

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade = Common.CreateSetupManager(config, true);

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ScanBrowserApplicationInfo appInfo = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.ScanBrowserApplicationInfo();
                    // The function version is fixed at 4.0 and does not come from the versions
                    // QueryMFP collected.
                    appInfo.FunctionVersion.Major = 4;
                    appInfo.FunctionVersion.Minor = 0;
                    appInfo.ID = pullPrint.ID;
                    appInfo.Name = pullPrint.Name;
                    appInfo.PrimaryServer.Address = uri.Host;
                    appInfo.PrimaryServer.PortNo = port;
                    appInfo.SecondaryServer.Address = uri.Host;
                    appInfo.SecondaryServer.PortNo = port;
                    appInfo.MfpNode = "KM";
                    appInfo.PrimaryServer.ConnectionDestinationURI = "";
                    appInfo.AuthenticationType = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.ApplicationAuthenticationType.User;
                    appInfo.EnableJobNotify = true;
                    appInfo.JobNotifyServer.Address = uri.Host;
                    appInfo.JobNotifyServer.PortNo = port;

                    appInfo.BrowserSetting.Cookie = KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade.CookieType.SharedWithOtherApplication;
                    appInfo.BrowserSetting.DisplayStatusBar = false;
                    appInfo.BrowserSetting.FolderID = pullPrint.ID;
                    appInfo.BrowserSetting.EnableLocalAccess = false;
                    appInfo.BrowserSetting.TimeOut = 20;
                    appInfo.BrowserSetting.URL = uri;

                    string errorMsg;
                    // Common.SetApplication reports problems only through errorMsg. A null or
                    // empty value counts as success; anything else is shown after "Registration
                    // failed: ".
                    Common.SetApplication(ipAddr, adminPass, pullPrint, appInfo, "", true, out errorMsg);
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        try
                        {
                            string externalPanelName = appName;
                            KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection appInfoCol =
                                new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection();

                            // The external apps button shows the new application's name when it is
                            // the only one registered. With two or more, the button is labelled
                            // "APP". Errors here are ignored so the success message still appears.
                            mcmFacade.GetApplicationList(out appInfoCol);

                            if (appInfoCol.Count > 1)
                            {
                                externalPanelName = "APP";
                            }

                            mcmFacade.SetExternalAppsButtonName(externalPanelName);
                        }
                        catch
                        {
                        }

                        // Resets the name and URL boxes to their default text, but only after a
                        // successful registration.
                        txtName.Text = "DRADANOR";
                        txtURL.Text = "http://[IPAddress]:2704/Embedded/KM/SelectAndScan.aspx";

                        ShowMessageBox("Application Registered Successfully");
                    }
                    else
                    {
                        ShowMessageBox("Registration failed: " + errorMsg);
                    }
                    // Refreshes the list whether or not registration succeeded. Any alert it
                    // raises is dropped, because a message was already registered above and
                    // ShowMessageBox keeps only the first.
                    GetApplicationList(mcmFacade);

                    mcmFacade.Logout();
                }
                else
                {
                    ShowMessageBox("Please Fill All Details");
                }
            }
            catch (Exception ex)
            {
                // mcmFacade.Logout was skipped when the exception was thrown, so this logs out by
                // address instead. A failure here is ignored so the original message is still
                // shown.
                try
                {
                    Common.AdminLogout(txtIpAddress.Text);
                }
                catch
                {
                }
                ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Deletes every registered application whose name matches the list selection, ignoring
        /// case; the loop does not stop at the first match. A Fail result throws, so later matches
        /// are not tried, and the catch shows the reason.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddr = txtIpAddress.Text;
                string adminPass = txtPassword.Text;

                if (!string.IsNullOrEmpty(ipAddr) && !string.IsNullOrEmpty(adminPass))
                {
                    string appName = appList.SelectedValue;

                    MFPConfig config = new MFPConfig();
                    config.Address = ipAddr;
                    config.Password = adminPass;
                    config.QueryMFP();

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade = Common.CreateSetupManager(config, true);

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection appInfoCol =
                     new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection();

                    if (mcmFacade.GetApplicationList(out appInfoCol) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.Success)
                    {
                        foreach (KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfo info in appInfoCol)
                        {
                            if (info.Name.Equals(appName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (mcmFacade.DeleteApplication(info.No) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.Fail)
                                {
                                    // GetLastConnectionError returns " - description" or an empty
                                    // string, so the text inside the brackets may be blank.
                                    throw new Exception("Failed to delete " + appName + " [Reason: " + GetLastConnectionError(mcmFacade) + "]");
                                }
                                // Unlike the match above, this comparison is case-sensitive: only
                                // an application named exactly DRADANOR resets the external apps
                                // button to "APP".
                                if (appName.Equals("DRADANOR"))
                                {
                                    mcmFacade.SetExternalAppsButtonName("APP");
                                }
                                // The list box is refreshed from a fresh device query after each
                                // deletion, not edited in place.
                                GetApplicationList(mcmFacade);
                                ShowMessageBox("Application Deleted Successfully");
                            }
                        }
                    }
                    mcmFacade.Logout();
                }
                else
                {
                    ShowMessageBox("Please Fill MFP IP Address and Admin Password");
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Common.AdminLogout(txtIpAddress.Text);
                }
                catch
                {
                }
                ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Loads the device's applications into the list box. Unlike register and delete, its catch
        /// shows the message without calling Common.AdminLogout.
        /// </summary>
        protected void btnGetApps_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddr = txtIpAddress.Text;
                string adminPass = txtPassword.Text;

                if (!string.IsNullOrEmpty(ipAddr) && !string.IsNullOrEmpty(adminPass))
                {

                    MFPConfig config = new MFPConfig();
                    config.Address = ipAddr;
                    config.Password = adminPass;
                    config.QueryMFP();

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade = Common.CreateSetupManager(config, true);

                    GetApplicationList(mcmFacade);

                    mcmFacade.Logout();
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

        /// <summary>
        /// Refills the list box from the device and returns true on success. Items follow the order
        /// of the fetched collection, which is kept in Session["ApplicationList"] so that list
        /// index 2 maps to collection entry 2 in btnSettings.
        /// </summary>
        private bool GetApplicationList(KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade)
        {
            try
            {
                appList.Items.Clear();

                KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection appInfoCol =
                    new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection();

                if (mcmFacade.GetApplicationList(out appInfoCol) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.Success)
                {

                    // With no applications, a placeholder item is shown and the list, Delete and
                    // Settings controls are disabled. Session keeps whatever collection it held
                    // before.
                    if (appInfoCol.Count == 0)
                    {
                        appList.Items.Add("No Registered Applications");
                        appList.Enabled = false;
                        btnDelete.Enabled = false;
                        btnSettings.Enabled = false;
                        return true;
                    }

                    foreach (KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfo info in appInfoCol)
                    {
                        appList.Items.Add(info.Name);
                    }

                    Session["ApplicationList"] = appInfoCol;
                    appList.Enabled = true;
                    btnDelete.Enabled = true;
                    btnSettings.Enabled = true;
                    // Selects the first item so Delete and Settings have a selection straight
                    // after loading.
                    appList.SelectedIndex = 0;
                    return true;
                }
                else
                {
                    string errorMsg = GetLastConnectionError(mcmFacade);
                    // errorMsg is either empty or begins with " - ", giving for example "Operation
                    // Failed - <description>".
                    ShowMessageBox("Operation Failed" + errorMsg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Registers an alert under the fixed key "MessageBox". Later calls in the same response
        /// see the key already registered and are ignored, so the first message wins.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String rs = "<script language=javascript>\n";
                // JavaScriptStringEncode escapes quotes, backslashes and control characters, so
                // the message cannot end the single-quoted literal early.
                rs = rs + "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');\n";
                rs = rs + "</script>";
                this.ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", rs);
            }
        }

        /// <summary>
        /// Reads the description of the first status error from the facade's last connection error.
        /// If any link in that chain is missing, the exception is swallowed and the empty string is
        /// returned.
        /// </summary>
        private string GetLastConnectionError(KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade)
        {
            string exceptionMessage = "";
            try
            {
                exceptionMessage = " - " + mcmFacade.LastConnectionError.ErrorInfoList.StatusErrorInfo[0].Result.ErrorInfo.Description;
            }
            catch
            {
            }
            return exceptionMessage;
        }

        /// <summary>
        /// Sets the external apps button label and ignores any exception the facade throws.
        /// </summary>
        private void ChangeExternalAppButtonText(KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManagerFacade mcmFacade, string name)
        {
            try
            {
                mcmFacade.SetExternalAppsButtonName(name);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Opens the settings page for the selected application, passing the address, the
        /// URL-encoded password and the application number in the query string.
        /// </summary>
        protected void btnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddr = txtIpAddress.Text;
                string adminPass = txtPassword.Text;
                // If Session["ApplicationList"] is missing, the indexing below throws. That and
                // any other exception is caught with no message shown, leaving the page unchanged.
                int index = appList.SelectedIndex;

                if (!string.IsNullOrEmpty(ipAddr) && !string.IsNullOrEmpty(adminPass))
                {
                    int appNo = ((KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS.ApplicationInfoCollection)
                        Session["ApplicationList"])[index].No;

                    // Application number 10 is refused with a prompt rather than opened.
                    if (appNo != 10)
                    {
                        // Response.Redirect ends the request by throwing ThreadAbortException. The
                        // catch below sees it, but the runtime rethrows it at the end of the
                        // catch, so the redirect still completes.
                        Response.Redirect("/Install/Info.aspx?IP=" + ipAddr 
                            + "&Pass=" + HttpUtility.UrlEncode(adminPass) + "&AppNo=" + appNo.ToString());
                    }
                    else
                    {
                        ShowMessageBox("Please select the Print Release application and try again");
                    }
                }
                else
                {
                    // Unlike the other handlers, this prompt appears only when no exception was
                    // thrown earlier in the method.
                    ShowMessageBox("Please Fill MFP IP Address and Admin Password");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
