/*
 * Admin page that keeps each embedded-scanner manufacturer's settings as name/value rows in the
 * Params table and shows the URL of that manufacturer's client page. Page_Load fills the
 * colour-mode and manufacturer lists on the first request, choosing which manufacturers to offer
 * from the website branding. GetSettings then loads the selected manufacturer's rows into the
 * form, rebuilds its resolution list and calls ShowEmbeddedClientLink. btnSave_Click writes the
 * form back under keys made of the enum name plus a suffix, the same keys GetSettings reads, so
 * both sides must change together. The session flag Active gates both the page and the
 * DeleteAllBatches page method.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Services;
using DRADANOR.Common;

namespace ScanToSimsServer
{
    public partial class EmbeddedSettings : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request: sessions that are not signed in as admin go to AdminLogin.aspx.
        /// The list setup runs only on the first, non-postback request, so view state keeps the
        /// lists and their selections across postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Session "Active" holds the admin sign-in flag as a bool; the selection page sets
                // it to false on its first load.
                if (!bool.Parse(Session["Active"].ToString()))
                {
                    // Passing true ends the response by throwing ThreadAbortException, which the
                    // first catch below rethrows instead of logging.
                    Response.Redirect("AdminLogin.aspx", true);
                }
                else
                {
                    if (!IsPostBack)
                    {
                        ListItem item;
                        // Each colour mode becomes an item whose text is the enum description and
                        // whose value is the enum's integer, the form GetSettings selects by and
                        // btnSave_Click stores.
                        foreach (ScanToSIMSEnums.ColourMode enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ColourMode>())
                        {
                            item = new System.Web.UI.WebControls.ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbColourMode.Items.Add(item);
                        }

                        cmbColourMode.ClearSelection();
                        cmbManufacturers.Items.Clear();
                        // The placeholder with value "0" always sits at index 0; btnSave_Click
                        // ignores it, and the change handler clears the form when it is picked.
                        item = new ListItem("Select Manufacturer", "0");
                        cmbManufacturers.Items.Add(item);

                        ScanToSIMSEnums.Branding branding = WebsiteUtils.GetBranding();
                        // A branding with no case here leaves only the placeholder in the list.
                        switch (branding)                            
                        {
                            case ScanToSIMSEnums.Branding.BRAVENOR:
                                // BRAVENOR branding offers every manufacturer, sorted by
                                // description, and loads no settings until one is picked.
                                foreach (ScanToSIMSEnums.EmbeddedManufacturers enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.EmbeddedManufacturers>().OrderBy(x=>DRADANOR.Common.Utils.ToDescription(x)).ToList())
                                {
                                    item = new System.Web.UI.WebControls.ListItem();
                                    item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                                    item.Value = ((int)enumItem).ToString();
                                    cmbManufacturers.Items.Add(item);
                                }

                                cmbManufacturers.ClearSelection();
                                // These rows start hidden; GetSettings shows the ones the chosen
                                // manufacturer needs.
                                trServer.Visible = false;
                                trFolder.Visible = false;
                                trFTPPhysical.Visible = false;
                                break;
                            // Brother and Sharp brandings each add only their own manufacturer,
                            // select it at index 1 right after the placeholder, hide the
                            // manufacturer row and load its settings at once, since there is
                            // nothing to choose.
                            case ScanToSIMSEnums.Branding.Brother:
                                foreach (ScanToSIMSEnums.EmbeddedManufacturers enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.EmbeddedManufacturers>())
                                {
                                    if (enumItem == ScanToSIMSEnums.EmbeddedManufacturers.Brother)
                                    {
                                        item = new System.Web.UI.WebControls.ListItem();
                                        item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                                        item.Value = ((int)enumItem).ToString();
                                        cmbManufacturers.Items.Add(item);
                                        cmbManufacturers.SelectedIndex = 1;
                                        trManufacturer.Visible = false;
                                    }
                                }
                                GetSettings();
                                break;
                            case ScanToSIMSEnums.Branding.Sharp:
                                foreach (ScanToSIMSEnums.EmbeddedManufacturers enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.EmbeddedManufacturers>())
                                {
                                    if (enumItem == ScanToSIMSEnums.EmbeddedManufacturers.Sharp)
                                    {
                                        item = new System.Web.UI.WebControls.ListItem();
                                        item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                                        item.Value = ((int)enumItem).ToString();
                                        cmbManufacturers.Items.Add(item);
                                        cmbManufacturers.SelectedIndex = 1;
                                        trManufacturer.Visible = false;
                                    }
                                }
                                GetSettings();
                                break;
                        }

                        
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrowing keeps the redirect's thread abort out of the error log.
                throw;
            }
            catch (Exception ex)
            {
                // Errors are only logged; the page still renders with whatever lists were filled
                // before the failure.
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the form for the selected manufacturer, one Params row per setting, then shows a
        /// confirmation dialog.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The placeholder value "0" skips the save silently; a value that is not a number
                // throws and is logged.
                if (int.Parse(cmbManufacturers.SelectedValue) > 0)
                {
                    ScanToSIMSEnums.EmbeddedManufacturers manufacturer = (ScanToSIMSEnums.EmbeddedManufacturers)int.Parse(cmbManufacturers.SelectedValue);
                    string manufacturerText = manufacturer.ToString();
                    string connStr = Application["connectionString"].ToString();

                    // The using block disposes the connection even when a write throws partway,
                    // which leaves the rows written so far in place.
                    SqlConnection conn = new SqlConnection(HttpContext.Current.Application["connectionString"].ToString());
                    using (conn)
                    {
                        conn.Open();
                        // Acts as an upsert: a row with this Name has its Value updated, otherwise
                        // a row is inserted with an empty Description. One command is reused, and
                        // only the parameter values change between runs.
                        SqlCommand command = new SqlCommand("IF EXISTS (SELECT Name FROM Params WHERE Name=@Name)  UPDATE Params SET Value = @Value WHERE Name = @Name  ELSE INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ", conn);
                        command.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                        command.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);

                        if (manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.Brother)
                        {
                            // In this C# literal "\\\\" is two backslashes, and every such pair is
                            // removed, not only the leading one. Example: "\\srv\scans\in" becomes
                            // "srv\scans\in", which gives server "srv" and folder "scans\in".
                            string path = txtPath.Text.Replace("\\\\", "");                            
                            // A path with no single backslash makes IndexOf return -1 and
                            // Substring throw, so nothing is saved and the error is logged.
                            string server = path.Substring(0, path.IndexOf(@"\"));
                            string folder = path.Substring(path.IndexOf(@"\") + 1);
                            // Brother stores the path as separate Server and Folder keys;
                            // GetSettings joins them back as \\server\folder.
                            command.Parameters["@Name"].Value = manufacturerText + "Server";
                            command.Parameters["@Value"].Value = server;
                            command.ExecuteNonQuery();

                            command.Parameters["@Name"].Value = manufacturerText + "Folder";
                            command.Parameters["@Value"].Value = folder;
                            command.ExecuteNonQuery();

                        }
                        else if (manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.KM || manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.Develop || manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.Kodak)
                        {
                            command.Parameters["@Name"].Value = manufacturerText + "FTP";
                            command.Parameters["@Value"].Value = txtServer.Text;
                            command.ExecuteNonQuery();
                        }
                        else
                        {
                            command.Parameters["@Name"].Value = manufacturerText + "Path";
                            command.Parameters["@Value"].Value = txtPath.Text;
                            command.ExecuteNonQuery();                            
                        }

                        // These four keys are written for every manufacturer, including those
                        // whose username and password rows GetSettings hides.
                        command.Parameters["@Name"].Value = manufacturerText + "UserName";
                        command.Parameters["@Value"].Value = txtEmbedUsername.Text;
                        command.ExecuteNonQuery();

                        command.Parameters["@Name"].Value = manufacturerText + "Password";
                        // The password is encrypted with the same key GetSettings decrypts with;
                        // changing only one side leaves stored passwords unreadable.
                        command.Parameters["@Value"].Value = DRADANOR.Common.Utils.encrypt(txtEmbedPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                        command.ExecuteNonQuery();
                        
                        command.Parameters["@Name"].Value = manufacturerText + "ColourMode";
                        command.Parameters["@Value"].Value = cmbColourMode.SelectedValue;
                        command.ExecuteNonQuery();

                        command.Parameters["@Name"].Value = manufacturerText + "Resolution";
                        command.Parameters["@Value"].Value = cmbResolutions.SelectedValue;
                        command.ExecuteNonQuery();

                        // Covers the same three manufacturers for which GetSettings shows the
                        // rotation row; the key is "Enable" + name + "Rotation", for example
                        // EnableSharpRotation.
                        if (manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.Sharp || manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.KM || manufacturer == ScanToSIMSEnums.EmbeddedManufacturers.Develop)
                        {
                            command.Parameters["@Name"].Value = "Enable" + manufacturerText + "Rotation";
                            command.Parameters["@Value"].Value = chkSharpRotate.Checked;
                            command.ExecuteNonQuery();
                        }

                        // Reached only when every write before it succeeded.
                        ShowMessageBox("Settings Saved");
                    }


                }
            }
            catch (Exception ex)
            {
                // On failure no dialog is shown, so the user sees no sign that the save failed.
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:btnSave_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Resets every input, the link area and the labels; btnClear_Click is also called by the
        /// change handler when the placeholder is chosen. The resolution list is left as it is.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtPath.Text = "";
                txtEmbedUsername.Text = "";
                txtEmbedPassword.Text = "";
                txtServer.Text = "";
                txtFolder.Text = "";
                txtFTPPhysical.Text = "";
                cmbColourMode.ClearSelection();
                cmbManufacturers.ClearSelection();
                divEmbeddedPaths.InnerHtml = "";
                lblUserName.Text = "Network Username:";
                lblPassword.Text = "Network Password:";
                // The rotation row belongs only to Sharp, KM and Develop, so it is hidden once no
                // manufacturer is selected.
                trSharpRotation.Visible = false;
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:btnClear_Click - " + ex.Message);
            }
        }

        protected void cmbManufacturers_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // GetSettings appends to this list, so clearing it first keeps one manufacturer's
                // resolutions from piling onto the previous one's.
                cmbResolutions.Items.Clear();
                GetSettings();
                
                // For the placeholder, clearing runs after GetSettings, so its reset of the fields
                // and link area is what the user sees.
                if (cmbManufacturers.SelectedValue.Equals("0"))
                {
                    this.btnClear_Click(sender, e);
                }
                
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:cmbManufacturers_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the selected manufacturer's Params rows into the form, using a default when a row
        /// is missing, and shows only the rows that manufacturer uses. It fills cmbResolutions from
        /// that manufacturer's resolution enum, selects the stored value and then shows the client
        /// link. Callers must empty cmbResolutions first.
        /// </summary>
        private void GetSettings()
        {
            try
            {
                string connStr = Application["connectionString"].ToString();
                // Hidden up front; only the Sharp case and the KM/Develop case show it again.
                trSharpRotation.Visible = false;
                // The selected value is the enum integer written by Page_Load; a value with no
                // case here still reaches ShowEmbeddedClientLink.
                switch ((ScanToSIMSEnums.EmbeddedManufacturers)int.Parse(cmbManufacturers.SelectedValue))
                {
                    case ScanToSIMSEnums.EmbeddedManufacturers.Brother:

                        trServer.Visible = false;
                        trFolder.Visible = false;
                        trPath.Visible = true;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = true;
                        trPassword.Visible = true;
                        
                        // Joins the two keys btnSave_Click splits; with neither row stored, the
                        // box shows three backslashes.
                        txtPath.Text = @"\\" + DRADANOR.Common.Utils.GetParam("BrotherServer", "", connStr) + @"\" + DRADANOR.Common.Utils.GetParam("BrotherFolder", "", connStr);
                        txtEmbedUsername.Text = DRADANOR.Common.Utils.GetParam("BrotherUserName", "", connStr);
                        txtEmbedPassword.Text = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("BrotherPassword", "", connStr), "ENCRYPTION_KEY_PLACEHOLDER");
                        // Setting SelectedValue to a value that is not in the list throws; the
                        // catch below logs it, and the link is then not shown.
                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam("BrotherColourMode", "1", connStr);
                        
                        foreach (ScanToSIMSEnums.ResolutionsBrother enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsBrother>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam("BrotherResolution", "0", connStr);
                        lblUserName.Text = "Network Username:";
                        lblPassword.Text = "Network Password:";
                        break;
                    case ScanToSIMSEnums.EmbeddedManufacturers.Sharp:

                        trServer.Visible = false;
                        trFolder.Visible = false;
                        trPath.Visible = true;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = true;
                        trPassword.Visible = true;
                        
                        txtPath.Text = DRADANOR.Common.Utils.GetParam("SharpPath", "", connStr);
                        txtEmbedUsername.Text = DRADANOR.Common.Utils.GetParam("SharpUserName", "", connStr);
                        txtEmbedPassword.Text = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("SharpPassword", "", connStr), "ENCRYPTION_KEY_PLACEHOLDER");
                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam("SharpColourMode", "1", connStr);
                        
                        
                        foreach (ScanToSIMSEnums.ResolutionsSharp enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsSharp>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam("SharpResolution", "100", connStr);
                        lblUserName.Text = "Network Username:";
                        lblPassword.Text = "Network Password:";
                        trSharpRotation.Visible = true;
                        // The stored flag is read with bool.Parse and defaults to "false".
                        chkSharpRotate.Checked = bool.Parse(DRADANOR.Common.Utils.GetParam("EnableSharpRotation", "false", connStr));
                        break;
                    case ScanToSIMSEnums.EmbeddedManufacturers.KM:
                    case ScanToSIMSEnums.EmbeddedManufacturers.Develop:
                        // KM and Develop share one layout, and the key prefix comes from the enum
                        // name, so KM reads KMFTP, KMColourMode and so on.
                        string manufacturer = ((ScanToSIMSEnums.EmbeddedManufacturers)int.Parse(cmbManufacturers.SelectedValue)).ToString();

                        trServer.Visible = true;
                        trFolder.Visible = false;
                        trPath.Visible = false;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = false;
                        trPassword.Visible = false;

                        txtServer.Text = DRADANOR.Common.Utils.GetParam(manufacturer + "FTP", "", connStr);
                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam(manufacturer + "ColourMode", "1", connStr);


                        foreach (ScanToSIMSEnums.ResolutionsKM enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsKM>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam(manufacturer + "Resolution", "200", connStr);

                        trSharpRotation.Visible = true;
                        chkSharpRotate.Checked = bool.Parse(DRADANOR.Common.Utils.GetParam("Enable" + manufacturer + "Rotation", "false", connStr));
                        break;
                    // Kodak uses the same FTP layout as KM, but with its own resolution list and
                    // no rotation row.
                    case ScanToSIMSEnums.EmbeddedManufacturers.Kodak:

                        trServer.Visible = true;
                        trFolder.Visible = false;
                        trPath.Visible = false;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = false;
                        trPassword.Visible = false;

                        txtServer.Text = DRADANOR.Common.Utils.GetParam("KodakFTP", "", connStr);
                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam("KodakColourMode", "1", connStr);

                        foreach (ScanToSIMSEnums.ResolutionsKodak enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsKodak>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam("KodakResolution", "200", connStr);
                        break;
                    // Oki shows only colour mode and resolution; btnSave_Click still writes its
                    // Path, UserName and Password keys from the boxes' current text.
                    case ScanToSIMSEnums.EmbeddedManufacturers.Oki:

                        trServer.Visible = false;
                        trFolder.Visible = false;
                        trPath.Visible = false;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = false;
                        trPassword.Visible = false;

                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam("OkiColourMode", "1", connStr);


                        foreach (ScanToSIMSEnums.ResolutionsOki enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsOki>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam("OkiResolution", "200", connStr); 
                        break;

                    // HP uses the same layout as Sharp but without the rotation row.
                    case ScanToSIMSEnums.EmbeddedManufacturers.HP:
                        trServer.Visible = false;
                        trFolder.Visible = false;
                        trPath.Visible = true;
                        trFTPPhysical.Visible = false;
                        trUsername.Visible = true;
                        trPassword.Visible = true;

                        txtPath.Text = DRADANOR.Common.Utils.GetParam("HPPath", "", connStr);
                        txtEmbedUsername.Text = DRADANOR.Common.Utils.GetParam("HPUserName", "", connStr);
                        txtEmbedPassword.Text = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("HPPassword", "", connStr), "ENCRYPTION_KEY_PLACEHOLDER");
                        cmbColourMode.SelectedValue = DRADANOR.Common.Utils.GetParam("HPColourMode", "1", connStr);

                        foreach (ScanToSIMSEnums.ResolutionsHP enumItem in DRADANOR.Common.Utils.EnumToList<ScanToSIMSEnums.ResolutionsHP>())
                        {
                            ListItem item = new ListItem();
                            item.Text = DRADANOR.Common.Utils.ToDescription(enumItem);
                            item.Value = ((int)enumItem).ToString();
                            cmbResolutions.Items.Add(item);
                        }
                        cmbResolutions.SelectedValue = DRADANOR.Common.Utils.GetParam("HPResolution", "100", connStr);
                        lblUserName.Text = "Network Username:";
                        lblPassword.Text = "Network Password:";
                        trSharpRotation.Visible = false;
                        break;


                }

                // Runs after whichever case matched, so the link area follows the current
                // selection.
                ShowEmbeddedClientLink((ScanToSIMSEnums.EmbeddedManufacturers)int.Parse(cmbManufacturers.SelectedValue));
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:GetSettings - " + ex.Message);
            }
        }

        /// <summary>
        /// Registers one startup script under the key "MessageBox", so a second call in the same
        /// response is ignored. The script waits for the ASP.NET AJAX load event, shows the Telerik
        /// radalert dialog with the message inside a single-quoted string, and then removes its own
        /// handler so later partial postbacks do not show it again.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string startScript = "<script language='javascript'>" +
                    "function f(){radalert('" + message
                    + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" +
                    "</script>";
                ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", startScript);
            }
        }

        /// <summary>
        /// Page method that client script can call with session access. It sets IsDeleted=1 on
        /// every row of Batches rather than removing the rows, and returns true only after the
        /// update has run.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool DeleteAllBatches()
        {
            bool success = false;
            
            try
            {
                // A session not marked Active gets false without touching the database; a missing
                // session value throws and also ends in false through the catch.
                if (!bool.Parse(System.Web.HttpContext.Current.Session["Active"].ToString()))
                {
                    return success;
                }
               
                SqlConnection conn2 = new SqlConnection(System.Web.HttpContext.Current.Application["connectionString"].ToString());
                using (conn2)
                {
                    conn2.Open();

   
                    SqlCommand command2 = new SqlCommand("UPDATE Batches SET IsDeleted=1 ", conn2);
                    command2.ExecuteNonQuery();
                    success = true;
                }
            }           
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("DeleteAllBatches - " + ex.Message);
            }

            return success;
        }

        
        private void ShowEmbeddedClientLink(ScanToSIMSEnums.EmbeddedManufacturers manufacturer)
        {
            try
            {
                string fullAddress = HttpContext.Current.Request.Url.AbsoluteUri;
                string links = "";
                switch (manufacturer)
                {
                    case ScanToSIMSEnums.EmbeddedManufacturers.Brother:
                        // Brother's "<br>" is part of the replacement text, so the break follows
                        // the URL directly and no install link is added.
                        links += fullAddress.Replace("EmbeddedSettings.aspx", "Embedded/" + manufacturer.ToString() + @"/SelectAndScan.aspx<br>"); break;                           
                    
                    case ScanToSIMSEnums.EmbeddedManufacturers.Sharp:
                        // Sharp's client lives under SharpEmbedded rather than Embedded/<name>.
                        links += fullAddress.Replace("EmbeddedSettings.aspx", "SharpEmbedded/SelectAndScan.aspx<br>"); break;
                        
                    case ScanToSIMSEnums.EmbeddedManufacturers.Oki:
                        // Oki gets a link to its PDF guide, and the default case gets a link to
                        // the install page; both hrefs are relative to this page's folder.
                        links += fullAddress.Replace("EmbeddedSettings.aspx", "Embedded/" + manufacturer.ToString() + @"/SelectAndScan.aspx")
                            + @"&nbsp;&nbsp;&nbsp;&nbsp;<a target='_blank' href='Embedded/" + manufacturer.ToString() + @"/Utils/Guide.Pdf' >(Installation Guide)</a><br/>"; break;
                                                       
                    default:
                        links += fullAddress.Replace("EmbeddedSettings.aspx", "Embedded/" + manufacturer.ToString() + @"/SelectAndScan.aspx")
                            + @"&nbsp;&nbsp;&nbsp;&nbsp;<a href='Embedded/" + manufacturer.ToString() + @"/Install.aspx' target='_blank'>(To Install Page)</a><br/>"; break;
                        
                }
                // The links are inserted as raw HTML, not encoded.
                divEmbeddedPaths.InnerHtml = links;
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("EmbeddedSettings:ShowEmbeddedClientLink - " + ex.Message);
            }

        }
    }
}
