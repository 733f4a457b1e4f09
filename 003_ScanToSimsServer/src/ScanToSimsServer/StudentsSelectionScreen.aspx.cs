using DRADANOR.Common;
using FastReport;
using FastReport.Export.Pdf;
using GenericPluginMasterInterfaceNamespace.Types;
using Ionic.Zip;
using SimsBridgeInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ScanToSIMSEnums;


namespace ScanToSimsServer
{
    /// <summary>
    /// Code-behind for the student selection page; it works only with the session keys set at login
    /// (SIMSActive, SIMSUserName, SIMSPassword, Plugin, SIMSDB*, LicenseExpired, DemoMode) and with
    /// application settings such as Mode and connectionString.
    /// </summary>
    public class StudentsSelectionScreen : System.Web.UI.Page
    {        
        /// <summary>
        /// Key/description tables for document statuses and types, with column "0" holding the
        /// value and column "1" the display text. They are filled only when Page_Load runs on a
        /// non-postback request, and a new page instance is built for each request, so they hold
        /// data only within that request.
        /// </summary>
        private DataTable DTDocStatus;
        private DataTable DTDocTypes;

        /// <summary>
        /// Set from Session["Plugin"] by Page_Load on each request that passes the SIMSActive
        /// check; every event handler that calls plug.Instance depends on that assignment having
        /// run first.
        /// </summary>
        private AvailablePlugin plug;

        protected Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
        /// <summary>
        /// Carries the chosen students as a JSON array that btnOk_Click and the upload handler
        /// deserialize into List&lt;SimsStudent&gt;.
        /// </summary>
        protected HtmlInputHidden lblSelectedStudents;
        /// <summary>
        /// Carries a JSON array of students, each with its own Covers list, read by
        /// btnOkMultiple_Click.
        /// </summary>
        protected HtmlInputHidden lblMultipleCoversheets;
        /// <summary>
        /// Holds the action mode as text; btnOk_Click compares it, ignoring case, with "Embedded",
        /// "MailMerge" and "CoverSheet".
        /// </summary>
        protected HtmlInputHidden lblMode;
        protected HtmlSelect cbYearGroup;
        protected HtmlSelect cbRegGroup;
        protected HtmlSelect cbHouse;
        protected HtmlSelect cbStatus;
        protected Telerik.Web.UI.RadPanelBar RadPanelBar2;
        protected Telerik.Web.UI.RadAjaxLoadingPanel LoadingPanel1;
        protected Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected Panel Panel1;
        protected DropDownList ddlField1;
        protected DropDownList ddlField1Equals;
        protected DropDownList ddlField1Values;
        protected TextBox tbField1Value;
        protected Telerik.Web.UI.RadDatePicker dpField1StartDate;
        protected Telerik.Web.UI.RadDatePicker dpField1EndDate;
        protected DropDownList ddlField1AndOr;
        protected DropDownList ddlField2;
        protected DropDownList ddlField2Equals;
        protected DropDownList ddlField2Values;
        protected TextBox tbField2Value;
        protected Telerik.Web.UI.RadDatePicker dpField2StartDate;
        protected Telerik.Web.UI.RadDatePicker dpField2EndDate;
        protected Button btnClearFilters;
        protected Button btnApplyFilters;
        protected Button btnRelaodFilters;
        protected Button hdnbtnRelaodFilters;
        protected Telerik.Web.UI.RadGrid gridStudents;
        protected HtmlInputButton btnSelectAll;
        protected HtmlInputButton btnClearAll;
        protected CheckBox cbMulti;
        protected HtmlInputButton btnUploadDocs;
        protected HtmlInputButton Button3;
        protected HtmlInputButton btnGenerateCoverSheets;
        protected HtmlInputButton btnGenerateTickets;
        protected Telerik.Web.UI.RadWindow loadingWindow;
        protected HtmlGenericControl divWindow;
        protected Telerik.Web.UI.RadAjaxLoadingPanel loadingPanel;
        protected Label Label33;
        protected Telerik.Web.UI.RadWindow windowConfirm;
        protected DropDownList cmbDocType;
        protected DropDownList cmbDocStatus;
        protected TextBox txtSummary;
        protected TextBox txtNotes;
        protected HtmlTableRow rowStickers;
        protected CheckBox cbStickers;
        protected HtmlTableRow rowSingleDoubleSided;
        protected CheckBox cbDoubleSided;
        protected HtmlTableRow rowMultipleDocuments;
        protected CheckBox cbMultipleDocs;
        protected HtmlTableRow rowSameToAll;
        protected CheckBox cbSameToAll;
        protected HtmlTableRow rowPrivate;
        protected CheckBox cbPrivate;
        protected Button btnOk;
        protected Button btnOkUpload;
        protected HtmlInputButton Button5;
        protected Telerik.Web.UI.RadWindow windowMultipleSheets;
        protected Telerik.Web.UI.RadGrid gridMultiCoverSheets;
        protected Button Button1;
        protected HtmlInputButton Button2;
        protected AjaxControlToolkit.ModalPopupExtender pdfPopup;
        protected HtmlGenericControl popupDiv;
        protected HtmlInputButton hiddenBtn;
        protected Telerik.Web.UI.RadWindow windowUploadDocs;
        protected Telerik.Web.UI.RadAsyncUpload AsyncUpload1;
        protected Telerik.Web.UI.RadWindow windowInstructions;
        protected HtmlGenericControl div1;
        protected Telerik.Web.UI.RadButton btnDownloadFont;

        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page is
        /// hosted in a master of another type.
        /// </summary>
        public Main Master
        {
            get { return (Main)base.Master; }
        }

        /// <summary>
        /// The menu is built at PreRender so that it reflects the session access list after every
        /// event handler of this request has run.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // The access list is cast straight from session, so a missing entry passes null to
            // BuildMenu.
            Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);                
        }

        /// <summary>
        /// On every request this checks the session, sets visibility by application mode and
        /// restores the plugin. Only on the first request does it fill the lists and reset the
        /// filter state in session.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {                     
            try
            {                                                
                // A missing SIMSActive entry makes ToString throw; the outer catch logs it and the
                // page renders without its lists being filled.
                if (!Boolean.Parse(Session["SIMSActive"].ToString()))
                {                    
                    // endResponse is false, so the request is not aborted here; the else branch is
                    // what keeps the rest of the setup from running.
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    // The browser tab title comes from an application-level setting rather than
                    // from the markup.
                    Title = Application["TabText"].ToString();

                    // Embedded mode hides the cover-sheet button and CoverSheet mode hides the
                    // ticket button; any other mode leaves both visible.
                    if ((Mode)Application["Mode"] == Mode.Embedded)
                    {
                        btnGenerateCoverSheets.Visible = false;                        
                    }

                    else if((Mode)Application["Mode"] == Mode.CoverSheet)
                    {
                        btnGenerateTickets.Visible = false;
                    }

                    // The per-user "private" option is offered only when device security is on and
                    // the PIN mode is User; the cast throws if the setting is missing.
                    if ((bool)Application["EnableDeviceSecurity"]==true)
                    {
                        
                        if((DeviceSecurityPINMode) Application["DeviceSecurityPINMode"] == DeviceSecurityPINMode.User)
                        {
                            // The row is revealed through the CSS visibility style, and no other
                            // line in this code sets it.
                            rowPrivate.Style["visibility"] = "visible";                    
                        }                        
                    }


                    
                    // Get the plugin stored in the session
                    plug = (AvailablePlugin)Session["Plugin"];

                    if (!IsPostBack)
                    {
                        string[] usernameparts = Session["SIMSUserName"].ToString().Split(new char[] { '\\' });

                        if (usernameparts.Length == 2)
                        {

                            Impersonator impersonator = new Impersonator(usernameparts[1], usernameparts[0], Session["SIMSPassword"].ToString());
                        }

                        // Users without the right to see student documents are sent back to
                        // Menu.aspx and none of the lists are filled.
                        if (plug.Instance.CanSeeStudentDocuments())
                        {
                            SimsSetupData setupData = plug.Instance.ReturnSetupData();

                            try
                            {
                                // Index 0 is for houses, 1 for registration groups, 2 for year
                                // groups and 3 for statuses; each list starts with an "Any" row,
                                // so its first entry means no filter.
                                DataTable[] dtDropDowns = new DataTable[4];
                                dtDropDowns[0] = new DataTable();
                                dtDropDowns[1] = new DataTable();
                                dtDropDowns[2] = new DataTable();
                                dtDropDowns[3] = new DataTable();

                                foreach (DataTable dt in dtDropDowns)
                                {
                                    // Column "0" becomes the option value and column "1" the
                                    // visible text, matching the DataValueField and DataTextField
                                    // set below.
                                    dt.Columns.Add("0");
                                    dt.Columns.Add("1");
                                }

                                dtDropDowns[0].Rows.Add(new string[] { "Any", "<Any>" });
                                dtDropDowns[1].Rows.Add(new string[] { "Any", "<Any>" });
                                dtDropDowns[2].Rows.Add(new string[] { "Any", "<Any>" });
                                dtDropDowns[3].Rows.Add(new string[] { "Any", "<Any>" });

                                // Each house key becomes the option value and its FullDescription
                                // the text; the same pattern follows for registration and year
                                // groups.
                                foreach (KeyValuePair<string, DescriptionsClass> kvp in setupData.HouseGroups)
                                {
                                    dtDropDowns[0].Rows.Add(new string[] { kvp.Key, kvp.Value.FullDescription });
                                }
                                cbHouse.DataSource = dtDropDowns[0];
                                cbHouse.DataTextField = "1";
                                cbHouse.DataValueField = "0";
                                cbHouse.DataBind();

                                foreach (KeyValuePair<string, DescriptionsClass> kvp in setupData.RegistrationGroups)
                                {
                                    dtDropDowns[1].Rows.Add(new string[] { kvp.Key, kvp.Value.FullDescription });
                                }
                                cbRegGroup.DataSource = dtDropDowns[1];
                                cbRegGroup.DataTextField = "1";
                                cbRegGroup.DataValueField = "0";
                                cbRegGroup.DataBind();

                                foreach (KeyValuePair<string, DescriptionsClass> kvp in setupData.YearGroups)
                                {
                                    dtDropDowns[2].Rows.Add(new string[] { kvp.Key, kvp.Value.FullDescription });
                                }
                                cbYearGroup.DataSource = dtDropDowns[2];
                                cbYearGroup.DataTextField = "1";
                                cbYearGroup.DataValueField = "0";
                                cbYearGroup.DataBind();

                                // Status codes are plain key/value strings, so the value itself is
                                // shown as the text.
                                foreach (KeyValuePair<string, string> kvp in setupData.StatusCodes)
                                {
                                    dtDropDowns[3].Rows.Add(new string[] { kvp.Key, kvp.Value });
                                }
                                cbStatus.DataSource = dtDropDowns[3];
                                cbStatus.DataTextField = "1";
                                cbStatus.DataValueField = "0";

                                // Index 2 is the third row: after the "Any" row, that is the
                                // second entry of setupData.StatusCodes in its enumeration order.
                                // It is assigned before DataBind.
                                cbStatus.SelectedIndex = 2;
                                cbStatus.DataBind();


                            }
                            catch (Exception ex)
                            {
                                // A failure while building the filter lists is only logged;
                                // document types and statuses are still loaded below, so the
                                // filters may be partly filled.
                                WebsiteUtils.ErrorLog("StudentsSelectionScreen:AddFilters - " + ex.Message);
                            }

                            // These rights decide which document types are removed from the upload
                            // and cover-sheet type list below.
                            bool canSeeSEN = plug.Instance.CanSeeStudentSEN();
                            bool canSeeMEDICAL = plug.Instance.CanSeeStudentMedical();

                            DTDocTypes = new DataTable();
                            DTDocTypes.Columns.Add("0");
                            DTDocTypes.Columns.Add("1");
                                                        
                            foreach (KeyValuePair<string, string> kvp in setupData.DocumentTypes)
                            {
                                bool toAdd = true;

                                //Remove SEN 
                                if (canSeeSEN == false)
                                {
                                    // This is a case-sensitive substring test, so any key with
                                    // "SEN" anywhere in it is dropped; "ABSENT", for example,
                                    // contains "SEN".
                                    if (kvp.Key.Contains("SEN"))
                                    {
                                        toAdd = false;
                                    }
                                }

                                //Remove Medical
                                if (canSeeMEDICAL == false)
                                {
                                    // Likewise, any key containing "STUDMED" is dropped when the
                                    // user lacks the medical right.
                                    if (kvp.Key.Contains("STUDMED"))
                                    {
                                        toAdd = false;
                                    }
                                }

                                if (toAdd == true)
                                {
                                    DTDocTypes.Rows.Add(new string[] { kvp.Key, kvp.Value });
                                }

                                
                            }

                            // btnOkMultiple_Click later maps display text back to the value
                            // through this list, so the text and value columns must stay as bound
                            // here.
                            cmbDocType.DataSource = DTDocTypes;
                            cmbDocType.DataTextField = "1";
                            cmbDocType.DataValueField = "0";
                            cmbDocType.DataBind();


                            DTDocStatus = new DataTable();
                            DTDocStatus.Columns.Add("0");
                            DTDocStatus.Columns.Add("1");
                            
                            // Every document status is listed, with no filtering by user rights.
                            foreach (KeyValuePair<string,string> kvp in setupData.DocumentStatuses)
                            {
                                DTDocStatus.Rows.Add(new string[] { kvp.Key, kvp.Value });
                            }

                            cmbDocStatus.DataSource = DTDocStatus;
                            cmbDocStatus.DataTextField = "1";
                            cmbDocStatus.DataValueField = "0";
                            cmbDocStatus.DataBind();                      

                            
                            // Resets the advanced filter state shared with the grid's filtering,
                            // so a fresh visit starts unfiltered.
                            Session["ApplyAdvancedFilter"] = false;
                            Session["AndOr"] = false;
                            Session["AdvancedFilterChanged"] = false;

                            Session["SelectedFilters"] = new List<SelectedFilter>();  


                            // Both session flags are cast straight to bool. Uploads are blocked
                            // only when the license has expired and demo mode is off.
                            if ((bool)Session["LicenseExpired"] == true && (bool)Session["DemoMode"]==false)
                            {
                                btnUploadDocs.Disabled = true;
                                // The class attribute is replaced outright, so any class set in
                                // the markup is dropped for this button.
                                btnUploadDocs.Attributes["class"] = "someClass";
                            }
                            
                        }
                        else
                        {
                            // Reached when the user cannot see student documents; no list on this
                            // page is filled in that case.
                            Response.Redirect("Menu.aspx");
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen_PageLoad - " + ex.Message);
            }
        }
             

        /// <summary>
        /// Creates one batch for the chosen students, in a way set by lblMode, saves the batch
        /// details, shows the result and resets the form. Nothing happens if no student is chosen,
        /// unless the mode is MailMerge.
        /// </summary>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {                
                String selectedStudentsString = this.lblSelectedStudents.Value;

                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                
                // Deserialization can yield null, so null is checked below before any use.
                List<SimsStudent> selectedStudents = jss.Deserialize<List<SimsStudent>>(selectedStudentsString);

                if (selectedStudents != null)
                {
                    // Sorting by FullName with a culture-aware compare puts cover sheets, stickers
                    // and tickets in name order.
                    selectedStudents.Sort((x, y) => string.Compare(x.FullName, y.FullName));
                }


                // Mail merge needs no chosen students, so it goes ahead even when selectedStudents
                // is null or empty.
                if ((selectedStudents != null && selectedStudents.Count > 0)||(this.lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase)))
                {
                    // The batch ID is 13 digits: two each for day, month, year, hour, minute and
                    // second, then tenths of a second. Two batches made in the same tenth of a
                    // second get the same ID.
                    string batchID = DateTime.Now.ToString("ddMMyyHHmmssf");

                    string connStr = Application["connectionString"].ToString();

                    // The folder for cover-sheet PDFs is read from a database setting, with an
                    // empty string as the default.
                    string coverSheetsPath = DRADANOR.Common.Utils.GetParam("ArchiveFolderCoverSheets", "", connStr);

                    bool isSticker = cbStickers.Checked;

                    // The source code stored with the batch is 1 for cover sheets, 0 for embedded
                    // tickets and 4 for mail merge.
                    int source = 1;

                    if (this.lblMode.Value.Equals("Embedded", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        source = 0;

                        // Device tickets are saved per student before the batch itself is recorded
                        // below.
                        WebsiteUtils.SaveDeviceTickets(batchID, selectedStudents, connStr);
                    }
                    else if (this.lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        source = 4;
                    }
                    else
                    {
                        // Writes <coverSheetsPath>\<batchID>.pdf. If this throws, the catch below
                        // shows "Error Occured" and the batch is never saved.
                        GenerateCoverSheets(selectedStudents, batchID, coverSheetsPath, isSticker,txtSummary.Text);
                    }

                    string pass = Session["SIMSPassword"].ToString();
                    // The user's password is stored with the batch only in encrypted form.
                    pass = DRADANOR.Common.Utils.encrypt(pass, "ENCRYPTION-KEY-PLACEHOLDER");

                    // The type is passed both as value and as display text; the checkboxes supply
                    // the double-sided, multiple-documents, same-to-all and private flags for the
                    // batch.
                    WebsiteUtils.SaveBatchInfo(batchID, Session["SIMSUserName"].ToString(), pass, txtSummary.Text, txtNotes.Text,
                        cmbDocType.SelectedValue, cmbDocStatus.SelectedValue, cmbDocType.SelectedItem.Text, (int)DocumentContext.Person, cbDoubleSided.Checked, cbMultipleDocs.Checked,
                        cbSameToAll.Checked, source, cbPrivate.Checked, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), 
                        Session["SIMSDBFriendlyName"].ToString(), connStr);

                    // After saving, CoverSheet opens the PDF, MailMerge shows the batch code, and
                    // every other mode reports "Tickets Generated".
                    if(this.lblMode.Value.Equals("CoverSheet",StringComparison.OrdinalIgnoreCase)==true)
                    {
                        OpenPDF(batchID);
                    }
                    else if (this.lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        // The load handler removes itself after its first run, so the code box is
                        // not shown again on later partial postbacks.
                        string displayCode = "function f(){DisplayCodeandCopy('Batch Code generated for mail merge: ','" + batchID + "'); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";

                        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "key", displayCode, true);
                    }
                    else
                    {
                        this.ShowMessageBox("Tickets Generated");
                    }

                    // Clears the selection and the form so the next batch starts from a blank
                    // state.
                    gridStudents.SelectedIndexes.Clear();
                    gridStudents.MasterTableView.CurrentPageIndex = 0;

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
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:btnOk - " + ex.Message);

                this.ShowMessageBox("Error Occured");
            }
        }

        /// <summary>
        /// Builds a set of cover sheets for each student, where each student can have several
        /// covers with their own type, status, summary and notes. Each cover is saved as its own
        /// batch, and all students end up in one PDF.
        /// </summary>
        protected void btnOkMultiple_Click(object sender, EventArgs e)
        {

            try
            {
                string connStr = Application["connectionString"].ToString();

                string coverSheetsPath = DRADANOR.Common.Utils.GetParam("ArchiveFolderCoverSheets", "", connStr);

                string pass = Session["SIMSPassword"].ToString();
                pass = DRADANOR.Common.Utils.encrypt(pass, "ENCRYPTION-KEY-PLACEHOLDER");

                List<string> personIDs = new List<string>();
                List<string> personNames = new List<string>();

                List<List<BatchInfo>> selectedCovers = new List<List<BatchInfo>>();
                string lastBatchID = "";
                

                String coverSheetsString = lblMultipleCoversheets.Value;

                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                
                // A null or empty hidden value leads to a NullReferenceException in the loop
                // below; the catch only logs it.
                List<SimsStudent> selectedItems = jss.Deserialize<List<SimsStudent>>(coverSheetsString);

                foreach(SimsStudent ss in selectedItems)
                {
                    List<BatchInfo> covers = new List<BatchInfo>();
                    foreach (BatchInfo b in ss.Covers)
                    {
                        // Grid cell text can contain "&nbsp;", which is stripped and trimmed; a
                        // cover whose type is then empty is skipped entirely.
                        b.DocType = b.DocType.Replace("&nbsp;", "").Trim();
                        var defaultDocType = b.DocType;

                        if (!String.IsNullOrEmpty(defaultDocType))
                        {
                            // Each new ID is derived from the previous one, and lastBatchID
                            // carries across students, so every cover in the request gets its own
                            // batch ID.
                            lastBatchID = b.BatchID = WebsiteUtils.NewBatchID(lastBatchID);
                            // The cover carries the type's display text, which is mapped back to
                            // its value; text not in cmbDocType makes FindByText return null and
                            // aborts the whole request through the outer catch.
                            b.DocType = cmbDocType.Items.FindByText(defaultDocType).Value;
                            
                            b.DocStatus = b.DocStatus.Replace("&nbsp;", "").Trim();
                            try
                            {
                                b.DocStatus = cmbDocStatus.Items.FindByText(b.DocStatus).Value;
                            }

                            catch
                            {
                                // A status text not found in the list falls back to the first
                                // status option rather than failing.
                                b.DocStatus = cmbDocStatus.Items[0].Value;
                            }
                            
                            
                            // DocName takes the type value, not the display text, because DocType
                            // was replaced above.
                            b.DocName = b.DocType;
                            b.Summary = b.Summary.Replace("&nbsp;", "");
                            b.Notes = b.Notes.Replace("&nbsp;", "");


                            covers.Add(b);

                            // Each cover's batch is saved as soon as it is processed. If a later
                            // cover or the PDF step fails, the batches already saved remain.
                            WebsiteUtils.SaveBatchInfo(b.BatchID, Session["SIMSUserName"].ToString(), pass, b.Summary,
                                b.Notes, b.DocType, b.DocStatus, b.DocName, (int)DocumentContext.Person, false, false, false, 1, false, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(),
                                Session["SIMSDBFriendlyName"].ToString(), connStr);
                        }
                    }

                    // Students with no usable covers are left out, and the three lists are added
                    // together so that index i refers to the same student in each.
                    if (covers.Count > 0)
                    {
                        selectedCovers.Add(covers);
                        personIDs.Add(ss.StudentID);
                        personNames.Add(ss.FullName);
                    }
                    
                }

                // The return value is the time-based PDF file name without its extension, and
                // OpenPDF passes it on as the batch parameter.
                string batchID=GenerateMultipleCoverSheets(selectedCovers, personIDs, personNames, coverSheetsPath);
                
                OpenPDF(batchID);

                gridStudents.SelectedIndexes.Clear();


                // Only the data source is replaced here; no DataBind call follows in this handler.
                this.gridMultiCoverSheets.DataSource = new string[] { };
                
                txtNotes.Text = "";
                txtSummary.Text = "";
                cmbDocType.SelectedIndex = 0;
                cmbDocStatus.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:btnOkMultiple - " + ex.Message + " : " + ex.StackTrace);
            }
        }
 
        /// <summary>
        /// Renders either stickers or full cover sheets with FastReport and exports them to
        /// &lt;coverSheetsPath&gt;\&lt;batchID&gt;.pdf, returning that path. Any error is logged
        /// and rethrown to the caller.
        /// </summary>
        private string GenerateCoverSheets(List<SimsStudent> selectedStudents,string batchID,string coverSheetsPath,bool isSticker,string summary)
        {
            string outFile = "";
            
            try
            {
                FastReport.Report report = new FastReport.Report();
                string fullReportPath = "";

                if (isSticker == true)
                {
                    List<Barcode> barcodeList = new List<Barcode>();

                        foreach(SimsStudent s in selectedStudents)
                        {
                            Barcode b = new Barcode();
                            // With batch ID "1234567890123" and student ID "42", the code is
                            // "S-1234567890123-42-". Stickers need no BatchID parameter, because
                            // the batch is part of each code.
                            b.Code = "S-" + batchID + "-" + s.StudentID + "-";
                            b.PersonName = s.FullName;
                            b.Summary = summary;

                            barcodeList.Add(b);
                        }
                        
                        // Server.MapPath("") maps to the folder of the current page, so the report
                        // templates are expected in its Reports subfolder.
                        fullReportPath = Server.MapPath("") + "\\Reports\\Stickers.frx";
                        report.Load(fullReportPath);
                        report.RegisterData(barcodeList, "Barcode");
                }
                else
                {
                    fullReportPath = Server.MapPath("") + "\\Reports\\CoverSheets.frx";
                    report.Load(fullReportPath);
                    // Cover sheets bind the student list under the name "Student" and get the
                    // batch ID as a report parameter.
                    report.RegisterData(selectedStudents, "Student");
                    report.SetParameterValue("BatchID",batchID);
                }
                

                report.Prepare();

                PDFExport export = new PDFExport();
                outFile= coverSheetsPath + "\\"+ batchID + ".pdf";

                report.Export(export, outFile);
                report.Dispose();                
            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:GenerateCoverSheets - " + ex.Message + System.Environment.NewLine + ex.InnerException);
                // Rethrowing lets btnOk_Click show its error message and skip saving the batch.
                throw;
            }

            return outFile;
        }



        /// <summary>
        /// Renders the MultipleCoverSheets template once per student and appends each result, so a
        /// single PDF holds every student's covers. personIDs and personNames must be index-aligned
        /// with selectedItems.
        /// </summary>
        private string GenerateMultipleCoverSheets(List<List<BatchInfo>> selectedItems, List<string> personIDs, List<string> personNames, string coverSheetsPath)
        {

            string outFile = "";
            try
            {
                string fullReportPath = Server.MapPath("") + "\\Reports\\MultipleCoverSheets.frx";

                Report report = new Report();

                int i = 0;
                foreach (List<BatchInfo> l in selectedItems)
                {
                    // The template is reloaded for each student so that each gets a fresh data
                    // source and parameters, while Prepare(true) appends the new pages to the
                    // pages already prepared.
                    report.Load(fullReportPath);
                    report.RegisterData(l, "BatchInfo");
                    report.SetParameterValue("PersonID", personIDs[i]);
                    report.SetParameterValue("PersonName", personNames[i]);
                    report.Prepare(true);
                    i++;
                }


                PDFExport export = new PDFExport();

                // The file name is time-based down to milliseconds and is not tied to any saved
                // batch ID.
                outFile = DateTime.Now.ToString("ddMMyyHHmmssfff");

                report.Export(export, coverSheetsPath + "\\" + outFile + ".pdf");
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:GenerateMultipleCoverSheets - " + ex.Message);
                throw;
            }

            return outFile;
        }


        /// <summary>
        /// Shows the PDF in a modal popup through an iframe that loads OpenFile.aspx with the batch
        /// ID or file name as the query value.
        /// </summary>
        protected void OpenPDF(string batchId)
        {
            try
            {
                // The ID is placed in the URL as it is; the IDs made on this page contain only
                // digits.
                popupDiv.InnerHtml = "<iframe width=\"795px\" height=\"530px\" src=\"OpenFile.aspx?batch=" + batchId + "\"></iframe>";
                pdfPopup.Show();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:OpenPDF - " + ex.Message);
            }
        }

        /// <summary>
        /// Refills the requesting combo from DTDocTypes; any error is swallowed, leaving the combo
        /// empty after Clear.
        /// </summary>
        protected void cmbDocType_ItemsRequested(object sender, Telerik.Web.UI.RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                Telerik.Web.UI.RadComboBox combo = (Telerik.Web.UI.RadComboBox)sender;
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

        /// <summary>
        /// Does the same for statuses from DTDocStatus, also swallowing errors.
        /// </summary>
        protected void cmbDocStatus_ItemsRequested(object sender, Telerik.Web.UI.RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                Telerik.Web.UI.RadComboBox combo = (Telerik.Web.UI.RadComboBox)sender;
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


        /// <summary>
        /// Shows a radalert popup once the client page has loaded.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            // Only the first message in a request is shown, because the script key "MessageBox"
            // can be registered just once.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {

                // The handler removes itself after its first run, so the alert does not return on
                // later partial postbacks.
                string alert = "<script language='javascript'>"
                     + "function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);"                    
                     + "</script>";

                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", alert);
            }

        }


        /// <summary>
        /// Sets up the first filter row for the chosen field: list fields get a values list and
        /// equal/not-equal comparisons, and date fields get date pickers and date comparisons. The
        /// empty "Select Field" choice does nothing.
        /// </summary>
        protected void ddlField1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AdvancedFilter af = null;
                if (ddlField1.SelectedValue != "")
                {
                    // Creates an impersonation of the logged in user
                    string[] usernameparts = Session["SIMSUserName"].ToString().Split(new char[] { '\\' });

                    if (usernameparts.Length == 2)
                    {
                        // The impersonation is set up before the plugin is queried for its filter
                        // definitions.
                        Impersonator impersonator = new Impersonator(usernameparts[1], usernameparts[0], Session["SIMSPassword"].ToString());
                    }

                    // The dictionary indexer throws KeyNotFoundException if the key is gone from
                    // the plugin's filters; the catch only logs it.
                    af = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];

                    if (af.FilterType == FilterType.WholeList)
                    {
                        ddlField1Values.Items.Clear();
                        // The empty-valued "Select Value" entry comes first, so no real value is
                        // chosen until the user picks one.
                        ddlField1Values.Items.Add(new ListItem("Select Value", ""));

                        foreach (KeyValuePair<string, string> kvp in af.PossibleValues)
                        {
                            // The key is shown as the text and the value is submitted, which is
                            // the reverse of the dropdowns filled in Page_Load.
                            ddlField1Values.Items.Add(new ListItem(kvp.Key,kvp.Value));
                        }

                        ddlField1Values.Visible = true;
                        ddlField1Equals.Visible = true;

                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                        tbField1Value.Visible = false;

                        ddlField1Equals.Items.Clear();
                        // Comparison option values are enum names, which btnApplyFilters_Click
                        // turns back into FilterComparison with Enum.Parse.
                        ddlField1Equals.Items.Add(new ListItem("Equals", FilterComparison.EqualTo.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEqualTo.ToString()));

                    }
                    else if(af.FilterType == FilterType.Date)
                    {
                        ddlField1Values.Items.Clear();

                        ddlField1Values.Visible = false;
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                        tbField1Value.Visible = false;
                        ddlField1Equals.Visible = true;

                        ddlField1Equals.Items.Clear();
                        ddlField1Equals.Items.Add(new ListItem("After", FilterComparison.AfterDate.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Before", FilterComparison.BeforeDate.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Between", FilterComparison.BetweenDate.ToString()));

                        if(af.ShowComparisonCurrent==true)
                        {
                            // "Current" is offered only for filters that set
                            // ShowComparisonCurrent.
                            ddlField1Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }

                        

                        // Index 2 is "Between", which matches both date pickers being shown above.
                        ddlField1Equals.SelectedIndex = 2;
                    }
                         
                }
            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField1_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors ddlField1_SelectedIndexChanged for the second filter row.
        /// </summary>
        protected void ddlField2_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                AdvancedFilter af = null;
                if (ddlField2.SelectedValue != "")
                {
                    // Creates an impersonation of the logged in user
                    string[] usernameparts = Session["SIMSUserName"].ToString().Split(new char[] { '\\' });

                    if (usernameparts.Length == 2)
                    {
                        Impersonator impersonator = new Impersonator(usernameparts[1], usernameparts[0], Session["SIMSPassword"].ToString());
                    }

                    af = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];

                    if (af.FilterType == FilterType.WholeList)
                    {
                        ddlField2Values.Items.Clear();

                        // Unlike the first row, no "Select Value" entry is added, so the first
                        // real value is chosen by default.
                        foreach (KeyValuePair<string, string> kvp in af.PossibleValues)
                        {
                            ddlField2Values.Items.Add(new ListItem(kvp.Key, kvp.Value));
                        }

                        ddlField2Values.Visible = true;
                        ddlField2Equals.Visible = true;

                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = false;
                        tbField2Value.Visible = false;

                        ddlField2Equals.Items.Clear();
                        ddlField2Equals.Items.Add(new ListItem("Equals", FilterComparison.EqualTo.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEqualTo.ToString()));

                    }
                    else if (af.FilterType == FilterType.Date)
                    {
                        ddlField2Values.Items.Clear();

                        ddlField2Values.Visible = false;
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                        tbField2Value.Visible = false;
                        ddlField2Equals.Visible = true;

                        ddlField2Equals.Items.Clear();
                        ddlField2Equals.Items.Add(new ListItem("After", FilterComparison.AfterDate.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Before", FilterComparison.BeforeDate.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Between", FilterComparison.BetweenDate.ToString()));

                        if (af.ShowComparisonCurrent == true)
                        {
                            ddlField2Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }

                        // Index 2 is "Between", as in the first row.
                        ddlField2Equals.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField2_SelectedIndexChanged - " + ex.Message);
            }

        }

        protected void ddlField1Values_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSecondFilter();
        }

        /// <summary>
        /// Reveals the second filter field and the And/Or choice once the first filter has a value
        /// or a date.
        /// </summary>
        private void ShowSecondFilter()
        {

            try
            {
                ddlField2.Visible = true;
                ddlField1AndOr.Visible = true;
            }

            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ShowSecondFilter - " + ex.Message);
            }

        }

        protected void ddlField2Values_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        protected void ddlField3Values_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Only a change to the end date triggers this; a change to the start date does not.
        /// </summary>
        protected void dpField1EndDate_SelectedDateChanged(object sender, Telerik.Web.UI.Calendar.SelectedDateChangedEventArgs e)
        {
            ShowSecondFilter();
        }

        protected void ddlField1Equals_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlField1Equals.SelectedValue != null)
                {
                    string eq = ddlField1Equals.SelectedValue;

                    if (eq == "Between")
                    {
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                    }
                    else if (eq == "After")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (eq == "Before")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (eq == "Current")
                    {
                        // Current uses no date, so both pickers are hidden.
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                    }
                }
            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField1Equals_SelectedIndexChanged - " + ex.Message);
            }
        }

        protected void ddlField2Equals_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                if (ddlField2Equals.SelectedValue != null)
                {
                    string eq = ddlField2Equals.SelectedValue;

                    if (eq == "Between")
                    {
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                    }
                    else if (eq == "After")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (eq == "Before")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (eq == "Current")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField2Equals_SelectedIndexChanged - " + ex.Message);
            }


        }

        /// <summary>
        /// Builds the filter list from the two filter rows, decides whether it differs from the
        /// list in session, stores it, and asks the client to run Filter(). Any parse or date error
        /// is only logged, and the session keeps its old filters.
        /// </summary>
        protected void btnApplyFilters_Click(object sender, EventArgs e)
        {
            
            
            try
            {
                // Creates an impersonation of the logged in user
                string[] usernameparts = Session["SIMSUserName"].ToString().Split(new char[] { '\\' });

                if (usernameparts.Length == 2)
                {
                    Impersonator impersonator = new Impersonator(usernameparts[1], usernameparts[0], Session["SIMSPassword"].ToString());
                }

                // Two entries are created up front so that indexes 0 and 1 are fixed; the first
                // stays as a default SelectedFilter even when no first field is chosen.
                List<SelectedFilter> newFilters = new List<SelectedFilter>();

                SelectedFilter sf = new SelectedFilter();
                newFilters.Add(sf);

                sf = new SelectedFilter();
                newFilters.Add(sf);
                
                AdvancedFilter af;
                if (!String.IsNullOrEmpty(ddlField1.SelectedValue))
                {
                    af = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];

                    newFilters[0].FilterType = af.FilterType;
                    newFilters[0].Name = ddlField1.SelectedValue;

                    // An empty or unknown comparison value makes Enum.Parse throw an
                    // ArgumentException, which ends the handler before the session is updated.
                    FilterComparison fc = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField1Equals.SelectedValue);

                    newFilters[0].Comparison = fc;
                    if (fc == FilterComparison.EqualTo || fc == FilterComparison.NotEqualTo)
                    {
                        // List comparisons keep only the chosen value and set no dates.
                        newFilters[0].Value = ddlField1Values.SelectedValue;
                    }
                    else
                    {
                        if (fc == FilterComparison.AfterDate || fc == FilterComparison.BeforeDate)
                        {
                            if (dpField1StartDate != null)
                            {
                                // SelectedDate.Value throws InvalidOperationException when no date
                                // was picked, which stops the apply.
                                newFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                            }
                        }
                        else if (fc == FilterComparison.BetweenDate || fc == FilterComparison.BeforeDate)
                        {
                            if (dpField1StartDate != null && dpField1EndDate != null)
                            {
                                // A Between comparison stores both ends of the range; Current
                                // matches neither branch and stores no date.
                                newFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                                newFilters[0].EndDate = dpField1EndDate.SelectedDate.Value;
                            }

                        }
                    }                    
                }

                if (!String.IsNullOrEmpty(ddlField2.SelectedValue))
                {
                    af = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];

                    newFilters[1].FilterType = af.FilterType;
                    newFilters[1].Name = ddlField2.SelectedValue;

                    FilterComparison fc2 = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField2Equals.SelectedValue);

                    newFilters[1].Comparison = fc2;
                    if (fc2 == FilterComparison.EqualTo || fc2 == FilterComparison.NotEqualTo)
                    {
                        newFilters[1].Value = ddlField2Values.SelectedValue;
                    }
                    else
                    {
                        if (fc2 == FilterComparison.AfterDate || fc2 == FilterComparison.BeforeDate)
                        {
                            if (dpField2StartDate != null)
                            {
                                newFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                            }
                        }
                        else if (fc2 == FilterComparison.BetweenDate || fc2 == FilterComparison.BeforeDate)
                        {
                            if (dpField2StartDate != null && dpField1EndDate != null)
                            {
                                newFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                                newFilters[1].EndDate = dpField2EndDate.SelectedDate.Value;
                            }
                        }

                    }
                }
                else
                {
                    // With no second field, only the first filter is kept.
                    newFilters.RemoveAt(1);
                }

                bool andor;
                // Only "And" gives true; any other value, including "Or", gives false.
                if (ddlField1AndOr.SelectedValue == "And")
                {
                    andor = true;
                }
                else
                {
                    andor = false;
                }

                List<SelectedFilter> currentFilters = (List<SelectedFilter>)Session["SelectedFilters"];

                // Except uses SelectedFilter's own Equals and GetHashCode, and checking both
                // directions catches filters that were added as well as filters that were removed.
                // This handler only ever sets the flag to true; it is cleared on first load and by
                // btnClearFilters_Click.
                if (newFilters.Except(currentFilters).Count() > 0)
                {
                    Session["AdvancedFilterChanged"] = true;
                }
                else
                {
                    if (currentFilters.Except(newFilters).Count() > 0)
                    {
                        Session["AdvancedFilterChanged"] = true;
                    }
                }

                if ((bool)Session["AndOr"] != andor)
                {
                    Session["AdvancedFilterChanged"] = true;
                }


                // The three session values are written together so that the grid's filtering sees
                // a consistent state.
                Session["SelectedFilters"] = newFilters;
                Session["ApplyAdvancedFilter"] = true;
                Session["AndOr"] = andor;

                // The script is queued on the AJAX response, so the client-side Filter function
                // runs after this partial postback.
                RadAjaxPanel1.ResponseScripts.Add(string.Format("Filter();"));

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ApplyFilters_Click - " + ex.Message);
            }

        }

        /// <summary>
        /// Always clears all filter state in session, but on screen it clears only one row. When
        /// the second row's values list is visible only that row is reset and the first keeps its
        /// choices; otherwise the first row is reset and the second is hidden.
        /// </summary>
        protected void btnClearFilters_Click(object sender, EventArgs e)
        {
            try
            {
                Session["SelectedFilters"] = new List<SelectedFilter>();
                Session["ApplyAdvancedFilter"] = false;
                Session["AdvancedFilterChanged"] = false;
                Session["AndOr"] = false;

                if (ddlField2Values.Visible == true)
                {

                    ddlField2Values.Visible = false;
                    ddlField2Values.Items.Clear();

                    tbField2Value.Visible = false;
                    tbField2Value.Text = "";

                    dpField2StartDate.Visible = false;
                    dpField2StartDate.SelectedDate = null;

                    dpField2EndDate.Visible = false;
                    dpField2EndDate.SelectedDate = null;

                    ddlField2Equals.Visible = false;
                    ddlField2Equals.Items.Clear();

                    ddlField2.Visible = false;
                    ddlField2.SelectedIndex = 0;

                    ddlField1AndOr.Visible = false;
                }
                else
                {
                    ddlField1Values.Visible = false;
                    ddlField1Values.Items.Clear();

                    tbField1Value.Visible = false;
                    tbField1Value.Text = "";

                    dpField1StartDate.Visible = false;
                    dpField1StartDate.SelectedDate = null;

                    dpField1EndDate.Visible = false;
                    dpField1EndDate.SelectedDate = null;

                    ddlField1Equals.Visible = false;
                    ddlField1Equals.Items.Clear();

                    ddlField1.SelectedIndex = 0;

                    ddlField2.Visible = false;
                    ddlField2.SelectedIndex = 0;

                    ddlField1AndOr.Visible = false;
                }
                RadAjaxPanel1.ResponseScripts.Add(string.Format("Filter();"));
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ClearFilters_Click - " + ex.Message);
            }

            
        }


        /// <summary>
        /// Runs for each uploaded file. The file is saved to a unique temp folder and then added to
        /// every chosen student, either by copying it to a demo folder or through the plugin, after
        /// which it is indexed and one action log entry is written per student.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, Telerik.Web.UI.FileUploadedEventArgs e)
        {

            {
                try
                {
                    List<int> personIdList = new List<int>();

                    String selectedStudentsString = this.lblSelectedStudents.Value;
                    System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                    List<SimsStudent> selectedStudents = jss.Deserialize<List<SimsStudent>>(selectedStudentsString);

                    string connStr = Application["connectionString"].ToString();
                    // Demo mode is read from the database on each upload, with "False" as the
                    // default; Boolean.Parse throws on any other text.
                    bool isDemoMode = Boolean.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "False", connStr));

                    // String.Replace changes every "WebSite" in the page path to "Service", so
                    // demo files go to a folder next to the site's own.
                    string demoUploadPath = Server.MapPath("").Replace("WebSite", "Service") + @"\Demo Uploads\\";

                    if (isDemoMode == true)
                    {
                        if (!System.IO.Directory.Exists(demoUploadPath))
                        {
                            System.IO.Directory.CreateDirectory(demoUploadPath);
                        }

                    }


                    string summary = this.txtSummary.Text;
                    string notes = this.txtNotes.Text;
                    string docStatus = this.cmbDocStatus.SelectedValue;
                    string docType = this.cmbDocType.SelectedValue;
                    string docCategory = "PERSON";
                    int subCategory = -1;
                    SimsBridgeInterface.PersonType pt = SimsBridgeInterface.PersonType.Student;

                    string fileName = Path.GetFileName(e.File.FileName);
                    string savePath = Server.MapPath("~/temp/");
                    if (!Directory.Exists(savePath))
                    {
                        Directory.CreateDirectory(savePath);
                    }

                    // A new GUID folder for each upload keeps two uploads of the same file name
                    // from overwriting each other.
                    string uploadDir = savePath + Guid.NewGuid().ToString("N") + "\\";
                    Directory.CreateDirectory(uploadDir);
                    string saveLocation = uploadDir + fileName;
                    e.File.SaveAs(saveLocation);

                    List<ActionLog> aList = new List<ActionLog>();

                    string userName = Session["SIMSUserName"].ToString();

                    string[] usernameparts = userName.Split(new char[] { '\\' });

                    if (usernameparts.Length == 2)
                    {
                        Impersonator impersonator = new Impersonator(usernameparts[1], usernameparts[0], Session["SIMSPassword"].ToString());
                    }
                    foreach (SimsStudent s in selectedStudents)
                    {
                        // A student ID that is not a number throws here, and the catch shows the
                        // error message; students handled earlier in the loop already have the
                        // document.
                        int studentID = Int32.Parse(s.StudentID);
                        

                        if (isDemoMode==true)
                        {
                            // Demo copies are named <studentID>_<timestamp to tenths of a
                            // second>.pdf, whatever the uploaded file's extension.
                            string docDestination = demoUploadPath + studentID.ToString() + "_" + DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";

                            File.Copy(saveLocation, docDestination);

                            WebsiteUtils.AddDocumentsDemoMode(studentID.ToString(), summary, notes, docType, docStatus, userName, docDestination, (int)pt, connStr);

                        }
                        else
                        {
                            // Documents are added one student at a time, all from the same temp
                            // file, and each is indexed right after it is added.
                            plug.Instance.AddDocuments(new int[] { studentID }, pt, docCategory, subCategory, docType, notes, summary, SummaryAppendOptions.Default, docStatus, new string[] { saveLocation });

                            IndexingUtils.IndexAddedDocument(plug, studentID, pt, notes, summary, Session["SIMSDBFriendlyName"].ToString());
                        }


                        // The log entries are collected and written in one call after the loop, so
                        // a failure inside the loop logs none of them.
                        ActionLog al = new ActionLog();
                        al.ActionDate = DateTime.Now;
                        al.ActionType = (int)LogAction.Upload;
                        al.DocumentName = fileName;
                        al.DocumentStatus = docStatus;
                        al.DocumentType = docType;
                        al.Notes = notes;
                        al.PersonID = studentID;
                        al.PersonName = s.FullName;
                        al.PersonType = (int)pt;
                        al.Summary = summary;
                        al.UserName = userName;
                        al.SIMSDBFriendlyName=Session["SIMSDBFriendlyName"].ToString();

                        aList.Add(al);

                        


                    }

                    // The temp folder is removed only after every student has been processed,
                    // because each of them reads from the saved file.
                    Directory.Delete(uploadDir, true);
                    WebsiteUtils.LogActions(aList, Application["connectionString"].ToString());

                    Telerik.Web.UI.RadAsyncUpload ru = (Telerik.Web.UI.RadAsyncUpload)sender;
                    // The form is reset only when this event is for the last file in
                    // UploadedFiles, so settings stay in place while earlier files are processed.
                    if (ru.UploadedFiles[ru.UploadedFiles.Count - 1].FileName.Equals(e.File.FileName, StringComparison.OrdinalIgnoreCase))
                    {
                        gridStudents.SelectedIndexes.Clear();
                        gridStudents.MasterTableView.CurrentPageIndex = 0;

                        txtNotes.Text = "";
                        txtSummary.Text = "";
                        cmbDocType.SelectedIndex = 0;
                        cmbDocStatus.SelectedIndex = 0;
                        cbMultipleDocs.Checked = false;
                        cbDoubleSided.Checked = false;
                        cbStickers.Checked = false;
                        cbSameToAll.Checked = false;
                    }

                    // ShowMessageBox registers its script once per request, so several files in
                    // one request still give a single message.
                    ShowMessageBox("File(s) uploaded to selected student(s)");



                }
                catch (Exception ex)
                {
                    WebsiteUtils.ErrorLog("StudentsSelectionScreen:Upload Documents - " + ex.Message);

                    ShowMessageBox("Error Occured. Please check Event Log Viewer for more information.");
                }
            }

        }

              

        /// <summary>
        /// Fills both field lists with the same filter definitions after an empty "Select Field"
        /// entry, which the field-change handlers ignore. The plugin refreshes its filters when
        /// reload is true or when it has none yet.
        /// </summary>
        private void LoadAdvancedFilters(bool reload)
        {
            try
            {
                ddlField1.Items.Clear();
                ddlField2.Items.Clear();

                ddlField1.Items.Add(new ListItem("Select Field", ""));
                ddlField2.Items.Add(new ListItem("Select Field", ""));

                if (reload == true || (plug.Instance.ReturnAdvancedFilters().Count == 0))
                {
                    plug.Instance.GetAdvancedfilterValues();
                }

                foreach (KeyValuePair<string, AdvancedFilter> kvp in plug.Instance.ReturnAdvancedFilters())
                {
                    ddlField1.Items.Add(new ListItem(kvp.Value.Description, kvp.Key));
                    ddlField2.Items.Add(new ListItem(kvp.Value.Description, kvp.Key));
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:LoadAdvancedFilters - " + ex.Message);
            }
        }

        /// <summary>
        /// The visible reload button forces the plugin to fetch its filter values again.
        /// </summary>
        protected void btnRelaodFilters_Click(object sender, EventArgs e)
        {
            LoadAdvancedFilters(true);
           
        }

        /// <summary>
        /// The hidden button reloads the lists and refreshes the plugin's filters only if it has
        /// none yet.
        /// </summary>
        protected void hdnbtnRelaodFilters_Click(object sender, EventArgs e)
        {
            LoadAdvancedFilters(false);
        }
    }
}
