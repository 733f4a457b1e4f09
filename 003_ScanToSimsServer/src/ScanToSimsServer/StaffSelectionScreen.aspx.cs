/*
 * Drives a page where staff members are picked and then either get printable cover sheets or
 * sticker sheets, get device scan tickets, or receive a directly uploaded document. Page_Load
 * fills the document type, document status and staff status lists from the plugin's setup data on
 * the first request and stores the session plugin in a field for later postback handlers. The
 * chosen people reach the server as JSON in hidden inputs, which btnOk_Click, btnOkMultiple_Click
 * and the upload handler each deserialize. Each path saves batch records through WebsiteUtils, and
 * the cover sheet paths then show the exported PDF in a popup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using Telerik.Web.UI;
using GenericPluginMasterInterfaceNamespace.Types;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DRADANOR.Common;
using System.IO;
using Ionic.Zip;
using System.ServiceProcess;
using System.Management;
using System.Security.Principal;
using FastReport;
using FastReport.Export.Pdf;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Net.Mail;

namespace ScanToSimsServer
{
    public partial class StaffSelectionScreen : System.Web.UI.Page
    {
        /// <summary>
        /// Filled only in the non-postback branch of Page_Load; column "0" holds the key and column
        /// "1" the display text. The ItemsRequested handlers bind their combos from these tables.
        /// </summary>
        private DataTable DTDocStatus;
        private DataTable DTDocTypes;

        /// <summary>
        /// Reset from Session["Plugin"] on every load, before the postback check, so the upload
        /// handler can call plug.Instance on a postback.
        /// </summary>
        private AvailablePlugin plug;

        public Main Master
        {
            get { return (Main)this.Page.Master; }
        }

        /// <summary>
        /// Rebuilds the master page menu on every request from the access list kept in session,
        /// which must be a string-to-string dictionary.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);
        }

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Redirect with endResponse false does not abort the thread, so the explicit
                // return is what stops the rest of Page_Load from running.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    // If user is not active (SIMS logged in) redirect them to the login page
                    Response.Redirect("Login.aspx", false);
                    return;
                }
                else
                {
                    this.Title = Application["TabText"].ToString();
                }

                // Embedded mode hides the cover sheet button and CoverSheet mode hides the ticket
                // button; any other mode leaves both buttons visible.
                if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.Embedded)
                {
                    // Coversheet generation doesn't apply for embedded scan...
                    btnGenerateCoverSheets.Visible = false;
                }
                else if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.CoverSheet)
                {
                    // Tickets doesn't apply for coversheet mode
                    btnGenerateTickets.Visible = false;
                }


                // The private checkbox row is shown only when device security is on and PINs are
                // set per user.
                if ((bool)Application["EnableDeviceSecurity"] && (ScanToSIMSEnums.DeviceSecurityPINMode)Application["DeviceSecurityPINMode"] == ScanToSIMSEnums.DeviceSecurityPINMode.User)
                {
                    rowPrivate.Style["visibility"] = "visible";
                }

                plug = (AvailablePlugin)Session["Plugin"];
                
                if (!IsPostBack)
                {
                   // The session user name is split on a backslash; only when it yields exactly
                   // two parts (domain, then user) is an Impersonator built, taking the user, the
                   // domain and the session password in that order.
                   string[] SIMSUsrDetails = Session["SIMSUserName"].ToString().Split(new char[] { '\\' });
                    if (SIMSUsrDetails.Length == 2)
                    {
                        Impersonator im = new Impersonator(SIMSUsrDetails[1], SIMSUsrDetails[0], Session["SIMSPassword"].ToString());
                       
                    }


                    SimsBridgeInterface.SimsSetupData simsSetupData = plug.Instance.ReturnSetupData();
             
                 

                    // Users without staff document rights are sent back to Menu.aspx and none of
                    // the lists are filled.
                    if (plug.Instance.CanSeeStaffDocuments() == true)
                    {
                        bool CanSeeStudSEN = plug.Instance.CanSeeStudentSEN();
                        bool CanSeeStudMedical = plug.Instance.CanSeeStudentMedical();
                        #region Document Types
                        DTDocTypes = new DataTable();
                        DTDocTypes.Columns.Add("0");
                        DTDocTypes.Columns.Add("1");

                        // A type is dropped when its key contains "SEN" and the user cannot see
                        // SEN, or contains "STUDMED" and the user cannot see medical data.
                        // Contains is case-sensitive, so a key with "sen" in lower case is kept.
                        foreach (KeyValuePair<string, string> pair in simsSetupData.DocumentTypes)
                        {
                            bool AddDocType = true;
                            // Need to check whether user is allowed to see SEN documents
                            if (CanSeeStudSEN == false && pair.Key.Contains("SEN")) AddDocType = false;
                            // Need to check whether user is allowed to see CONFIDENTIAL documents
                            if (CanSeeStudMedical == false && pair.Key.Contains("STUDMED")) AddDocType = false;

                            if (AddDocType == true) DTDocTypes.Rows.Add(pair.Key, pair.Value);

                        }
                        // Both list controls bind the value to column "0" (the key) and the text
                        // to column "1", so SelectedValue later yields the setup data key.
                        cmbDocType.DataSource = DTDocTypes;
                        cmbDocType.DataTextField = "1";
                        cmbDocType.DataValueField = "0";
                        cmbDocType.DataBind();
                        #endregion
                        #region DocStatus
                        DTDocStatus = new DataTable();
                        DTDocStatus.Columns.Add("0");
                        DTDocStatus.Columns.Add("1");

                        foreach (KeyValuePair<string, string> pair in simsSetupData.DocumentStatuses)
                        {
                            DTDocStatus.Rows.Add(pair.Key, pair.Value);
                        }

                        cmbDocStatus.DataSource = DTDocStatus;
                        cmbDocStatus.DataTextField = "1";
                        cmbDocStatus.DataValueField = "0";
                        cmbDocStatus.DataBind();
                        #endregion
                        #region StaffStatusCodes
                        DataTable myStatusCodes = new DataTable();
                        myStatusCodes.Columns.Add("0");
                        myStatusCodes.Columns.Add("1");

                        // Staff status codes have int keys, which are stored as text in the
                        // untyped columns.
                        foreach (KeyValuePair<int, string> pair in simsSetupData.StaffStatusCodes)
                        {
                            myStatusCodes.Rows.Add(pair.Key, pair.Value);
                        }

                        cbStatus.DataSource = myStatusCodes;
                        cbStatus.DataTextField = "1";
                        cbStatus.DataValueField = "0";
                        cbStatus.SelectedIndex = 7;
                        cbStatus.DataBind();
                        #endregion

                        // Upload is disabled only when the license has expired and demo mode is
                        // off; replacing the class attribute swaps out the button's existing
                        // styling.
                        if (((bool)Session["LicenseExpired"]) && ((bool)Session["DemoMode"]) == false)
                        {
                            btnUploadDocs.Disabled = true;
                            btnUploadDocs.Attributes["class"] = "someClass";
                        }
                    }
                    else
                    {
                        Response.Redirect("Menu.aspx");
                    }
                }
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen_PageLoad - " + Ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Handles single-set generation: one batch ID is shared by all selected people, who are
        /// sorted by surname before either tickets or cover sheets are produced.
        /// </summary>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Expects a JSON array of OtherPerson objects in the hidden field; an empty array
                // skips all work and leaves the form as it is.
                string selectedItemsJson = lblSelectedPeople.Value;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<OtherPerson> officers = serializer.Deserialize<List<OtherPerson>>(selectedItemsJson);
                // string.Compare is culture-sensitive, so surnames order by the server's culture;
                // the same order is then used on the cover sheets or stickers.
                officers.Sort(delegate(OtherPerson x, OtherPerson y) { return string.Compare(x.SurName, y.SurName); });
                if (officers.Count > 0)
                {
                    
                    // The batch ID is day, month, two-digit year, hours, minutes, seconds and
                    // tenths of a second, giving 13 digits. Two requests within the same tenth of
                    // a second get the same ID.
                    string batchId = DateTime.Now.ToString("ddMMyyHHmmssf");
                    string connectionString = Application["connectionString"].ToString();
                    string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);
                    bool isSticker = cbStickers.Checked;
                    string sampleStudents = txtSummary.Text;
                    int mode = 1;

                    #region Embedded Scan

                    // The mode value passed to SaveBatchInfo is 0 for embedded tickets and 1 for
                    // everything else.
                    if (lblMode.Value.Equals("Embedded", StringComparison.OrdinalIgnoreCase))
                    {
                        mode = 0;
                        WebsiteUtils.SaveDeviceTickets(batchId, officers, connectionString);
                    }
                    #endregion
                    #region Coversheet Scan
                    else
                    {
                        // Any lblMode other than "Embedded" produces cover sheets, written as a
                        // PDF named after the batch ID.
                        GenerateCoverSheets(officers, batchId, coverSheetsPath, isSticker, sampleStudents);
                    }
                    #endregion
                    #region Save Batch Info

                    // The SIMS password is stored with the batch only after passing through
                    // Utils.encrypt.
                    string password = Session["SIMSPassword"].ToString();
                    password = Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");

                    WebsiteUtils.SaveBatchInfo(batchId, Session["SIMSUserName"].ToString(), password, txtSummary.Text, txtNotes.Text, 
                        cmbDocType.SelectedValue, cmbDocStatus.SelectedValue, cmbDocType.SelectedItem.Text, 2, cbDoubleSided.Checked, cbMultipleDocs.Checked, cbSameToAll.Checked, mode, cbPrivate.Checked, 
                        Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), connectionString);
                    #endregion

                    #region Display
                    // The popup loads the PDF by the same batch ID that GenerateCoverSheets used
                    // as its file name.
                    if (lblMode.Value.Equals("CoverSheet", StringComparison.OrdinalIgnoreCase))
                    {
                        OpenPDF(batchId);
                    }
                    else
                    {
                        ShowMessageBox("Tickets Generated");
                    }
                    #endregion

                    // Clears the selection and resets the form so the next batch starts from
                    // defaults; this runs only when at least one person was selected.
                    gridOthers.SelectedIndexes.Clear();
                    gridOthers.CurrentPageIndex = 0;
                    txtNotes.Text = "";
                    txtSummary.Text = "";
                    cmbDocType.SelectedIndex = 0;
                    cmbDocStatus.SelectedIndex = 0;
                    cbMultipleDocs.Checked = false;
                    cbDoubleSided.Checked = false;
                    cbStickers.Checked = false;
                    cbSameToAll.Checked = false;
                }
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen:btnOk - " + Ex.Message);
            }
        }

        /// <summary>
        /// Handles per-person cover sets. Each cover row gets its own batch ID and batch record,
        /// and all people's pages are merged into one PDF under a separate ID.
        /// </summary>
        protected void btnOkMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                string connectionString = Application["connectionString"].ToString();
                string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);
                string password = Session["SIMSPassword"].ToString();
                password = Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");
                List<string> personIDs = new List<string>();
                List<string> personNames = new List<string>();
                // coverSheets, personIDs and personNames are parallel lists and are appended
                // together, so index i refers to the same person in all three.
                List<List<BatchInfo>> coverSheets = new List<List<BatchInfo>>();
                string lastBatchID = "";

                string selectedItemsJson = lblMultipleCoversheets.Value;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<OtherPerson> people = serializer.Deserialize<List<OtherPerson>>(selectedItemsJson);
                foreach (OtherPerson person in people)
                {
                    List<BatchInfo> covers = new List<BatchInfo>();
                    foreach (BatchInfo cover in person.Covers)
                    {
                        // The grid renders blank cells as "&nbsp;"; removing it makes an unset
                        // document type empty, and such rows are skipped.
                        cover.DocType = cover.DocType.Replace("&nbsp;", "");
                        string docType = cover.DocType;

                        if (!string.IsNullOrEmpty(docType))
                        {
                            // Each new ID is derived by NewBatchID from the previous one in this
                            // request, starting from an empty string for the first cover.
                            lastBatchID = cover.BatchID = WebsiteUtils.NewBatchID(lastBatchID);
                          
                            // The grid carries display text, which is mapped back to the list
                            // value here. Text that matches no item gives null and throws, so the
                            // outer catch logs it and the covers saved so far stay saved.
                            cover.DocType = cmbDocType.Items.FindByText(docType).Value;
                            cover.DocStatus = cover.DocStatus.Replace("&nbsp;", "");
                            // An unmatched status makes FindByText return null, so .Value throws
                            // and the first status in the list is used instead.
                            try
                            {
                                cover.DocStatus = cmbDocStatus.Items.FindByText(cover.DocStatus).Value;
                            }
                            catch
                            {
                                cover.DocStatus = cmbDocStatus.Items[0].Value;
                            }
                            // DocName takes the already-mapped type value, not the display text.
                            cover.DocName = cover.DocType;
                            cover.Summary = cover.Summary.Replace("&nbsp;", "");
                            cover.Notes = cover.Notes.Replace("&nbsp;", "");
                            covers.Add(cover);
                            WebsiteUtils.SaveBatchInfo(cover.BatchID, Session["SIMSUserName"].ToString(), password, cover.Summary, cover.Notes,
                                cover.DocType, cover.DocStatus, cover.DocName, 2, false, false, false, 1, false,
                                Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), 
                                connectionString);
                        }
                    }
                    // People whose covers all had empty types are left out, so they get no pages
                    // in the PDF.
                    if (covers.Count > 0)
                    {
                        coverSheets.Add(covers);
                        personIDs.Add(person.PersonID);
                        personNames.Add(person.SurName + ", " + person.ForeName);
                    }
                }

                // Returns the merged PDF's file name without extension, which OpenPDF passes on as
                // the batch parameter.
                string batchID = GenerateMultipleCoverSheets(coverSheets, personIDs, personNames, coverSheetsPath);
                OpenPDF(batchID);
              
                gridOthers.SelectedIndexes.Clear();
                gridMultiCoverSheets.DataSource = new string[] { };
                txtNotes.Text = "";
                txtSummary.Text = "";
                cmbDocType.SelectedIndex = 0;
                cmbDocStatus.SelectedIndex = 0;
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen:btnOkMultiple - " + Ex.Message + " : " + Ex.StackTrace);
            }
        }

     

        /// <summary>
        /// Exports one PDF named "&lt;batchID&gt;.pdf" into coverSheetsPath, either as a sticker
        /// sheet or as one cover page per person. Errors are logged and rethrown, so btnOk_Click's
        /// catch also sees them.
        /// </summary>
        private string GenerateCoverSheets(List<OtherPerson> selectedItems, string batchID, string coverSheetsPath, bool isSticker, string summary)
        {
            string path = "";
            try
            {
                Report report = new Report();
                string template = "";

                // Sticker mode builds Barcode rows for the Stickers template, while the plain mode
                // hands the people list and a BatchID parameter to the cover sheet template.
                if (isSticker)
                {
                    List<Barcode> barcodes = new List<Barcode>();
                    foreach (OtherPerson person in selectedItems)
                    {
                        Barcode barcode = new Barcode();
                        // For batch ID B and person ID 42 the code is "S-B-42-", so the batch and
                        // the person can be read back from the sticker.
                        barcode.Code = "S-" + batchID + "-" + person.PersonID + "-";
                        barcode.PersonName = person.SurName + ", " + person.ForeName;
                        barcode.Summary = summary;
                        barcodes.Add(barcode);
                    }

                    template = Server.MapPath("") + "\\Reports\\Stickers.frx";
                    report.Load(template);
                    report.RegisterData(barcodes, "Barcode");
                }
                else
                {
                    template = Server.MapPath("") + "\\Reports\\OtherCoverSheets.frx";
                    report.Load(template);
                    report.RegisterData(selectedItems, "OtherPerson");
                    report.SetParameterValue("BatchID", batchID);
                }

                report.Prepare();
                PDFExport pdfExport = new PDFExport();
                // Backslash joins assume a Windows path; the same name is what OpenPDF requests.
                path = coverSheetsPath + "\\" + batchID + ".pdf";

                report.Export(pdfExport, path);
                report.Dispose();
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen:GenerateCoverSheets - " + Ex.Message);
                throw;
            }

            return path;
        }

        /// <summary>
        /// Loads the template again for each person and calls Prepare(true), which in FastReport
        /// appends the new pages to those already prepared. The single export therefore holds every
        /// person's sheets in list order.
        /// </summary>
        private string GenerateMultipleCoverSheets(List<List<BatchInfo>> selectedItems, List<string> personIDs, List<string> personNames, string coverSheetsPath)
        {
            string batchID = "";
            try
            {
                string template = Server.MapPath("") + "\\Reports\\MultipleCoverSheets.frx";
                Report report = new Report();
                int i = 0;
                foreach (List<BatchInfo> selections in selectedItems)
                {
                    report.Load(template);
                    report.RegisterData(selections, "BatchInfo");
                    report.SetParameterValue("PersonID", personIDs[i]);
                    report.SetParameterValue("PersonName", personNames[i]);
                    // Without the append flag, each pass would replace the earlier pages and only
                    // the last person would remain.
                    report.Prepare(true);
                    i++;
                }
                PDFExport pdfExport = new PDFExport();
                // Uses milliseconds ("fff"), giving 15 digits where btnOk_Click uses tenths; this
                // ID names only the merged PDF, not any saved batch record.
                batchID = DateTime.Now.ToString("ddMMyyHHmmssfff");
                report.Export(pdfExport, coverSheetsPath + "\\" + batchID + ".pdf");
                report.Dispose();
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen:GenerateMultipleCoverSheets - " + Ex.Message);
                throw;
            }

            return batchID;
        }

        /// <summary>
        /// Puts an iframe for OpenFile.aspx into the popup div and shows the modal, so the PDF is
        /// shown without leaving the page.
        /// </summary>
        protected void OpenPDF(string batchId)
        {
            try
            {
                popupDiv.InnerHtml = "<iframe width=\"795px\" height=\"530px\" src=\"OpenFile.aspx?batch=" + batchId + "\"></iframe>";
                pdfPopup.Show();
            }
            catch (Exception Ex)
            {
                WebsiteUtils.ErrorLog("StaffSelectionScreen:OpenPDF - " + Ex.Message);
            }
        }

        #region Events

        /// <summary>
        /// Clears and rebinds the sender from DTDocTypes; any exception is swallowed and the combo
        /// stays empty.
        /// </summary>
        protected void cmbDocType_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox combo = (RadComboBox)sender;
                combo.Items.Clear();

                combo.DataSource = DTDocTypes;
                combo.DataTextField = "1";
                combo.DataValueField = "0";
                combo.DataBind();
            }
            catch
            {
            }
        }

        protected void cmbDocStatus_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox combo = (RadComboBox)sender;
                combo.Items.Clear();

                combo.DataSource = DTDocStatus;
                combo.DataTextField = "1";
                combo.DataValueField = "0";
                combo.DataBind();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Queues one radalert that runs on the client's Sys.Application load and then detaches
        /// itself. The message is placed inside a single-quoted JS string without escaping.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            // The fixed key "MessageBox" means only the first call per response shows a message;
            // later calls in the same response are dropped.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string myscript =
           "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", myscript);
            }
        }

        /// <summary>
        /// Runs once per uploaded file: the file is saved to a temporary folder, attached to every
        /// selected person, logged, and the temporary folder is removed.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                string selectedItemsJson = lblSelectedPeople.Value;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<OtherPerson> selectedPeople = serializer.Deserialize<List<OtherPerson>>(selectedItemsJson);

                string connectionString = Application["connectionString"].ToString();
                bool demoMode = bool.Parse(Utils.GetParam("DemoMode", "False", connectionString));

                // The demo folder is the site path with "WebSite" replaced by "Service", plus
                // "\Demo Uploads\\"; it is created only in demo mode.
                string demoUploadDir = Server.MapPath("").Replace(@"WebSite", "Service") + @"\Demo Uploads\" + @"\";

                // file upload dir doesn't exist? if not make a folder
                if (demoMode && !Directory.Exists(demoUploadDir)) Directory.CreateDirectory(demoUploadDir);


                string summary = txtSummary.Text;
                string notes = txtNotes.Text;
                string docStatus = cmbDocStatus.SelectedValue;
                string docType = cmbDocType.SelectedValue;
                string fileDesc = "";
               
                int groupYear = -1;

                SimsBridgeInterface.PersonType personType = SimsBridgeInterface.PersonType.Staff;

                // GetFileName strips any client-side path, keeping just the name and extension.
                string fileName = Path.GetFileName(e.File.FileName);
                string saveLocation = Server.MapPath("~/temp/");
                if (!Directory.Exists(saveLocation)) Directory.CreateDirectory(saveLocation);
                // A fresh GUID subfolder keeps files with the same name from different uploads
                // apart under ~/temp.
                string uploadDir = saveLocation + Guid.NewGuid().ToString("N") + "\\";
                Directory.CreateDirectory(uploadDir);
                string file = uploadDir + fileName;
                e.File.SaveAs(file);

                List<ActionLog> Actions = new List<ActionLog>();

                string SIMSUserName = Session["SIMSUserName"].ToString();
                string[] SIMSUsrDetails = SIMSUserName.Split(new char[] {'\\'});
                if (SIMSUsrDetails.Length == 2)
                {
                    Impersonator im = new Impersonator(SIMSUsrDetails[1], SIMSUsrDetails[0], Session["SIMSPassword"].ToString());      
                }



                // Every person is processed against the same saved file, which is why the folder
                // is deleted only after the loop.
                foreach (OtherPerson person in selectedPeople)
                {
                    // int.Parse throws on a non-numeric ID, ending the loop; the catch then shows
                    // the error message and the actions collected so far are not logged.
                    int personID = int.Parse(person.PersonID);

                    // Demo mode copies the file as "<personID>_<timestamp>.pdf" and records it
                    // through WebsiteUtils instead of the plugin.
                    if (demoMode)
                    {
                        string demoFileName = demoUploadDir + personID.ToString() + @"_" + DateTime.Now.ToString("ddMMyyHHmmssf") + @".pdf";
                        File.Copy(file, demoFileName);
                        WebsiteUtils.AddDocumentsDemoMode(personID.ToString(), summary, notes, docType, docStatus, SIMSUserName, demoFileName, (int)personType, connectionString);
                    }
                    else
                    {
                        // Adds the document to one staff member at a time with an empty
                        // description, group year -1 and the Replace summary option. It is then
                        // indexed under the session's SIMS database name.
                        plug.Instance.AddDocuments(new int[] { personID }, personType, fileDesc, groupYear, docType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.Replace, docStatus, new string[] { file });
                        IndexingUtils.IndexAddedDocument(plug, personID, personType, notes, summary, Session["SIMSDBFriendlyName"].ToString());
                    }

                    // One UPLOAD action per person is collected, and all of them are written
                    // together after the loop.
                    ActionLog aL = new ActionLog();
                    aL.ActionDate = DateTime.Now;
                    aL.ActionType = (int)ScanToSIMSEnums.ActionType.UPLOAD;
                    aL.DocumentName = fileName;
                    aL.DocumentStatus = docStatus;
                    aL.DocumentType = docType;
                    aL.Notes = notes;
                    aL.PersonID = personID;
                    aL.PersonName = person.Title + " " + person.ForeName + " " + person.SurName;
                    aL.PersonType = (int)personType;
                    aL.Summary = summary;
                    aL.UserName = SIMSUserName;
                    aL.SIMSDBFriendlyName = Session["SIMSDBFriendlyName"].ToString();

                    Actions.Add(aL);
                }

                // Deletes the GUID folder together with the saved upload; in demo mode the copies
                // outside it remain.
                Directory.Delete(uploadDir, true);
                WebsiteUtils.LogActions(Actions, Application["connectionString"].ToString());

                // Save and reset
                         
                gridOthers.SelectedIndexes.Clear();
                // After a successful upload the grid returns to its first page and every form
                // field is reset to its default.
                gridOthers.CurrentPageIndex = 0;
                txtNotes.Text = "";
                txtSummary.Text = "";
                cmbDocType.SelectedIndex = 0;
                cmbDocStatus.SelectedIndex = 0;
                cbMultipleDocs.Checked = false;
                cbDoubleSided.Checked = false;
                cbStickers.Checked = false;
                cbSameToAll.Checked = false;
                ShowMessageBox("File(s) uploaded to selected staff member(s)");
            }
            catch (Exception Ex)
            {
                
                WebsiteUtils.ErrorLog("AgentSelectionScreen:Upload Documents - " + Ex.Message);
                this.ShowMessageBox("Error Occured. Please check Event Log Viewer for more information.");
            }
        }
    }
}
