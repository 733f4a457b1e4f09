/*
 * Lets a signed-in user pick agents and then generate cover sheets or stickers as PDFs, save
 * device tickets, or upload a file straight to each chosen agent through the plugin held in
 * session. Page_Load checks the session flag, hides buttons by application mode, and fills the
 * document type and status lists from the plugin's setup data, filtered by the user's access
 * rights. The selected people reach the server as JSON in hidden fields written by the client.
 * btnOk_Click makes one batch for all of them, btnOkMultiple_Click makes one batch per cover row,
 * and the upload handler sends the file and logs one action per person. Session values (user,
 * password, database names, plugin) and application values (connection string, mode) are shared by
 * every handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Telerik.Web.UI;
using System.Management;
using DRADANOR.Common;
using System.Web.Script.Serialization;
using FastReport;
using FastReport.Export.Pdf;
using AjaxControlToolkit;

namespace ScanToSimsServer
{
    /// <summary>
    /// One sticker row built by GenerateCoverSheets and registered with the sticker report under
    /// the data name "Barcode".
    /// </summary>
    public class Barcode
    {
        public string Code { get; set; }
        public string PersonName { get; set; }
        public string Summary { get; set; }
    }
    public partial class AgentsSelectionScreen : System.Web.UI.Page
    {
        /// <summary>
        /// Set only in Page_Load's first-request branch; a new page object is created for each
        /// request, so on a postback these fields start out null.
        /// </summary>
        DataTable DTDocStatus;
        DataTable DTDocTypes;
        
        
        /// <summary>
        /// Read from session on every load, postbacks included, so the upload handler can call the
        /// plugin.
        /// </summary>
        GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug;
		
		/// <summary>
		/// Typed view of the master page so Page_PreRender can call BuildMenu.
		/// </summary>
		public new Main Master
        {
            get
            {
                return ((Main)(base.Master));
            }
        }

        /// <summary>
        /// PreRender runs after the event handlers, so the menu is rebuilt from the session access
        /// list on every request.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            this.Master.BuildMenu((Dictionary<String, String>)this.Session["ScanAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The flag must be a stored boolean; if the key is missing, calling ToString on
                // null throws, and the catch below only logs it.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    this.Title = Application["TabText"].ToString();
                    // Embedded mode hides the cover-sheet button and CoverSheet mode hides the
                    // ticket button; any other mode shows both.
                    if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.Embedded)
                    {
                        btnGenerateCoverSheets.Visible = false;
                    }
                    else if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.CoverSheet)
                    {
                        btnGenerateTickets.Visible = false;
                    }

                    // The private option is shown only when device security is on and the PIN mode
                    // is per user.
                    if ((bool)Application["EnableDeviceSecurity"] && (ScanToSIMSEnums.DeviceSecurityPINMode)Application["DeviceSecurityPINMode"] == ScanToSIMSEnums.DeviceSecurityPINMode.User)
                    {
                        rowPrivate.Style["visibility"] = "visible";
                    }

                    plug = (GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin)Session["Plugin"];

                    if (!IsPostBack)
                    {
                        string username = this.Session["SIMSUserName"].ToString();
                        // A user name of the form "DOMAIN\name" splits into two parts: lins[0] is
                        // the domain and lins[1] the account, and the thread is impersonated. A
                        // name with no backslash, or with more than one, skips impersonation.
                        string[] lins = username.Split('\\');
                        if (lins.Length == 2)
                        {
                            // Sql we are using windows auth
                            Impersonator impersonation = new Impersonator(lins[1], lins[0], Session["SIMSPassword"].ToString());
                        }

                        SimsBridgeInterface.SimsSetupData simsSetup = plug.Instance.ReturnSetupData();

                        if (plug.Instance.CanSeeAgencyDocuments())
                        {
                            bool enableSENBasdedOnAccess = plug.Instance.CanSeeStudentSEN();
                            bool enableMEDBasdedOnAccess = plug.Instance.CanSeeStudentMedical();

                            // Column "0" holds the key, bound as the item value, and column "1"
                            // holds the display text.
                            this.DTDocTypes = new DataTable();
                            this.DTDocTypes.Columns.Add("0");
                            this.DTDocTypes.Columns.Add("1");
                            // Keys containing "SEN" are dropped unless the user may see SEN data,
                            // and keys containing "STUDMED" are dropped unless medical access is
                            // allowed; Contains is case-sensitive. For example, a key "SEN_REVIEW"
                            // is hidden when CanSeeStudentSEN returns false.
                            foreach (KeyValuePair<String, String> item in simsSetup.DocumentTypes)
                            {
                                bool addType = true;

                                if (!enableSENBasdedOnAccess && item.Key.Contains("SEN"))
                                {
                                    addType = false;
                                    
                                }
                                if (!enableMEDBasdedOnAccess && item.Key.Contains("STUDMED"))
                                {
                                    addType = false;
                                    
                                }
                                if(addType)
                                {
                                    this.DTDocTypes.Rows.Add(item.Key, item.Value);
                                }
                            }

                            cmbDocType.DataSource = this.DTDocTypes;
                            cmbDocType.DataTextField = "1";
                            cmbDocType.DataValueField = "0";
                            cmbDocType.DataBind();

                            this.DTDocStatus = new DataTable();
                            this.DTDocStatus.Columns.Add("0");
                            this.DTDocStatus.Columns.Add("1");
                            foreach (KeyValuePair<String, String> item in simsSetup.DocumentStatuses)
                            {
                                this.DTDocStatus.Rows.Add(item.Key, item.Value);

                            }

                            cmbDocStatus.DataSource = this.DTDocStatus;
                            cmbDocStatus.DataTextField = "1";
                            cmbDocStatus.DataValueField = "0";
                            cmbDocStatus.DataBind();

                            // Both session values are unboxed as bool. Upload is disabled only
                            // when the license has expired and demo mode is off.
                            bool LicenseExpired = (bool)Session["LicenseExpired"];

                            if (LicenseExpired && !(bool)Session["DemoMode"])
                            {
                                this.btnUploadDocs.Disabled = true;
                                btnUploadDocs.Attributes["class"] = "someClass";

                            }
                        }
                        else
                        {
                            Response.Redirect("Menu.aspx");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen_PageLoad - " + ex.Message);
            }
        }

        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string selectedItems = this.lblSelectedPeople.Value;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                // The hidden field carries a JSON array of OtherPerson objects. The list is sorted
                // by surname so the generated sheets come out in that order, and an empty
                // selection does nothing.
                List<OtherPerson> selPeople = ser.Deserialize<List<OtherPerson>>(selectedItems);

                selPeople.Sort((x, y) => string.Compare(x.SurName, y.SurName));
                if (selPeople.Count > 0)
                {
                    // The batch ID is 13 digits: day, month, two-digit year, hour, minute, second
                    // and tenths of a second. Two clicks within the same tenth get the same ID.
                    string batchID = DateTime.Now.ToString("ddMMyyHHmmssf");
                    string connectionString = Application["connectionString"].ToString();

                    string coverSheetsPath = DRADANOR.Common.Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);
                    bool isSticker = this.cbStickers.Checked;
                    // 1 marks a cover-sheet batch and 0 an embedded device-ticket batch, and the
                    // value is stored with the batch info. Embedded mode saves tickets and
                    // produces no PDF.
                    int isdeviceTicket = 1;

                    // The mode comes from the hidden lblMode field and is compared
                    // case-insensitively with the enum name.
                    if (this.lblMode.Value.Equals(nameof(ScanToSIMSEnums.Mode.Embedded), StringComparison.OrdinalIgnoreCase))
                    {
                        isdeviceTicket = 0;

                        WebsiteUtils.SaveDeviceTickets(batchID, selPeople, connectionString);
                    }
                    else
                    {
                        GenerateCoverSheets(selPeople, batchID, coverSheetsPath, isSticker, this.txtSummary.Text);
                    }

                    string password = this.Session["SIMSPassword"].ToString();
                    // The session password is encrypted before it is stored with the batch.
                    password = DRADANOR.Common.Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");
                    WebsiteUtils.SaveBatchInfo(batchID, this.Session["SIMSUserName"].ToString(), password, this.txtSummary.Text, this.txtNotes.Text, this.cmbDocType.SelectedValue,
                        this.cmbDocStatus.SelectedValue, this.cmbDocType.SelectedItem.Text, 0, this.cbDoubleSided.Checked, this.cbMultipleDocs.Checked, this.cbSameToAll.Checked,
                        isdeviceTicket, this.cbPrivate.Checked, this.Session["SIMSDBServer"].ToString(), this.Session["SIMSDatabaseName"].ToString(), this.Session["SIMSDBFriendlyName"].ToString(),
                        connectionString);


                    // Only cover-sheet mode opens the PDF, which GenerateCoverSheets wrote as
                    // "<batchID>.pdf"; OpenPDF passes the same ID on to OpenFile.aspx.
                    if (this.lblMode.Value.Equals(ScanToSIMSEnums.Mode.CoverSheet.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        OpenPDF(batchID);
                    }
                    else
                    {
                        ShowMessageBox("Tickets Generated");
                    }
                    // The form is cleared for the next batch and the grid goes back to its first
                    // page.
                    this.gridOthers.SelectedIndexes.Clear();
                    this.txtNotes.Text = "";
                    this.txtSummary.Text = "";
                    this.cmbDocType.SelectedIndex = 0;
                    this.cmbDocStatus.SelectedIndex = 0;
                    this.cbMultipleDocs.Checked = false;
                    this.cbDoubleSided.Checked = false;
                    this.cbStickers.Checked = false;
                    this.cbSameToAll.Checked = false;
                    this.gridOthers.MasterTableView.CurrentPageIndex = 0;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen:btnOk - " + ex.Message);
            }
        }

        /// <summary>
        /// Each selected person carries a list of cover rows, and every row with a non-empty type
        /// becomes its own batch. Cell text arrives with "&amp;nbsp;" fillers, which are stripped
        /// before lookup.
        /// </summary>
        protected void btnOkMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                string connectionString = Application["connectionString"].ToString();
                string coverSheetsPath = DRADANOR.Common.Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);

                string password = Session["SIMSPassword"].ToString().ToString();
                password = DRADANOR.Common.Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");
                List<string> personIDs = new List<string>();
                List<string> personNames = new List<string>();
                List<List<BatchInfo>> info = new List<List<BatchInfo>>();
                string lastBatchID = "";
                string selectedItems = this.lblMultipleCoversheets.Value;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                List<OtherPerson> selPeople = ser.Deserialize<List<OtherPerson>>(selectedItems);

                foreach (OtherPerson p in selPeople)
                {
                    List<BatchInfo> biList = new List<BatchInfo>();
                    foreach (BatchInfo bi in p.Covers)
                    {
                        bi.DocType = bi.DocType.Replace("&nbsp;", "");
                        string t = bi.DocType;
                        if (!string.IsNullOrEmpty(t))
                        {
                            // Each new ID is derived from the previous one, starting from an empty
                            // string, so IDs within one click stay distinct.
                            lastBatchID = bi.BatchID = WebsiteUtils.NewBatchID(lastBatchID);
                            // Display text is mapped back to the list value. Unknown text makes
                            // FindByText return null, and the handler stops in the outer catch
                            // with earlier batches already saved.
                            bi.DocType = this.cmbDocType.Items.FindByText(t).Value;
                            bi.DocStatus = bi.DocStatus.Replace("&nbsp;", "");
                            try
                            {
                                bi.DocStatus = this.cmbDocStatus.Items.FindByText(bi.DocStatus).Value;
                            }
                            catch
                            {
                                bi.DocStatus = this.cmbDocStatus.Items[0].Value;
                            }
                            // Here the document name is set to the type value, not its display
                            // text.
                            bi.DocName = bi.DocType;
                            bi.Summary = bi.Summary.Replace("&nbsp;", "");
                            bi.Notes = bi.Notes.Replace("&nbsp;", "");
                            biList.Add(bi);

                            // The flags are fixed: single-sided, not multiple, not same-to-all,
                            // ticket flag 1, not private.
                            WebsiteUtils.SaveBatchInfo(bi.BatchID, Session["SIMSUserName"].ToString(), password, bi.Summary, bi.Notes, bi.DocType,
                                bi.DocStatus, bi.DocName, 0, false, false, false, 1, false, this.Session["SIMSDBServer"].ToString(), this.Session["SIMSDatabaseName"].ToString(),
                                this.Session["SIMSDBFriendlyName"].ToString(),connectionString);
                        }
                    }
                    // People with no usable cover row are skipped, which keeps info, personIDs and
                    // personNames aligned by index for GenerateMultipleCoverSheets.
                    if (biList.Count > 0)
                    {
                        info.Add(biList);
                        personIDs.Add(p.PersonID);
                        personNames.Add(p.SurName + ", " + p.ForeName);
                    }
                }

                // The combined PDF is named by the returned cover ID rather than by any batch ID,
                // so that ID is what OpenPDF opens.
                string coverSheetID = GenerateMultipleCoverSheets(info, personIDs, personNames, coverSheetsPath);
                OpenPDF(coverSheetID);
                this.gridOthers.SelectedIndexes.Clear();

                this.gridMultiCoverSheets.DataSource = new string[] { };
                this.txtNotes.Text = "";
                this.txtSummary.Text = "";
                this.cmbDocType.SelectedIndex = 0;
                this.cmbDocStatus.SelectedIndex = 0;

            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen:btnOkMultiple - " + ex.Message);
            }
        }

        /// <summary>
        /// Builds one PDF for all selected people in the archive folder and returns its path.
        /// Sticker mode builds barcode rows whose code is "S-" + batchID + "-" + PersonID + "-"
        /// (batch "B1" and person "1234" give "S-B1-1234-"). Otherwise the people are passed to the
        /// cover-sheet template along with the batch ID. Errors are logged and rethrown, so
        /// btnOk_Click stops before saving the batch info.
        /// </summary>
        private string GenerateCoverSheets(List<OtherPerson> selectedItems, string batchID, string coverSheetsPath, bool isSticker, string summary)
        {
            string pdfFile = "";
            try
            {
                Report report = new Report();
                string path = "";
                if (isSticker)
                {
                    List<Barcode> list = new List<Barcode>();
                    foreach (OtherPerson o in selectedItems)
                    {
                        Barcode b = new Barcode();
                        b.Code = "S-" + batchID + "-" + o.PersonID + "-";
                        b.PersonName = o.SurName + ", " + o.ForeName;
                        b.Summary = summary;
                        list.Add(b);
                    }

                    // Server.MapPath("") resolves to the directory of the current request, and the
                    // templates sit in its Reports subfolder.
                    path = Server.MapPath("") + @"\Reports\Stickers.frx";
                    report.Load(path);
                    report.RegisterData(list, "Barcode");
                }
                else
                {
                    path = Server.MapPath("") + @"\Reports\OtherCoverSheets.frx";
                    report.Load(path);
                    report.RegisterData(selectedItems, "OtherPerson");
                    report.SetParameterValue("BatchID", batchID);
                }
                report.Prepare();
                PDFExport PDFExport = new PDFExport();
                pdfFile = coverSheetsPath + "\\" + batchID + ".pdf"; 
                report.Export(PDFExport, pdfFile);
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen:GenerateCoverSheets - " + ex.Message);
                throw;
            }

            return pdfFile;
        }

        /// <summary>
        /// The template is reloaded for each person, and Prepare(true) appends the new pages to
        /// those already prepared, so one report holds every person's sheets in list order. The
        /// counter i indexes the parallel ID and name lists. The file name uses a timestamp down to
        /// milliseconds, and that ID is returned.
        /// </summary>
        private string GenerateMultipleCoverSheets(List<List<BatchInfo>> selectedItems, List<string> personIDs, List<string> personNames, string coverSheetsPath)
        {
            string coverID = "";
            try
            {
                string path = Server.MapPath("") + @"\Reports\MultipleCoverSheets.frx";
                Report report = new Report();
                int i = 0;
                foreach (List<BatchInfo> item in selectedItems)
                {
                    report.Load(path);
                    report.RegisterData(item, "BatchInfo");
                    report.SetParameterValue("PersonID", personIDs[i]);
                    report.SetParameterValue("PersonName", personNames[i]);
                    report.Prepare(true);
                    i++;
                }

                PDFExport PDFExport = new PDFExport();
                coverID = DateTime.Now.ToString("ddMMyyHHmmssfff");

                report.Export(PDFExport, coverSheetsPath + "\\" + coverID + ".pdf");
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen:GenerateMultipleCoverSheets - " + ex.Message);
                throw;
            }

            return coverID;
        }

        /// <summary>
        /// Embeds OpenFile.aspx for the given ID in a fixed-size iframe inside the modal popup and
        /// shows the popup.
        /// </summary>
        protected void OpenPDF(string batchId)
        {
            try
            {
                popupDiv.InnerHtml = "<iframe width=\"795px\" height=\"530px\" src=\"OpenFile.aspx?batch="+batchId+"\"></iframe>";
                pdfPopup.Show();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentsSelectionScreen:OpenPDF - " + ex.Message);
            }
        }

        /// <summary>
        /// Rebinds the combo box from the page-level table each time items are requested; any
        /// exception is swallowed.
        /// </summary>
        protected void cmbDocType_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {

                RadComboBox cmb = (RadComboBox)sender;
                cmb.Items.Clear();
                cmb.DataSource = this.DTDocTypes;
                cmb.DataTextField = "1";
                cmb.DataValueField = "0";
                cmb.DataBind();
            }
            catch
            {
                return;
            }
        }


        protected void cmbDocStatus_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {

                RadComboBox cmb = (RadComboBox)sender;
                cmb.Items.Clear();
                cmb.DataSource = this.DTDocStatus;
                cmb.DataTextField = "1";
                cmb.DataValueField = "0";
                cmb.DataBind();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Same one-per-request alert as the other pages: repeat calls in the same request are
        /// ignored.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string cstext = "<script language='javascript'>" +
                    "function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" +
                    "</script>";

                this.ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
            }
        }

        /// <summary>
        /// Sends the uploaded file to every selected agent. In demo mode a copy goes to a local
        /// folder and is recorded in the database; otherwise the plugin adds it and the index is
        /// updated. One action log per person is then written in a single call.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                string selectedItemsJson = this.lblSelectedPeople.Value;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                List<OtherPerson> selPeople = ser.Deserialize<List<OtherPerson>>(selectedItemsJson);

                string connectionString = Application["connectionString"].ToString();
                // The parameter defaults to "False"; any text other than true or false makes
                // bool.Parse throw, and the upload ends in the catch.
                bool isDemoMode = bool.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "False", connectionString));

                // The demo folder is the site path with every "WebSite" replaced by "Service",
                // plus a "Demo Uploads" subfolder.
                string demoPath = Server.MapPath("").Replace("WebSite", "Service")+@"\Demo Uploads\\";
                
                if (isDemoMode)
                {
                    if (!Directory.Exists(demoPath))
                    {
                        Directory.CreateDirectory(demoPath);
                    }
                }

                string summary = this.txtSummary.Text;
                string notes = this.txtNotes.Text;
                string docStatus = this.cmbDocStatus.SelectedValue;
                string docType = this.cmbDocType.SelectedValue;
                string subCategory = "";
                int sheetID = -1;
                SimsBridgeInterface.PersonType personType = SimsBridgeInterface.PersonType.Agent;

                // GetFileName drops any directory part the client sent.
                string fileName = System.IO.Path.GetFileName(e.File.FileName);
                string filesPath = Server.MapPath("~/temp/");
                if(!Directory.Exists(filesPath))
                {
                    Directory.CreateDirectory(filesPath);
                }
                
                // 16 random bytes give a 32-hex-character folder name, so concurrent uploads of
                // the same file name do not overwrite each other.
                byte[] folderBytes = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(folderBytes);
                }
                string uploadFolder = System.IO.Path.Combine(filesPath, BitConverter.ToString(folderBytes).Replace("-", ""));
                Directory.CreateDirectory(uploadFolder);

                string filePath = System.IO.Path.Combine(uploadFolder, fileName);
                e.File.SaveAs(filePath);
                List<ActionLog> list = new List<ActionLog>();
                string username = this.Session["SIMSUserName"].ToString();
                string[] lins = username.Split('\\');
                if (lins.Length == 2)
                {
                    // Sql we are using windows auth
                    Impersonator impersonation = new Impersonator(lins[1], lins[0], Session["SIMSPassword"].ToString());
                }

                foreach (OtherPerson p in selPeople)
                {
                    // A non-numeric PersonID throws here; people handled earlier in the loop have
                    // already received the file.
                    int personID = int.Parse(p.PersonID);
                    //sending document
                    if (isDemoMode)
                    {
                        // The copy is named "<personID>_<timestamp>.pdf".
                        string renameFile = demoPath + personID.ToString() + "_" + DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                        System.IO.File.Copy(filePath, renameFile);
                        WebsiteUtils.AddDocumentsDemoMode(personID.ToString(), summary, notes, docType,
                            docStatus, username, renameFile, (int)personType,connectionString);
                        
                    }
                    else
                    {
                        // Each person gets a separate plugin call with a one-element ID array, all
                        // pointing at the same saved file.
                        plug.Instance.AddDocuments(new int[] { personID }, personType, subCategory, sheetID, docType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.None, docStatus, new string[] { filePath });
                        IndexingUtils.IndexAddedDocument(this.plug, personID, personType, notes, summary, Session["SIMSDBFriendlyName"].ToString());
                    }

                    //logging the action.
                    ActionLog log = new ActionLog();
                    log.ActionDate = DateTime.Now;
                    log.ActionType = (int)ScanToSIMSEnums.ActionType.Upload;
                    log.DocumentName = fileName;
                    log.DocumentStatus = docStatus;
                    log.DocumentType = docType;
                    log.Notes = notes;
                    log.PersonID = personID;
                    log.PersonName = p.Title + " " + p.ForeName + " " + p.SurName;
                    log.PersonType = (int)personType;
                    log.Summary = summary;
                    log.UserName = username;
                    log.SIMSDBFriendlyName = Session["SIMSDBFriendlyName"].ToString();

                    list.Add(log);
                }

                // The temporary folder is removed only after every person has been processed,
                // because each plugin call reads the file from it.
                Directory.Delete(uploadFolder, true);
                WebsiteUtils.LogActions(list, this.Application["connectionString"].ToString());
                this.gridOthers.SelectedIndexes.Clear();
                this.txtNotes.Text = "";
                this.txtSummary.Text = "";
                this.cmbDocType.SelectedIndex = 0;
                this.cmbDocStatus.SelectedIndex = 0;
                this.cbMultipleDocs.Checked = false;
                this.cbDoubleSided.Checked = false;
                this.cbStickers.Checked = false;
                this.cbSameToAll.Checked = false;
                this.gridOthers.MasterTableView.CurrentPageIndex = 0;
                ShowMessageBox("File(s) uploaded to selected agent(s)");
            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("AgentSelectionScreen:Upload Documents - " + ex.Message);
                ShowMessageBox("Error Occured. Please check Event Log Viewer for more information.");
            }
        }
    }
}
