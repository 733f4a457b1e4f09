/*
 * Drives an admin settings page. On the first GET it copies values from Application state into the
 * form controls. On save it writes each field to the Params table and mirrors it back into
 * Application state, so the running site sees new values without re-reading the database.
 * Session["Active"] must parse to true, or the visitor is sent to the login page. Other handlers
 * store the central folder UNC path and write connect.ini through WebsiteUtils, accept an uploaded
 * connect.ini and copy it into two folders, restart a Windows service, and test a login through a
 * plugin DLL. Every handler reports back through ShowMessageBox, and upload errors travel to the
 * save message through connectiniError.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.Services;
using System.IO;
using DRADANOR.Common;
using System.Data.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using Telerik.Web.UI;

namespace ScanToSimsServer
{
    public class General : System.Web.UI.Page
    {
        protected RadScriptBlock RadScriptBlock1;
        protected System.Web.UI.WebControls.Label lblGeneralGroupName;
        protected System.Web.UI.WebControls.TextBox txtHotFolder;
        protected System.Web.UI.WebControls.TextBox txtArchiveCoverSheets;
        protected HtmlInputCheckBox cbArchiveScans;
        protected System.Web.UI.WebControls.TextBox txtArchiveScans;
        protected HtmlInputButton btnValidateScansPath;
        protected System.Web.UI.WebControls.TextBox txtScanPeriod;
        protected System.Web.UI.WebControls.TextBox txtIndexInterval;
        protected RadTimePicker timePicker;
        protected HtmlInputCheckBox cbDemoMode;
        protected HtmlInputRadioButton rbModeEmbedded;
        protected HtmlInputRadioButton rbModeCoverSheets;
        protected HtmlInputRadioButton rbModeBoth;
        protected HtmlGenericControl divEmbeddedPaths;
        protected HtmlInputCheckBox cbDeleteDocuments;
        protected RadNumericTextBox txtHighlightYears;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtSIMSPath;
        protected HtmlInputButton btnValidateSimsNet;
        protected RadAsyncUpload AsyncUpload1;
        protected System.Web.UI.WebControls.TextBox txtSIMSUnc;
        protected System.Web.UI.WebControls.TextBox txtDomainUsername;
        protected System.Web.UI.WebControls.TextBox txtDomainPassword;
        protected System.Web.UI.WebControls.TextBox txtDomain;
        protected System.Web.UI.WebControls.Button btnConnect;
        protected System.Web.UI.WebControls.Button btnSaveGeneral;
        protected System.Web.UI.WebControls.Button btnRestartService;
        protected HtmlInputButton btnTestSIMS;
        protected RadWindow windowTestSIMS;
        protected System.Web.UI.WebControls.TextBox txtSIMSUsername;
        protected System.Web.UI.WebControls.TextBox txtSIMSPassword;
        protected HtmlTableRow rowDBs;
        protected RadComboBox cmbDBs;
        protected RadButton btnTestSIMSLogin;

        /// <summary>
        /// Only the upload handler sets this and only the save message reads it. Each request
        /// builds a new page instance, so an upload error appears only when the upload and the save
        /// click are handled in the same postback.
        /// </summary>
        string connectiniError = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A value that parses to false redirects. The redirect ends the response by
                // throwing ThreadAbortException, which the first catch below rethrows so it is not
                // logged as an error.
                if (!(Boolean.Parse(Session["Active"].ToString())))
                {
                    Response.Redirect("AdminLogin.aspx", true);
                }
                else if (!IsPostBack)
                {

                    // Controls are filled only on the first GET. On postbacks view state keeps
                    // what the user typed, so the save handler reads their edits rather than these
                    // values. Each Application key must exist; a missing one throws, is logged,
                    // and leaves the remaining controls unfilled.
                    txtSIMSPath.Text = Application["SIMSPath"].ToString();
                    txtHotFolder.Text = Application["HotFolder"].ToString();
                    txtArchiveCoverSheets.Text = Application["ArchiveFolderCoverSheets"].ToString();
                    cbArchiveScans.Checked = Boolean.Parse(Application["ArchiveScans"].ToString());
                    txtArchiveScans.Text = Application["ArchiveFolderScans"].ToString();
                    txtSIMSUnc.Text = Application["CentralSIMSFolder"].ToString();
                    txtScanPeriod.Text = Application["ScanPeriod"].ToString();
                    cbDemoMode.Checked = Boolean.Parse(Application["DemoMode"].ToString());
                    ((RadInputControl)txtHighlightYears).Text = Application["HighlightDocumentsXYears"].ToString();

                    // The archive-scans textbox and its validate button are usable only while
                    // archiving is on. The save handler reapplies the same rule after writing the
                    // checkbox.
                    if (Boolean.Parse(Application["ArchiveScans"].ToString()))
                    {
                        txtArchiveScans.Enabled = true;
                        btnValidateScansPath.Disabled = false;
                    }
                    else
                    {
                        txtArchiveScans.Enabled = false;
                        btnValidateScansPath.Disabled = true;
                    }

                    // The domain box is filled from WebsiteUtils.GetDomain, not from a stored
                    // setting.
                    txtDomain.Text = WebsiteUtils.GetDomain();

                    // Application["Mode"] holds the enum value itself, which the save handler
                    // stores, so it is cast directly. Any value other than Embedded or CoverSheet
                    // selects the Both button.
                    if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.Embedded)
                    {
                        rbModeEmbedded.Checked = true;
                    }
                    else if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.CoverSheet)
                    {
                        rbModeCoverSheets.Checked = true;
                    }
                    else
                    {
                        rbModeBoth.Checked = true;
                    }
                    txtIndexInterval.Text = Application["IndexingInterval"].ToString();
                    cbDeleteDocuments.Checked = Boolean.Parse(Application["DeleteDocuments"].ToString());

                    // A failure reading connect.ini is swallowed so the rest of the page still
                    // loads. In that case rowDBs stays visible with an empty combo box.
                    try
                    {
                        //parse the connection string to get the config name and database name to display in multiple SIMS Login Screen
                        //if more than one configuration is on the same machine
                        Dictionary<string, SIMSDBInfo> dbs = Utils.ReadConnectIniForMultipleDBs(Environment.CurrentDirectory + "\\connect.ini");
                        // Each configuration name becomes a combo item. The whole dictionary goes
                        // into session so btnTestSIMSLogin_Click can map the chosen name back to a
                        // server and database. With no entries the row is hidden.
                        if (dbs.Count > 0)
                        {
                            foreach (KeyValuePair<string, SIMSDBInfo> kvp in dbs)
                            {
                                cmbDBs.Items.Add(new RadComboBoxItem(kvp.Key));
                            }

                            Session["SIMSDBsAdmin"] = dbs;
                        }
                        else
                        {
                            rowDBs.Visible = false;
                        }
                    }
                    catch
                    {
                    }

                    //Display the Scheduled Restart Time
                    try
                    {
                        if (!string.IsNullOrEmpty(Application["ServiceRestartHour"].ToString()) && !string.IsNullOrEmpty(Application["ServiceRestartMinute"].ToString()))
                        {
                            // Both parts must be non-empty and parse as integers. For example,
                            // hour "2" and minute "30" show as 02:30. A parse failure is swallowed
                            // and the picker is left empty.
                            timePicker.SelectedTime = new TimeSpan(Int32.Parse(Application["ServiceRestartHour"].ToString()), Int32.Parse(Application["ServiceRestartMinute"].ToString()), 0);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the redirect above completes instead of being logged as a page
                // error.
                throw;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("GeneralSettings_PageLoad - " + ex.Message);
            }
        }
        /// <summary>
        /// Writes one setting at a time and updates Application state right after each write, with
        /// no transaction. An exception partway leaves earlier settings saved in both places and
        /// later ones untouched. The error is only logged and no message is shown to the user.
        /// </summary>
        protected void btnSaveGeneral_Click(object sender, EventArgs e)
        {
            string connectionString = Application["connectionString"].ToString();
            SqlConnection connection = new SqlConnection(HttpContext.Current.Application["connectionString"].ToString());
            try
            {
                using (connection)
                {
                    connection.Open();
                    // One upsert command is reused for every setting: it updates the row for @Name
                    // if it exists, or else inserts it with an empty Description.
                    SqlCommand addCommand = new SqlCommand("IF EXISTS (SELECT Name FROM Params WHERE Name=@Name) " +
                    " UPDATE Params " +
                        " SET Value = @Value " +
                        " WHERE Name = @Name " +
                        " ELSE " +
                        " INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ", connection);
                    // The parameters are created without values. Each section below assigns both
                    // @Name and @Value before calling ExecuteNonQuery.
                    addCommand.Parameters.Add("@Name", SqlDbType.NVarChar);
                    addCommand.Parameters.Add("@Value", SqlDbType.NVarChar);

                    //SIMS Path
                    string value = txtSIMSPath.Text;
                    addCommand.Parameters["@Name"].Value = "SIMSPath";
                    addCommand.Parameters["@Value"].Value = value;
                    addCommand.ExecuteNonQuery();
                    Application["SIMSPath"] = value;

                    //HotFolder
                    value = txtHotFolder.Text;
                    addCommand.Parameters["@Name"].Value = "HotFolder";
                    addCommand.Parameters["@Value"].Value = value;
                    addCommand.ExecuteNonQuery();
                    Application["HotFolder"] = value;

                    //Archive Cover Sheets Folder
                    value = txtArchiveCoverSheets.Text;
                    addCommand.Parameters["@Name"].Value = "ArchiveFolderCoverSheets";
                    addCommand.Parameters["@Value"].Value = value;
                    addCommand.ExecuteNonQuery();
                    Application["ArchiveFolderCoverSheets"] = value;

                    //Archive Scans
                    bool boolValue = cbArchiveScans.Checked;
                    addCommand.Parameters["@Name"].Value = "ArchiveScans";
                    // Booleans go to the database as "True" or "False", which Page_Load reads back
                    // with Boolean.Parse. Application state gets the bool itself, and ToString on
                    // that bool yields the same text.
                    addCommand.Parameters["@Value"].Value = boolValue.ToString();
                    addCommand.ExecuteNonQuery();
                    Application["ArchiveScans"] = boolValue;

                    //Archive Scans Folder
                    value = txtArchiveScans.Text;
                    addCommand.Parameters["@Name"].Value = "ArchiveFolderScans";
                    addCommand.Parameters["@Value"].Value = value;
                    addCommand.ExecuteNonQuery();
                    Application["ArchiveFolderScans"] = value;

                    // Reapplied because the checkbox may have changed in this postback, and the
                    // controls render from this state.
                    if (boolValue)
                    {
                        txtArchiveScans.Enabled = true;
                        btnValidateScansPath.Disabled = false;
                    }
                    else
                    {
                        txtArchiveScans.Enabled = false;
                        btnValidateScansPath.Disabled = true;
                    }

                    //Scan Period
                    string scanPeriod = txtScanPeriod.Text;
                    addCommand.Parameters["@Name"].Value = "ScanPeriod";
                    addCommand.Parameters["@Value"].Value = scanPeriod;
                    addCommand.ExecuteNonQuery();
                    Application["ScanPeriod"] = scanPeriod;

                    //Demo Mode
                    boolValue = cbDemoMode.Checked;
                    addCommand.Parameters["@Name"].Value = "DemoMode";
                    addCommand.Parameters["@Value"].Value = boolValue.ToString();
                    addCommand.ExecuteNonQuery();
                    Application["DemoMode"] = boolValue;

                    //Mode
                    addCommand.Parameters["@Name"].Value = "Mode";
                    // The database stores the mode name as text, while Application stores the enum
                    // value that Page_Load compares against. Both must be updated together.
                    if (rbModeEmbedded.Checked)
                    {
                        addCommand.Parameters["@Value"].Value = "Embedded";
                        Application["Mode"] = ScanToSIMSEnums.Mode.Embedded;
                    }
                    else if (rbModeCoverSheets.Checked)
                    {
                        addCommand.Parameters["@Value"].Value = "CoverSheet";
                        Application["Mode"] = ScanToSIMSEnums.Mode.CoverSheet;
                    }
                    else
                    {
                        addCommand.Parameters["@Value"].Value = "Both";
                        Application["Mode"] = ScanToSIMSEnums.Mode.Both;
                    }
                    addCommand.ExecuteNonQuery();

                    //Indexing Interval
                    string indexInterval = txtIndexInterval.Text;
                    // Setting @Value before @Name is harmless, since both are in place before the
                    // command runs.
                    addCommand.Parameters["@Value"].Value = indexInterval;
                    addCommand.Parameters["@Name"].Value = "IndexingInterval";
                    addCommand.ExecuteNonQuery();
                    Application["IndexingInterval"] = indexInterval;

                    //Delete Documents
                    boolValue = cbDeleteDocuments.Checked;
                    addCommand.Parameters["@Name"].Value = "DeleteDocuments";
                    addCommand.Parameters["@Value"].Value = boolValue.ToString();
                    addCommand.ExecuteNonQuery();
                    Application["DeleteDocuments"] = boolValue;

                    //Service Restart Time
                    if (timePicker.SelectedTime != null)
                    {
                        // The restart time is written only when the picker has a value. Clearing
                        // the picker leaves the previously stored hour and minute as they were.
                        // For example, 23:45 stores 23 and 45, and Application then holds ints,
                        // which Page_Load still reads through ToString.
                        addCommand.Parameters["@Name"].Value = "ServiceRestartHour";
                        addCommand.Parameters["@Value"].Value = timePicker.SelectedTime.Value.Hours;
                        addCommand.ExecuteNonQuery();
                        Application["ServiceRestartHour"] = timePicker.SelectedTime.Value.Hours;

                        addCommand.Parameters["@Name"].Value = "ServiceRestartMinute";
                        addCommand.Parameters["@Value"].Value = timePicker.SelectedTime.Value.Minutes;
                        addCommand.ExecuteNonQuery();
                        Application["ServiceRestartMinute"] = timePicker.SelectedTime.Value.Minutes;
                    }
                    //Highlight Years
                    string highlightYears = ((RadInputControl)txtHighlightYears).Text;
                    addCommand.Parameters["@Name"].Value = "HighlightDocumentsXYears";
                    addCommand.Parameters["@Value"].Value = highlightYears;
                    addCommand.ExecuteNonQuery();
                    Application["HighlightDocumentsXYears"] = highlightYears;
                    // Any upload error from the same postback is appended here. The </br> tags are
                    // rendered as line breaks by the radalert dialog.
                    ShowMessageBox("Settings Saved.</br>Please restart the service if you have changed the Hot Folder or SIMS .NET Folder.</br>" + connectiniError);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("GeneralSettings_btnSave - " + ex.Message);
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Page method called from client script. It checks the path as the web server process sees
        /// it and returns "valid" or "invalid". An empty string means the check itself threw and
        /// was logged.
        /// </summary>
        [WebMethod]
        public static string ValidatePath(string path)
        {
            string retVal = "";
            try
            {
                if (Directory.Exists(path))
                {
                    retVal = "valid";
                }
                else
                {
                    retVal = "invalid";
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ValidatePath - " + ex.Message);
            }

            return retVal;
        }
        /// <summary>
        /// The script is registered under the key "MessageBox" at most once per request. The first
        /// call wins and later calls in the same request are dropped.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                // The message is placed inside a single-quoted script string. The function shows
                // the dialog once the client application loads, then removes itself so later
                // partial postbacks do not show it again.
                String cstext = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information');" +
                    " Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
            }
        }
        /// <summary>
        /// Stores the UNC path, then has WebsiteUtils write connect.ini. The database step has its
        /// own catch, so a database failure is logged and the connect.ini copy still runs.
        /// </summary>
        protected void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                string domain = txtDomain.Text;
                if (string.IsNullOrEmpty(domain))
                {
                    domain = WebsiteUtils.GetDomain();
                }
                // Two folders are passed on: the process working directory, and the site root with
                // "Service" appended.
                string simsDir = Environment.CurrentDirectory;
                string simsFolder = Server.MapPath("/");

                //load the sims installation dir if we are on dev server
                if (simsFolder.EndsWith("WebSite" + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    // On a dev layout the trailing "WebSite\" is cut off. For example,
                    // "C:\App\WebSite\" becomes "C:\App\" and then "C:\App\Service". Without the
                    // suffix, "C:\site\" simply becomes "C:\site\Service".
                    simsFolder = simsFolder.Remove(simsFolder.IndexOf("WebSite", StringComparison.OrdinalIgnoreCase));
                }

                simsFolder = simsFolder + "Service";

                string simsSIMSUNC = txtSIMSUnc.Text;

                //save the new unc path to the database
                string connectionString = Application["connectionString"].ToString();
                SqlConnection connection = new SqlConnection(HttpContext.Current.Application["connectionString"].ToString());
                try
                {
                    using (connection)
                    {
                        connection.Open();
                        // CentralSIMSFolder is replaced by deleting any existing row and then
                        // inserting a fresh one with an empty Description, rather than by the
                        // upsert used in the save handler.
                        SqlCommand deleteCommand =
                            new SqlCommand(
                                "DELETE FROM params WHERE Name = @Name",
                                connection);
                        deleteCommand.Parameters.Add("@Name", SqlDbType.NVarChar);

                        SqlCommand addCommand =
                            new SqlCommand(
                                "INSERT INTO params (Name,Value,Description) " +

                                " VALUES (@Name,@Value,@Description )",
                                connection)
                                {
                                    Parameters = {
                                { "@Name", SqlDbType.NVarChar},
                                { "@Value", SqlDbType.NVarChar}
                            }
                                };
                        addCommand.Parameters.Add("@Description", SqlDbType.NVarChar).Value = "";

                        // The delete must run before the insert, so the table holds one row for
                        // this name.
                        deleteCommand.Parameters["@Name"].Value = "CentralSIMSFolder";
                        deleteCommand.ExecuteNonQuery();

                        string strValue = simsSIMSUNC;
                        addCommand.Parameters["@Name"].Value = "CentralSIMSFolder";
                        addCommand.Parameters["@Value"].Value = strValue;
                        addCommand.ExecuteNonQuery();
                        Application["CentralSIMSFolder"] = strValue;
                    }
                }
                catch (Exception ex)
                {
                    WebsiteUtils.ErrorLog("GeneralSettings_btnConnect(Save in DB) - " + ex.Message);
                }
                finally
                {
                    connection.Close();
                }
                //save the connect.ini file to the website and service folder
                string message = WebsiteUtils.CopyConnectIniFile(simsSIMSUNC, simsFolder, simsDir, txtDomainUsername.Text, domain, txtDomainPassword.Text);
                // Whatever text CopyConnectIniFile returns is shown to the user as-is.
                ShowMessageBox(message);
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("GeneralSettings_btnConnect - " + ex.Message);
                ShowMessageBox("Error occured");
            }
        }

        protected void btnRestartService_Click(object sender, EventArgs e)
        {
            // The service is addressed by its display name through ServiceController.
            RestartService("DRADANOR for SIMS Process Service");
        }

        /// <summary>
        /// Stops the service and then starts it. WaitForStatus is called with no timeout, so the
        /// request blocks until each state is reached.
        /// </summary>
        public void RestartService(string serviceName)
        {
            try
            {
                System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName);

                try
                {
                    // Stop errors, such as the service already being stopped, are swallowed so
                    // Start is still attempted.
                    sc.Stop();
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
                }
                catch { }

                // If Start fails, the outer catch logs it and shows the error message instead of
                // the success message.
                sc.Start();
                sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
                ShowMessageBox("Service Restarted Successfully");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("GeneralSettings_RestartService - " + ex.Message);
                ShowMessageBox("Error occured during service restart. Please check Windows Event Viewer for more information.");
            }
        }

        /// <summary>
        /// Loads the plugins under the site's Dlls folder and picks the SimsBridge.dll entry. It
        /// then calls Initialize with the typed credentials. A login counts as successful only when
        /// no exception is thrown.
        /// </summary>
        protected void btnTestSIMSLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string simsFolder = Server.MapPath("/");
                GenericPluginMasterInterfaceNamespace.GenericPluginServices pluginFactory = new GenericPluginMasterInterfaceNamespace.GenericPluginServices();
                pluginFactory.FindPlugins(simsFolder + @"\Dlls\", true);
                GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin p = pluginFactory.AvailablePlugins.Find(simsFolder + @"\Dlls\SimsBridge.dll");
                string server = null;
                string database = null;
                // With no configuration chosen, server and database stay null and are passed to
                // Initialize that way.
                string selectedDB = cmbDBs.Text;
                if (!string.IsNullOrEmpty(selectedDB))
                {
                    // This dictionary is the one Page_Load stored in session. A name that is not a
                    // key throws KeyNotFoundException, which is reported as a failed login.
                    Dictionary<string, SIMSDBInfo> dbs = (Dictionary<string, SIMSDBInfo>)Session["SIMSDBsAdmin"];
                    if (dbs.Count > 0)
                    {
                        SIMSDBInfo dbInfo = dbs[selectedDB];
                        server = dbInfo.Server;
                        database = dbInfo.DatabaseName;
                    }
                }
                String[] splitCreds = txtSIMSUsername.Text.Split('\\');
                if (splitCreds.Length == 2)
                {
                    new Impersonator(splitCreds[1], splitCreds[0], txtSIMSPassword.Text);
                }
                // The full username text, including any domain prefix, goes to the plugin.
                p.Instance.Initialize(txtSIMSUsername.Text, txtSIMSPassword.Text, server, database);
                ShowMessageBox("Login Successful");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("GeneralSettings_btnTestSIMSLogin_Click - " + ex.Message);
                ShowMessageBox("Login Failed. </br></br>Please make sure you have saved settings and restarted the service beforehand. </br></br>Check Windows Event Viewer for more information.");
            }
        }

        protected void RadAsyncUpload1_FileUploaded(object sender, Telerik.Web.UI.FileUploadedEventArgs e)
        {
            //Upload the connect.ini from Web folder only
            try
            {
                // A random GUID in "N" format (32 hex digits) names the temporary copy, so
                // concurrent uploads do not overwrite each other.
                string fileName = Guid.NewGuid().ToString("N") + ".ini";
                //save in a temp folder
                if (!Directory.Exists(Server.MapPath("~/temp/")))
                {
                    Directory.CreateDirectory(Server.MapPath("~/temp/"));
                }
                // The file is saved under ~/temp, and that folder is created on first use.
                var uploadedFile = Server.MapPath("~/temp/") + fileName;
                e.File.SaveAs(uploadedFile);

                //check if this is the correct file
                string contents = File.ReadAllText(uploadedFile);
                // The contents are compared in upper case, so the check ignores case. A file that
                // contains REDIRECT but not PREVIOUSREDIRECT is rejected and nothing is copied.
                if (contents.ToUpper().Contains("REDIRECT") && !contents.ToUpper().Contains("PREVIOUSREDIRECT"))
                {
                    // Adding 9 skips the length of "REDIRECT=", so the rest of the file becomes
                    // the path shown to the user.
                    string newDir = contents.Substring(contents.ToUpper().IndexOf("REDIRECT=") + 9);
                    // Line breaks are stripped and backslashes are doubled because the text ends
                    // up inside a script string literal. For example, "\\srv\share" then displays
                    // unchanged in the dialog.
                    connectiniError = "Incorrect connect.ini file. Please select the connect.ini file in: " + newDir.Replace("\n", "").Replace("\r", "").Replace("\\", "\\\\");
                }
                else
                {
                    // Here simsFolder is the process working directory and simsWebFolder becomes
                    // the "Service" folder. These are the same two targets btnConnect_Click
                    // computes, but under swapped variable names.
                    string simsFolder = Environment.CurrentDirectory;
                    string simsWebFolder = Server.MapPath("/");

                    //load the sims installation dir if we are on dev server
                    if (simsWebFolder.EndsWith("WebSite" + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    {
                        simsWebFolder = simsWebFolder.Remove(simsWebFolder.IndexOf("WebSite", StringComparison.OrdinalIgnoreCase));
                    }
                    // The same "WebSite\" trimming as in btnConnect_Click applies before "Service"
                    // is appended.
                    simsWebFolder = simsWebFolder + "Service";

                    bool copiedSuccess = false;
                    try
                    {
                        // Each copy overwrites any existing connect.ini. The two copies are tried
                        // independently, so one failing does not stop the other.
                        File.Copy(uploadedFile, simsWebFolder + @"\connect.ini", true);
                        copiedSuccess = true;
                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("General.CopyConnectIniFile to Service : " + ex.Message);
                        copiedSuccess = false;
                    }
                    try
                    {
                        // A failure here also clears copiedSuccess, so the message reports failure
                        // if either copy failed.
                        File.Copy(uploadedFile, simsFolder + @"\connect.ini", true);
                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("General.CopyConnectIniFile to Website : " + ex.Message);
                        copiedSuccess = false;
                    }
                    
                    // On success connectiniError stays empty, and the save message then shows no
                    // upload text.
                    if(!copiedSuccess)
                    {
                        connectiniError = "Upload Failed for connect.ini. Please check Windows Event Viewer for more information.";
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("General-connect.ini file upload error : " + ex.Message);
                connectiniError = "Upload Failed for connect.ini. Please check Windows Event Viewer for more information.";
            }
        }
    }
}
