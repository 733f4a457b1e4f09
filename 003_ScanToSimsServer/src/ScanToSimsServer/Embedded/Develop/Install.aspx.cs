/*
 * An administration page registers, lists and deletes web applications on a multifunction printer
 * at a given address with its admin password, through the device setup SDK facade. Every action
 * reads the address and password text boxes, builds an MFPConfig and queries the device, then
 * creates a MainControlManagerFacade for it. The list refresh fills the list box and keeps the
 * returned collection in Session, so the settings button can map the selected row to the device's
 * application number. Messages reach the user as a single startup alert per request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;
using ScanToSimsServer.Embedded.KM;
using DRADANOR.Common;
using System.Net;


namespace ScanToSimsServer.Embedded.Develop
{
    public partial class Install : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager is process-wide, so this allows TLS 1.0, 1.1 and 1.2 for
                // every outgoing connection the application makes, not just this page's calls to
                // the device.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                if (!this.IsPostBack)
                {
                    // If the IP or Pass query parameter is absent, ToString on null throws, the
                    // empty catch absorbs it, and the page simply loads with blank fields.
                    string pIpAddress = Request.QueryString["IP"].ToString();
                    string pPassword = Request.QueryString["Pass"].ToString();
                    if (!string.IsNullOrEmpty(pIpAddress) && !string.IsNullOrEmpty(pPassword))
                    {
                        txtIpAddress.Text = pIpAddress;
                        txtPassword.Text = pPassword;
                        // Passing both parameters in the query string fetches the application list
                        // on first load, as if the list button had been clicked.
                        this.btnGetApps_Click(sender, e);
                    }
                }
            }
            catch
            {
            }
            // Runs on every request, outside the try, so the password text is written out as the
            // value attribute and the field appears filled again after a postback.
            txtPassword.Attributes.Add("value", txtPassword.Text);
        }

        protected void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;
                string name = txtName.Text;
                string url = txtURL.Text;

                if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(url))
                {
                    MFPConfig aMFP = new MFPConfig();
                    aMFP.Address = ipAddress;
                    aMFP.Password = password;
                    aMFP.QueryMFP();

                    AppConfig aApp = new AppConfig();
                    aApp.Name = name;
                    aApp.ID = "DRADANOR";

                    Uri uri = new Uri(url);
                    // Port used when the KMPort application setting is missing or not an integer;
                    // any parse failure silently keeps 51111.
                    int eSFPort = 51111;
                    try { eSFPort = int.Parse(this.Application["KMPort"].ToString()); } catch { }
                    

                    // Ended by mcmFacade.Logout on the normal path; if anything throws first, the
                    // catch below logs out by address instead.
                    MainControlManagerFacade mcmFacade = Common.CreateSetupManager(aMFP, true);

                    ScanBrowserApplicationInfo aAppInfo = new ScanBrowserApplicationInfo();
                    aAppInfo.FunctionVersion.Major = 4;
                    aAppInfo.FunctionVersion.Minor = 0;
                    aAppInfo.ID = aApp.ID;
                    aAppInfo.Name = aApp.Name;

                    aAppInfo.PrimaryServer.Address = uri.Host;
                    aAppInfo.PrimaryServer.PortNo = eSFPort;
                    aAppInfo.SecondaryServer.Address = uri.Host;
                    aAppInfo.SecondaryServer.PortNo = eSFPort;
                    aAppInfo.MfpNode = "Develop";
                    aAppInfo.PrimaryServer.ConnectionDestinationURI = "";

                    aAppInfo.AuthenticationType = ApplicationAuthenticationType.External;
                    aAppInfo.EnableJobNotify = true;
                    aAppInfo.JobNotifyServer.Address = uri.Host;
                    aAppInfo.JobNotifyServer.PortNo = eSFPort;
                    aAppInfo.BrowserSetting.Cookie = CookieType.None;
                    aAppInfo.BrowserSetting.DisplayStatusBar = false;
                    aAppInfo.BrowserSetting.FolderID = aApp.ID;
                    aAppInfo.BrowserSetting.EnableLocalAccess = false;
                    aAppInfo.BrowserSetting.TimeOut = 20;
                    aAppInfo.BrowserSetting.URL = uri;

                    string outError;
                    // Failure is reported only through outError; an empty or null string is
                    // treated as success below.
                    Common.SetApplication(ipAddress, password, aApp, aAppInfo, "", true, out outError);

                    if (string.IsNullOrEmpty(outError))
                    {
                        try
                        {
                            string appButtonName = name;
                            ApplicationInfoCollection pList = new ApplicationInfoCollection();
                            mcmFacade.GetApplicationList(out pList);
                            // With exactly one registered application the external-apps button
                            // shows this application's name; with two or more it shows the generic
                            // "APP". A failure here is ignored so the success message still
                            // appears.
                            if (pList.Count > 1) appButtonName = "APP";

                            mcmFacade.SetExternalAppsButtonName(appButtonName);
                        }
                        catch 
                        {

                        }

                        // Puts the name and URL fields back to their defaults; "[IPAddress]" is
                        // kept as literal text for the user to replace.
                        txtName.Text = "DRADANOR";
                        txtURL.Text = "http://[IPAddress]:2704/Embedded/Develop/SelectAndScan.aspx";

                        this.ShowMessageBox("Application Registered Successfully");
                    }
                    else
                        this.ShowMessageBox("Registration failed: " + outError);

                    // The list is refreshed whether registration succeeded or failed, before
                    // logging out.
                    this.GetApplicationList(mcmFacade);

                    mcmFacade.Logout();
                }
                else
                    this.ShowMessageBox("Please Fill All Details");

            }
            catch (Exception ex)
            {
                // Logs out by address because the facade may never have been created or may have
                // failed; errors from this logout are ignored.
                try { Common.AdminLogout(txtIpAddress.Text); } catch { }

                this.ShowMessageBox(ex.Message);
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;

                if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(password))
                {
                    // The application is chosen by the list box's selected name, not by index.
                    string appName = appList.SelectedValue;

                    MFPConfig aMFP = new MFPConfig();
                    aMFP.Address = ipAddress;
                    aMFP.Password = password;
                    aMFP.QueryMFP();

                    MainControlManagerFacade mcmFacade = Common.CreateSetupManager(aMFP, true);

                    ApplicationInfoCollection pAppList = new ApplicationInfoCollection();
                    if (mcmFacade.GetApplicationList(out pAppList) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.OK)
                    {
                        foreach (ApplicationInfo aApp in pAppList)
                        {
                            // Names match case-insensitively and the loop does not stop, so every
                            // registered application with that name is deleted, each one followed
                            // by a list refresh.
                            if (aApp.Name.Equals(appName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (mcmFacade.DeleteApplication(aApp.No) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.NG)
                                    throw new Exception("Failed to delete " + appName + " [Reason: " + GetLastConnectionError(mcmFacade) + "]");

                                // This check is case-sensitive, unlike the match above, so the
                                // button is reset to "APP" only when the selection is exactly
                                // "DRADANOR".
                                if (appName.Equals("DRADANOR"))
                                {
                                    mcmFacade.SetExternalAppsButtonName("APP");
                                }

                                this.GetApplicationList(mcmFacade);

                                this.ShowMessageBox("Application Deleted Successfully");
                            }
                        }
                    }
                }

                else
                    this.ShowMessageBox("Please Fill MFP IP Address and Admin Password");

            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex.Message);
            }
        }
        protected void btnGetApps_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;

                if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(password))
                {
                    MFPConfig aMFP = new MFPConfig();
                    aMFP.Address = ipAddress;
                    aMFP.Password = password;
                    aMFP.QueryMFP();

                    MainControlManagerFacade mcmFacade = Common.CreateSetupManager(aMFP, true);
                    this.GetApplicationList(mcmFacade);
                }
                else
                    this.ShowMessageBox("Please Fill MFP IP Address and Admin Password");

            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when the device answered OK, including when it has no applications, and
        /// false after showing an error for a non-OK result or an exception.
        /// </summary>
        bool GetApplicationList(MainControlManagerFacade mcmFacade)
        {
            try
            {
                appList.Items.Clear();
                ApplicationInfoCollection aAppList = new ApplicationInfoCollection();

                if (mcmFacade.GetApplicationList(out aAppList) == KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.ConnectionResult.OK)
                {
                    // For an empty list the placeholder row is shown and the controls are
                    // disabled; Session is not updated, so it still holds any list stored earlier.
                    if (aAppList.Count == 0)
                    {
                        appList.Items.Add("No Registered Applications");
                        appList.Enabled = false;
                        btnDelete.Enabled = false;
                        btnSettings.Enabled = false;
                        return true;
                    }

                    foreach (ApplicationInfo aApp in aAppList)
                    {
                        appList.Items.Add(aApp.Name);
                    }

                    // List box rows are added in collection order, so a row's index is also its
                    // index in this stored collection, which btnSettings_Click relies on.
                    Session["ApplicationList"] = aAppList;

                    appList.Enabled = true;
                    btnDelete.Enabled = true;
                    btnSettings.Enabled = true;

                    appList.SelectedIndex = 0;

                    return true;
                }

                string error = this.GetLastConnectionError(mcmFacade);
                this.ShowMessageBox("Operation Failed" + error);
                return false;
            }
            catch (Exception ex)
            {
                this.ShowMessageBox(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Only the first message registered in a request is shown, because later calls find the
        /// "MessageBox" key already registered; JavaScriptStringEncode escapes quotes and newlines
        /// so the text cannot end the alert string early.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string s = "<script language=javascript>\n";
                s += "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');\n";
                s += "</script>";

                this.ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", s);
            }
        }

        private string GetLastConnectionError(MainControlManagerFacade mcmFacade)
        {
            string result = "";

            // Any missing link in this chain, or an empty StatusErrorInfo array, throws and leaves
            // an empty string; otherwise the text starts with " - " so it can be appended straight
            // after a fixed message.
            try { result = " - " + mcmFacade.LastConnectionError.ErrorInfoList.StatusErrorInfo[0].Result.ErrorInfo.Description; }
            catch { }

            return result;
        }


        /// <summary>
        /// Renames the device's external-apps button and ignores any failure.
        /// </summary>
        private void ChangeExternalAppButtonText(MainControlManagerFacade mcmFacade, string name)
        {
            try
            {
                mcmFacade.SetExternalAppsButtonName(name);
            }
            catch (Exception)
            {
            }
        }

        protected void btnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                string ipAddress = txtIpAddress.Text;
                string password = txtPassword.Text;
                int selectedAppIndex = appList.SelectedIndex;

                if (!string.IsNullOrEmpty(ipAddress) && !string.IsNullOrEmpty(password))
                {
                    // Maps the selected row to the device's application number through the
                    // collection stored by GetApplicationList; a missing Session entry or a
                    // selection of -1 throws and is absorbed by the empty catch.
                    int appNo = ((ApplicationInfoCollection)Session["ApplicationList"])[selectedAppIndex].No;

                    // Application number 10 is refused with a prompt; any other number redirects
                    // to the Info page with the URL-encoded address, password and number in the
                    // query string.
                    if (appNo != 10)
                        Response.Redirect("/Install/Info.aspx?IP=" + HttpUtility.UrlEncode(ipAddress) + "&Pass=" + HttpUtility.UrlEncode(password) + "&AppNo=" + appNo);

                    else
                        this.ShowMessageBox("Please select the Print Release application and try again");

                }
                else
                    this.ShowMessageBox("Please Fill MFP IP Address and Admin Password");
            }
            catch (Exception)
            {
            }
        }
    }
}
