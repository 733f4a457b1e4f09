/*
 * Runs the login page. Every load hides the master page menu, sets the title, picks the branding
 * image from the theme and branding settings, and fills the database dropdown from connect.ini in
 * the process working directory. The first load also resets the session flags and shows license
 * status read from the Params table. Clicking Button1 looks up the chosen database entry and loads
 * the plugin DLLs from the site's Dlls folder. It picks the demo or bridge plugin by the DemoMode
 * parameter, initializes it with the entered credentials, stores it in session and in the
 * application-wide Plugins dictionary keyed by session ID, then redirects to Menu.aspx.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web;
using System.Web.UI;
using Telerik.Web.UI;
using DRADANOR.Common;

namespace ScanToSimsServer
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// CSS class name. Page_Load changes it to "dmsbackground" only when the DMS theme is
        /// active and connect.ini yields no entries.
        /// </summary>
        protected string dmsCss = "dmsbackgrounddb";


        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {                
                // This is guarded on its own so that FindControl returning null, or a failed cast
                // through as, throws only here and does not stop the rest of the page setup.
                try
                {
                    (this.Master.FindControl("MainMenu") as RadMenu).Visible = false;// hide the menu on the first login page
                }
                catch { }//ignore error
                // If Application["TabText"] is unset this throws, and the outer catch logs it and
                // skips all later setup, including the first-load session values.
                this.Title = Application["TabText"].ToString();

                ScanToSIMSEnums.Theme theme = WebsiteUtils.GetTheme();
                // Branding logos are chosen only when the theme has the enum's default value; any
                // other theme gets the DMS logo. A branding value with no case in the switch
                // leaves ImageUrl unchanged.
                if (theme == default(ScanToSIMSEnums.Theme))
                {
                    switch (WebsiteUtils.GetBranding())
                    {
                        case ScanToSIMSEnums.Branding.BRAVENOR:
                            imgBranding.ImageUrl = "~/BaseImages/DRADANOR_Logo.png"; break;
                        case ScanToSIMSEnums.Branding.Brother:
                            imgBranding.ImageUrl = "~/BaseImages/Brother_Logo_White.gif";
                            // Only this branding also replaces the CSS classes of the background
                            // table.
                            tblBackground.Attributes.Add("Class", "tableBackgroundBrother labelsBrother");
                            break;
                        case ScanToSIMSEnums.Branding.Sharp:
                            imgBranding.ImageUrl = "~/BaseImages/Sharp_Logo.png"; break;
                    }
                }
                else
                {
                    imgBranding.ImageUrl = "~/BaseImages/DMS_Logo.png";
                }

                // These run only on the first request, not on postbacks, so a login postback
                // neither resets these session values nor queries the license rows again.
                if (!IsPostBack)
                {
                    Session["SIMSActive"] = false;
                    Session["DemoMode"] = false;
                    Session["ApplyAdvancedFilter"] = false;
                    Session["AndOr"] = false;
                    Session["AdvancedFilterChanged"] = false;
                    Session["SelectedFilters"] = new List<SimsBridgeInterface.SelectedFilter>();
                    Session["SIMSDBServer"] = "";// default
                    Session["SIMSDatabaseName"] = "";// default
                    // The click handler overwrites these three only when the selected name is
                    // found in Session["SIMSDBs"]; otherwise AddNewUser later receives this
                    // default friendly name.
                    Session["SIMSDBFriendlyName"] = "DMSASIMSDBDefault"; // default name

                    string connectionString = Application["connectionString"].ToString();
                    GetLicenseDetails(connectionString);
                }

                // A missing or unreadable file is swallowed here, which leaves the dropdown rows
                // visible; the rows are hidden only when the file is read and yields zero entries.
                try
                {
                    // do the SIMS DB dropdown
                    Dictionary<string, SIMSDBInfo> SIMSDBs = DRADANOR.Common.Utils.ReadConnectIniForMultipleDBs(Environment.CurrentDirectory + "\\connect.ini");
                    if (SIMSDBs.Count > 0)
                    {
                        // Items.Add(string) makes each key both text and value of its item, which
                        // is why the click handler can index the dictionary with SelectedValue
                        // directly.
                        foreach (KeyValuePair<string, SIMSDBInfo> dbInfo in SIMSDBs)
                        {
                            cmbDBs.Items.Add(dbInfo.Key);
                        }
                        // Kept in session for the click handler. When no entries are found it is
                        // not written, so a dictionary stored earlier in the session stays.
                        Session["SIMSDBs"] = SIMSDBs;
                    }
                    else
                    {
                        if (theme == ScanToSIMSEnums.Theme.DMS)
                        {
                            dmsCss = "dmsbackground";
                        }
                        rowDBs.Visible = false;
                        rowDBsGap.Visible = false;
                    }

                }
                catch { }//ignore

                Form.DefaultButton = Button1.UniqueID;// make "enter" button press the login button
            }
            catch (Exception ex)
            {
                // Failures are only logged; the page still renders with whatever setup finished
                // before the exception.
                WebsiteUtils.ErrorLog("Login:Page_Load - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// ASP.NET runs Page_Load before this handler on the same postback, so Session["SIMSDBs"]
        /// already holds the dictionary written on that load.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {
                string connectionString = Application["connectionString"].ToString();
                
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                

                // The credentials are taken from the Text of tb7676 and tb8877. They are passed
                // unchanged to the plugin and also stored in session.
                string sUserName = tb7676.Text;
                string sPassword = tb8877.Text;

                string sSIMSDBServer = null, sSIMSDatabaseName = null;
                // A selected name missing from the dictionary (KeyNotFoundException) or a null
                // Session["SIMSDBs"] is swallowed here. The server and database names then stay
                // null when the plugin is initialized.
                try
                {
                    string sDBFriendlyName = cmbDBs.SelectedValue;
                    if (!string.IsNullOrEmpty(sDBFriendlyName))
                    {
                        Dictionary<string, DRADANOR.Common.SIMSDBInfo> SIMSDBs = (Dictionary<string, DRADANOR.Common.SIMSDBInfo>)Session["SIMSDBs"];
                        if (SIMSDBs.Count > 0)
                        {
                            DRADANOR.Common.SIMSDBInfo info = SIMSDBs[sDBFriendlyName];
                            sSIMSDBServer = info.Server;
                            sSIMSDatabaseName = info.DatabaseName;

                            Session["SIMSDBServer"] = sSIMSDBServer;
                            Session["SIMSDatabaseName"] = sSIMSDatabaseName;
                            Session["SIMSDBFriendlyName"] = sDBFriendlyName;
                        }
                    }
                }
                catch{ }

                

                // MapPath("/") gives the physical root of the site; the plugins are searched for
                // in its Dlls subfolder.
                string sPluginsDirectory = Server.MapPath("/");

                GenericPluginMasterInterfaceNamespace.GenericPluginServices genericPluginMaster = new GenericPluginMasterInterfaceNamespace.GenericPluginServices();
                genericPluginMaster.ClosePlugins();
                genericPluginMaster.FindPlugins(sPluginsDirectory + "\\Dlls\\", true);

                GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin theOne;
                // DemoMode is read through GetParam with "false" passed as the default. bool.Parse
                // accepts only true or false, in any letter case, so any other stored value throws
                // and ends in the login-failure message.
                if (bool.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "false", connectionString)))
                {
                    Session["DemoMode"] = true;
                    // Demo mode ignores the entered credentials. The demo plugin gets the site
                    // root and three nulls, and no user is recorded.
                    theOne = genericPluginMaster.AvailablePlugins.Find(sPluginsDirectory + "\\Dlls\\" + "DradanorDemoData.dll");
                    theOne.Instance.Initialize(sPluginsDirectory, null, null, null);
                }
                else
                { 
                    Session["DemoMode"] = false;
                    theOne = genericPluginMaster.AvailablePlugins.Find(sPluginsDirectory + "\\Dlls\\" + "SimsBridge.dll");

                    //For impersonation to work we need to specify the username as 'domain\user'
                    string[] parts = sUserName.Split('\\');
                    if (parts.Length == 2)
                    {
                        Impersonator objImpersonator = new Impersonator(parts[1], parts[0], sPassword);
                    }

                    // The plugin receives the full name, including any domain prefix. If this
                    // throws, no user is recorded and none of the session values below are
                    // written.
                    theOne.Instance.Initialize(sUserName, sPassword, sSIMSDBServer, sSIMSDatabaseName);// load and initialize plugin
                    // Records the user against the chosen entry's friendly name, or against the
                    // default name set on the first page load when nothing was selected.
                    WebsiteUtils.AddNewUser(sUserName, Session["SIMSDBFriendlyName"].ToString(), connectionString);
                }

                // These are written only after initialization returned without throwing, so
                // SIMSActive becomes true only for a completed login.
                Session["SIMSActive"] = true;
                Session["SIMSUserName"] = sUserName;
                Session["SIMSPassword"] = sPassword;
                Session["Plugin"] = theOne;

                // New, empty access lists replace any left from an earlier login in this session.
                Session["ScanAccessList"] = new Dictionary<string, string>();
                Session["SearchAccessList"] = new Dictionary<string, string>();

                // Under the application lock, the plugin is stored under this session's ID,
                // replacing any earlier one. This session's cached student, staff, contact and
                // agent tables are also removed so none survives from a previous login; TryRemove
                // does nothing when no entry exists.
                Application.Lock();
                
                (Application["Plugins"] as System.Collections.Concurrent.ConcurrentDictionary<string, GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin>)[Session.SessionID] = theOne;

                // reset caches on new login just in case
                System.Data.DataTable dtTable = new System.Data.DataTable();
                (Application["StudentsTables"] as System.Collections.Concurrent.ConcurrentDictionary<string, System.Data.DataTable>).TryRemove(Session.SessionID, out dtTable);
                (Application["StaffTables"] as System.Collections.Concurrent.ConcurrentDictionary<string, System.Data.DataTable>).TryRemove(Session.SessionID, out dtTable);
                (Application["ContactsTables"] as System.Collections.Concurrent.ConcurrentDictionary<string, System.Data.DataTable>).TryRemove(Session.SessionID, out dtTable);
                (Application["AgentsTables"] as System.Collections.Concurrent.ConcurrentDictionary<string, System.Data.DataTable>).TryRemove(Session.SessionID, out dtTable);

                Application.UnLock();

                // Passing false skips Response.End, so no ThreadAbortException reaches the catch
                // below and a successful login is not reported as a failure.
                Response.Redirect("Menu.aspx", false);
                
            }
            catch (Exception ex)
            {
                // Every failure in this method shows the same message, including a missing plugin
                // DLL or a bad DemoMode value; the real cause is only in the error log.
                ShowMessageBox("Incorrect Username or Password");
                WebsiteUtils.ErrorLog("Login:Button_Click - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks the connector license and writes lblErrorSIMS and Session["LicenseExpired"]. A
        /// missing auth code row, or any exception in the block, marks it expired and shows the
        /// not-licensed text.
        /// </summary>
        private void GetLicenseDetails(string connectionString)
        {
            SqlConnection sqlCon = new SqlConnection(connectionString);
            try
            {
                using (sqlCon)
                {
                    sqlCon.Open();

                    try
                    {
                        SqlCommand cmdGetAType = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSAuthCode'", sqlCon);
                        object getScalaraType = cmdGetAType.ExecuteScalar();
                        // ExecuteScalar returns null only when no row matches. A row holding NULL
                        // returns DBNull, which passes this check.
                        if (getScalaraType != null)
                        {
                            // get expiry date
                            SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSExpiryDate'", sqlCon);
                            object getScalara = cmd.ExecuteScalar();
                            // When the auth code row exists but the expiry row does not, neither
                            // the label nor the session flag is changed.
                            if (getScalara != null)
                            {
                                // The stored value is decrypted and then parsed as a date. A
                                // decryption or parse failure goes to the catch below and reports
                                // the connector as not licensed.
                                DateTime expDate = DateTime.Parse(DRADANOR.Common.Utils.decrypt(getScalara.ToString(), ""));
                                if (expDate > DateTime.Now)
                                {
                                    // Days truncates, so +1 counts a partial day as whole. With 20
                                    // days 1 hour left, days is 21 and the warning shows; with 30
                                    // days 1 hour left, days is 31 and the label is cleared.
                                    int days = expDate.Subtract(DateTime.Now).Days+1;
                                    if (days > 0)
                                    {
                                        Session["LicenseExpired"] = false;
                                        if (days <= 30)
                                        {
                                            lblErrorSIMS.Text = "License Expires for SIMS Connector in " + days + " day(s)";
                                        }
                                        else
                                        {
                                            lblErrorSIMS.Text = "";
                                        }
                                    }
                                    else
                                    {
                                        Session["LicenseExpired"] = true;
                                        lblErrorSIMS.Text = "License Expired for SIMS Connector";
                                    }
                                }
                                else
                                {
                                    //1st Jan 2008
                                    if (!expDate.Equals(new DateTime(2008, 1, 01)))
                                    {
                                        // Reached only when the expiry date is not in the future
                                        // and differs from the fixed date compared above. An
                                        // expiry exactly equal to that date leaves the label and
                                        // session flag unchanged.
                                        Session["LicenseExpired"] = true;
                                        lblErrorSIMS.Text = "License Expired for SIMS Connector";
                                    }
                                }

                            }
                        }

                        else
                        {
                            // Without an auth code row the connector is reported unlicensed,
                            // whatever the expiry row holds.
                            Session["LicenseExpired"] = true;
                            lblErrorSIMS.Text = "SIMS Connector Not Licensed";
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        Session["LicenseExpired"] = true;
                        lblErrorSIMS.Text = "SIMS Connector Not Licensed";
                        WebsiteUtils.ErrorLog("Login page:GetLicenseDetails(SIMS) - " + ex.Message);
                    }

                    // DRADANOR Server
                    try
                    {
                        // Applies the same rules to the Server rows and writes lblErrorServer.
                        // Because this block runs second, its LicenseExpired value replaces the
                        // connector's whenever it writes one.
                        SqlCommand cmdGetAType = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerAuthCode'", sqlCon);
                        object getScalaraType = cmdGetAType.ExecuteScalar();
                        if (getScalaraType != null)
                        {
                            // get expiry date
                            SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerExpiryDate'", sqlCon);
                            object getScalara = cmd.ExecuteScalar();
                            if (getScalara != null)
                            {
                            DateTime expDate = DateTime.Parse(DRADANOR.Common.Utils.decrypt(getScalara.ToString(), ""));
                                if (expDate > DateTime.Now)
                                {
                                    int days = expDate.Subtract(DateTime.Now).Days + 1;
                                    if (days > 0)
                                    {
                                        Session["LicenseExpired"] = false;
                                        if (days <= 30)
                                        {
                                            lblErrorServer.Text = "License Expires for Document Management Server Assistant for SIMS in " + days + " day(s)";
                                        }
                                        else
                                        {
                                            lblErrorServer.Text = "";
                                        }
                                    }
                                    else
                                    {
                                        Session["LicenseExpired"] = true;
                                        lblErrorServer.Text = "License Expired for Document Management Server Assistant for SIMS";
                                    }
                                }
                                else
                                {
                                    //1st Jan 2008
                                    if (!expDate.Equals(new DateTime(2008, 1, 01)))
                                    {
                                        Session["LicenseExpired"] = true;
                                        lblErrorServer.Text = "License Expired for Document Management Server Assistant for SIMS";
                                    }
                                }

                            }
                        }

                        else
                        {
                            Session["LicenseExpired"] = true;
                            lblErrorServer.Text = "Document Management Server Assistant for SIMS Not Licensed";
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        Session["LicenseExpired"] = true;
                        lblErrorServer.Text = "Document Management Server Assistant for SIMS Not Licensed";
                        WebsiteUtils.ErrorLog("Login page:GetLicenseDetails(Server) - " + ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                // Reached mainly when opening the connection fails. Neither label is written then,
                // and LicenseExpired keeps its earlier value.
                WebsiteUtils.ErrorLog("Login page:GetLicenseDetails - " + ex.Message);
            }
            finally
            {
                sqlCon.Close();
            }

        }

        #region ShowMessage Box
        /// <summary>
        /// Registers at most one startup script per request under the key "MessageBox", so only the
        /// first message in a request is shown. The script defines f, which calls radalert with the
        /// message, a 300 by 150 size and the title 'Information'. f then removes itself from
        /// Sys.Application's load event so it runs once.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string functionscript = "<script language='javascript'>" +
                                "function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" +
                                "</script>";

                this.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", functionscript);
            }
        }
        #endregion
    }
}
