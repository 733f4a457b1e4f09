/*
 * Serves the page where a user picks pre-admission people and either prints cover sheets or
 * stickers as PDFs, records ticket batches, issues a mail-merge batch code, or uploads one file
 * straight to every picked person. On the first request Page_Load fills the filter and document
 * combos from the plugin held in Session["Plugin"]; later postbacks rely on the bound controls and
 * on the `plug` field, which is re-read on every load. The button handlers read the client's
 * selection as JSON from hidden fields, write batch records through WebsiteUtils, optionally build
 * a PDF with FastReport and then reset the form. The advanced-filter handlers toggle controls for
 * up to two filter rows and store the chosen filters, the And/Or flag and a changed flag in
 * session before calling the client-side Filter() script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using SimsBridgeInterface;
using System.IO;
using System.Data;
using DRADANOR.Common;
using FastReport;
using FastReport.Export.Pdf;
using System.Web.Script.Serialization;
using GenericPluginMasterInterfaceNamespace;

namespace ScanToSimsServer
{
    public partial class PreAdmissionSelectionScreen : System.Web.UI.Page
    {
        /// <summary>
        /// Document-status rows (column "0" holds the value, "1" the text). Filled only in
        /// Page_Load's first-request branch; the field lives on this page instance for the current
        /// request only.
        /// </summary>
        DataTable DTDocStatus;
        /// <summary>
        /// Document-type rows, already filtered by the user's SEN and medical permissions. Filled
        /// together with DTDocStatus and read by cmbDocType_ItemsRequested.
        /// </summary>
        DataTable DTDocTypes;
        /// <summary>
        /// Plugin taken from Session["Plugin"] on every Page_Load, postbacks included, so event
        /// handlers that run after Page_Load can call plug.Instance.
        /// </summary>
        GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug;

        /// <summary>
        /// Casts the master page to Main so this page can call its BuildMenu method.
        /// </summary>
        public Main Master
        {
            get { return (Main)base.Master; }
        }

        /// <summary>
        /// Runs after the event handlers on every request and rebuilds the menu from the access
        /// list in Session["ScanAccessList"].
        /// </summary>
        protected void Page_PreRender(object sender, System.EventArgs e)
        {
            Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The session value is parsed from its string form, so it must read "True" or
                // "False". Redirect is called with false, so the response is not ended; the return
                // stops the rest of the load.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                    return;
                }

                Title = Application["TabText"].ToString();

                // The application-wide Mode hides whichever generation button does not apply. Any
                // other mode leaves both buttons visible.
                if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.Ticket)
                {
                    btnGenerateCoverSheets.Visible = false;
                }
                else if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.CoverSheet)
                {
                    btnGenerateTickets.Visible = false;
                }

                // The private-document row is shown only when device security is on and the PIN is
                // set per user.
                if ((bool)Application["EnableDeviceSecurity"] && (ScanToSIMSEnums.DeviceSecurityPINMode)Application["DeviceSecurityPINMode"] == ScanToSIMSEnums.DeviceSecurityPINMode.User)
                {
                    rowPrivate.Style["visibility"] = "visible";
                }
                
                // Read before the IsPostBack check so the filter and upload handlers can use it on
                // postbacks.
                plug = (GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin)Session["Plugin"];

                // Lists are bound only on the first request; on postbacks the controls keep their
                // items through view state.
                if (!IsPostBack)
                {
                    string[] userDomain = Session["SIMSUserName"].ToString().Split('\\');

                    if (userDomain.Length == 2)
                    {
                        Impersonator impersonator = new Impersonator(userDomain[1], userDomain[0], Session["SIMSPassword"].ToString());
                    }


                    // Only users whom the plugin allows to see student documents get the page;
                    // everyone else is sent to Menu.aspx in the else branch.
                    if (plug.Instance.CanSeeStudentDocuments())
                    {
                        try
                        {
                            PreAdmissionFilters filters = plug.Instance.ReturnPreAdmissionFilters();

                            // Five lookup tables in a fixed order: 0 house, 1 admission group, 2
                            // intake group, 3 tier, 4 application status. Column "0" is the value
                            // and "1" the text, as the DataValueField and DataTextField settings
                            // below expect.
                            DataTable[] dtFilters = new DataTable[5];

                            for (int i = 0; i < dtFilters.Length; i++)
                            {
                                dtFilters[i] = new DataTable();
                                dtFilters[i].Columns.Add("0");
                                dtFilters[i].Columns.Add("1");
                            }
                            // Each list starts with an "<Any>" entry. Its value is "-1" for the
                            // integer-keyed lists and "*" for tiers, whose keys are strings.
                            dtFilters[0].Rows.Add("-1", "<Any>");
                            dtFilters[1].Rows.Add("-1", "<Any>");
                            dtFilters[2].Rows.Add("-1", "<Any>");
                            dtFilters[3].Rows.Add("*", "<Any>");
                            dtFilters[4].Rows.Add("-1", "<Any>");
                            // The status list alone also gets "<Current>" with value "-2", so its
                            // first two rows are <Any> at index 0 and <Current> at index 1.
                            dtFilters[4].Rows.Add("-2", "<Current>");
                            {
                                int id;
                                // House keys are integers and are stored as text, since the table
                                // columns are strings. The shown text is the full description.
                                foreach (KeyValuePair<int, DescriptionsClass> kvp in filters.HouseGroups)
                                {
                                    id = kvp.Key;
                                    dtFilters[0].Rows.Add(id.ToString(), kvp.Value.FullDescription);

                                }

                                cbHouse.DataSource = dtFilters[0];
                                cbHouse.DataTextField = "1";
                                cbHouse.DataValueField = "0";
                                cbHouse.DataBind();




                                foreach (KeyValuePair<int, string> kvp in filters.AdmissionGroups)

                                {
                                    id = kvp.Key;
                                    dtFilters[1].Rows.Add(id.ToString(), kvp.Value);

                                }

                                cbAdmissionGroup.DataSource = dtFilters[1];
                                cbAdmissionGroup.DataTextField = "1";
                                cbAdmissionGroup.DataValueField = "0";
                                cbAdmissionGroup.DataBind();



                                foreach (KeyValuePair<int, string> kvp in filters.IntakeGroups)

                                {
                                    id = kvp.Key;
                                    dtFilters[2].Rows.Add(id.ToString(), kvp.Value);

                                }

                                cbIntakeGroup.DataSource = dtFilters[2];
                                cbIntakeGroup.DataTextField = "1";
                                cbIntakeGroup.DataValueField = "0";
                                cbIntakeGroup.DataBind();



                                // Tier keys are already strings and go in unchanged as the item
                                // value.
                                foreach (KeyValuePair<string, DescriptionsClass> kvp in filters.Tiers)
                                {
                                    dtFilters[3].Rows.Add(kvp.Key, kvp.Value.FullDescription);

                                }

                                cbTier.DataSource = dtFilters[3];
                                cbTier.DataTextField = "1";
                                cbTier.DataValueField = "0";
                                cbTier.DataBind();



                                foreach (KeyValuePair<int, string> kvp in filters.ApplicationStatuses)

                                {
                                    id = kvp.Key;
                                    dtFilters[4].Rows.Add(id.ToString(), kvp.Value);

                                }

                                cbStatus.DataSource = dtFilters[4];
                                cbStatus.DataTextField = "1";
                                cbStatus.DataValueField = "0";
                                // Index 1 is the "<Current>" row added above, ahead of the
                                // plugin's statuses.
                                cbStatus.SelectedIndex = 1;
                                cbStatus.DataBind();
                            }
                        }
                        catch (Exception ex)
                        {
                            WebsiteUtils.ErrorLog("PreAdmissionSelectionScreen:AddFilters - " + ex.Message);
                        }

                        // The two permission flags decide which document types the user may pick.
                        bool canSeeSEN = plug.Instance.CanSeeStudentSEN();
                        bool canSeeMed = plug.Instance.CanSeeStudentMedical();
                        SimsSetupData data = plug.Instance.ReturnSetupData();
                        DTDocTypes = new DataTable();
                        DTDocTypes.Columns.Add("0");
                        DTDocTypes.Columns.Add("1");

                        // A type is dropped when its key contains "SEN" and the user lacks SEN
                        // rights, or contains "STUDMED" and the user lacks medical rights.
                        // Contains is a case-sensitive substring test, so a key such as
                        // "SEN_REVIEW" is also dropped.
                        foreach (KeyValuePair<string, string> dt in data.DocumentTypes)
                        {
                            bool canAdd = true;

                            if (!canSeeSEN && dt.Key.Contains("SEN"))
                            {
                                canAdd = false;
                            }

                            if (!canSeeMed && dt.Key.Contains("STUDMED"))
                            {
                                canAdd = false;
                            }

                            if (canAdd)
                            {
                                DTDocTypes.Rows.Add(dt.Key, dt.Value);
                            }
                        }

                        cmbDocType.DataSource = DTDocTypes;
                        cmbDocType.DataTextField = "1";
                        cmbDocType.DataValueField = "0";
                        cmbDocType.DataBind();

                        DTDocStatus = new DataTable();
                        DTDocStatus.Columns.Add("0");
                        DTDocStatus.Columns.Add("1");

                        // Every status from the setup data is kept; no permission filter applies
                        // to statuses.
                        foreach (KeyValuePair<string, string> dt in data.DocumentStatuses)
                        {
                            DTDocStatus.Rows.Add(dt.Key, dt.Value);
                        }

                        cmbDocStatus.DataSource = DTDocStatus;
                        cmbDocStatus.DataTextField = "1";
                        cmbDocStatus.DataValueField = "0";
                        cmbDocStatus.DataBind();




                        // When the licence has expired and demo mode is off, the upload button is
                        // disabled and given a different CSS class.
                        if ((bool)Session["LicenseExpired"] && !(bool)Session["DemoMode"])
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
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen_PageLoad - " + ex.Message);
            }
        }

        /// <summary>
        /// Handles a single batch for the selected people. The lblMode hidden field picks the path:
        /// "Embedded" saves device tickets, "MailMerge" needs no people and only returns a batch
        /// code, and any other mode builds cover sheets or stickers. Every path then stores one
        /// batch record and resets the form.
        /// </summary>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string selectedStudents = lblSelectedStudents.Value;

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // lblSelectedStudents holds a JSON array of SimsStudent objects written by the
                // client page.
                List<SimsStudent> ss = serializer.Deserialize<List<SimsStudent>>(selectedStudents);

                if (ss != null)
                {
                    // Sorting by FullName fixes the order of the ticket rows or PDF pages that
                    // follow.
                    ss.Sort((x, y) => string.Compare(x.FullName, y.FullName));
                }


                // Mail merge may go ahead with no people selected; every other mode needs at least
                // one.
                if ((ss != null && ss.Count > 0) || lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase))
                {
                    // Thirteen digits made of day, month, two-digit year, hour, minute, second and
                    // tenths of a second. The cover-sheet PDF and the OpenFile link both use this
                    // value as the file name.
                    string batchID = DateTime.Now.ToString("ddMMyyHHmmssf");
                    string connectionString = Application["connectionString"].ToString();
                    // Folder where cover-sheet PDFs are written, read from the
                    // "ArchiveFolderCoverSheets" parameter with an empty default.
                    string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);

                    bool isSticker = cbStickers.Checked;
                    // PreAdmission is the default person type. It is replaced below only for the
                    // Embedded and MailMerge modes.
                    int personType = (int)ScanToSIMSEnums.PersonType.PreAdmission;

                    if (lblMode.Value.Equals("Embedded", StringComparison.OrdinalIgnoreCase))
                    {
                        personType = (int)ScanToSIMSEnums.PersonType.Applicant;
                        WebsiteUtils.SaveDeviceTickets(batchID, ss, connectionString);
                    }
                    else if (lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase))
                    {
                        personType = (int)ScanToSIMSEnums.PersonType.MailMerge;
                    }
                    else
                    {
                        // Reached for every mode other than Embedded and MailMerge. An exception
                        // from here is rethrown and lands in the catch below, so no batch record
                        // is saved.
                        GenerateCoverSheets(ss, batchID, coverSheetsPath, isSticker, txtSummary.Text);
                    }

                    string password = Session["SIMSPassword"].ToString();
                    // The SIMS password is passed through Utils.encrypt before it is stored with
                    // the batch record.
                    password = Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");

                    // One record covers the whole batch. It holds the chosen document type value,
                    // status and type text, the Documents photo mode, the four option checkboxes,
                    // the person type, the private flag and the session's database server,
                    // database and friendly name.
                    WebsiteUtils.SaveBatchInfo(batchID, Session["SIMSUserName"].ToString(), password, txtSummary.Text, txtNotes.Text, cmbDocType.SelectedValue, cmbDocStatus.SelectedValue, cmbDocType.SelectedItem.Text,
                        (int)ScanToSIMSEnums.CoverSheetPhotoMode.Documents, cbDoubleSided.Checked, cbMultipleDocs.Checked, cbSameToAll.Checked, personType, cbPrivate.Checked, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), connectionString);


                    // The cover-sheet PDF was saved as "<batchID>.pdf", so the batch ID is enough
                    // for OpenPDF to find it.
                    if (lblMode.Value.Equals("CoverSheet", StringComparison.OrdinalIgnoreCase))
                    {
                        OpenPDF(batchID);
                    }
                    else if (lblMode.Value.Equals("MailMerge", StringComparison.OrdinalIgnoreCase))
                    {
                        // Registered through ScriptManager so it also runs after a partial
                        // postback. The function removes itself after its first run so that later
                        // partial loads do not show the code again.
                        string script = "function f(){DisplayCodeandCopy('Batch Code generated for mail merge: ','" + batchID + "'); Sys.Application.remove_load(f);}Sys.Application.add_load(f);";
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "key", script, true);
                    }
                    else
                    {
                        ShowMessageBox("Tickets Generated");
                    }



                    // The form is reset only on success. On an exception the catch skips this, so
                    // the user's entries stay on screen.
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
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:btnOk - " + ex.Message);
                ShowMessageBox("Error Occured");
            }
        }

        /// <summary>
        /// Builds one cover sheet per listed document for several people, all in one PDF. Each
        /// person in lblMultipleCoversheets carries a Covers list, and every cover with a document
        /// type gets its own batch ID and batch record. The three lists built below grow in step,
        /// so index i refers to the same person in each.
        /// </summary>
        protected void btnOkMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                string connectionString = Application["connectionString"].ToString();
                string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", connectionString);

                string password = Session["SIMSPassword"].ToString();

                password = Utils.encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");

                List<string> sims_ids = new List<string>();
                List<string> nextOfKinNames = new List<string>();
                List<List<BatchInfo>> selectedItems = new List<List<BatchInfo>>();

                string multipleCoverSheetString = lblMultipleCoversheets.Value;
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                List<SimsStudent> ss = serializer.Deserialize<List<SimsStudent>>(multipleCoverSheetString);
                string lastBatchID = "";

                foreach (SimsStudent s in ss)
                {
                    List<BatchInfo> batchInfos = new List<BatchInfo>();

                    foreach (BatchInfo batchInfo in s.Covers)
                    {
                        // The literal "&nbsp;" entity is stripped and the text trimmed, so a cell
                        // that held only "&nbsp;" becomes empty and is skipped by the check below.
                        batchInfo.DocType = batchInfo.DocType.Replace("&nbsp;", "").Trim();

                        string docType = batchInfo.DocType;

                        if (!string.IsNullOrEmpty(docType))
                        {
                            // Each batch ID is derived from the previous one through NewBatchID,
                            // starting from an empty string, so every cover in one request gets a
                            // distinct ID.
                            lastBatchID = batchInfo.BatchID = WebsiteUtils.NewBatchID(lastBatchID);
                            // Turns the displayed type text back into its combo value. If no item
                            // matches, FindByText yields null and the .Value access throws to the
                            // outer catch, which ends the whole request; records already saved
                            // stay saved.
                            batchInfo.DocType = cmbDocType.Items.FindByText(docType).Value;
                            batchInfo.DocStatus = batchInfo.DocStatus.Replace("&nbsp;", "").Trim();
                            // An unknown status text falls back to the first status in the combo
                            // instead of failing.
                            try
                            {
                                batchInfo.DocStatus = cmbDocStatus.Items.FindByText(batchInfo.DocStatus).Value;
                            }
                            catch
                            {
                                batchInfo.DocStatus = cmbDocStatus.Items[0].Value;
                            }
                            // DocName takes the mapped type value, not the display text.
                            batchInfo.DocName = batchInfo.DocType;
                            batchInfo.Summary = batchInfo.Summary.Replace("&nbsp;", "");
                            batchInfo.Notes = batchInfo.Notes.Replace("&nbsp;", "");
                            batchInfos.Add(batchInfo);


                            // Saved in MultipleDocuments photo mode, with the double-sided,
                            // multiple-docs, same-to-all and private flags all false and the
                            // person type fixed to PreAdmission.
                            WebsiteUtils.SaveBatchInfo(batchInfo.BatchID, Session["SIMSUserName"].ToString(), password, batchInfo.Summary, batchInfo.Notes, batchInfo.DocType, batchInfo.DocStatus, batchInfo.DocName,
                                (int)ScanToSIMSEnums.CoverSheetPhotoMode.MultipleDocuments, false, false, false, (int)ScanToSIMSEnums.PersonType.PreAdmission, false, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), connectionString);
                        }
                    }

                    // People whose covers all had an empty document type are left out of the PDF
                    // entirely.
                    if (batchInfos.Count > 0)
                    {
                        selectedItems.Add(batchInfos);
                        sims_ids.Add(s.StudentID);
                        nextOfKinNames.Add(s.FullName);
                    }
                }

                // Returns only the timestamp file name, without folder or extension, which OpenPDF
                // passes on as the batch parameter.
                string then = GenerateMultipleCoverSheets(selectedItems, sims_ids, nextOfKinNames, coverSheetsPath);

                OpenPDF(then);


                gridStudents.SelectedIndexes.Clear();
                // Replaces the multi-cover-sheet grid's data source with an empty array.
                gridMultiCoverSheets.DataSource = new string[] { };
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
        /// Builds a PDF for the selected people with FastReport and returns its full path. Stickers
        /// bind a list of Barcode rows to Stickers.frx; otherwise the people themselves bind to
        /// CoverSheets.frx with a BatchID parameter. Errors are logged and rethrown so the caller
        /// can report them.
        /// </summary>
        private string GenerateCoverSheets(List<SimsStudent> selectedStudents, string batchID, string coverSheetsPath, bool isSticker, string summary)
        {
            string fileName = "";

            try
            {
                Report report = new Report();
                string reportPath = "";
                PDFExport pdf;

                if (isSticker)
                {
                    List<Barcode> selectedItems = new List<Barcode>();

                    foreach (SimsStudent ss in selectedStudents)
                    {
                        Barcode b = new Barcode();
                        // The barcode text is "S-", the batch ID, "-", the student ID and a
                        // trailing "-". For example, batch "123" and student "45" give
                        // "S-123-45-".
                        b.Code = "S-"+ batchID + "-" + ss.StudentID+"-";
                        b.PersonName = ss.FullName;
                        b.Summary = summary;
                        selectedItems.Add(b);
                    }
                    // Server.MapPath("") resolves to the folder of the current request, and the
                    // templates sit in its Reports subfolder.
                    reportPath = Server.MapPath("") + "\\Reports\\Stickers.frx";
                    report.Load(reportPath);
                    report.RegisterData(selectedItems, "Barcode");
                }
                else
                {
                    reportPath = Server.MapPath("") + "\\Reports\\CoverSheets.frx";
                    report.Load(reportPath);
                    report.RegisterData(selectedStudents, "Student");
                    // Only cover sheets take BatchID as a parameter; stickers already carry the
                    // batch inside each barcode.
                    report.SetParameterValue("BatchID", batchID);
                }


                // Prepare fills the template with the registered data. Export then writes
                // "<coverSheetsPath>\<batchID>.pdf", overwriting any file of that name.
                report.Prepare();

                pdf = new PDFExport();
                fileName = coverSheetsPath + "\\" + batchID + ".pdf";
                report.Export(pdf, fileName);
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:GenerateCoverSheets - " + ex.Message + Environment.NewLine + ex.InnerException);
                throw;
            }

            return fileName;
        }

        /// <summary>
        /// Merges every person's cover sheets into one PDF. For each person it reloads the
        /// template, registers that person's BatchInfo list and sets PersonID and PersonName by the
        /// same index. Prepare(true) appends the new pages to those already prepared, so the single
        /// export holds all people in order.
        /// </summary>
        private string GenerateMultipleCoverSheets(List<List<BatchInfo>> selectedItems, List<string> personIDs, List<string> personNames, string coverSheetsPath)
        {
            string fileName = "";

            try
            {
                string reportPath = Server.MapPath("") + "\\Reports\\MultipleCoverSheets.frx";

                Report report = new Report();
                int index = 0;
                PDFExport pdf;


                foreach (List<BatchInfo> b in selectedItems)
                {
                    report.Load(reportPath);
                    report.RegisterData(b, "BatchInfo");
                    report.SetParameterValue("PersonID", personIDs[index]);
                    report.SetParameterValue("PersonName", personNames[index]);

                    report.Prepare(true);
                    index++;
                }


                pdf = new PDFExport();
                // The file name is a timestamp down to milliseconds: day, month, two-digit year,
                // hour, minute, second and three fraction digits, 15 characters in all.
                fileName = DateTime.Now.ToString("ddMMyyHHmmssfff");

                report.Export(pdf, coverSheetsPath + "\\" + fileName + ".pdf");
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:GenerateMultipleCoverSheets - " + ex.Message);
                // Rethrown after logging, so btnOkMultiple_Click's catch handles the failure and
                // OpenPDF is not called.
                throw;
            }

            return fileName;
        }

        /// <summary>
        /// Shows the PDF in a popup through a 795 by 530 pixel iframe pointing at OpenFile.aspx,
        /// with the batch ID or file name as the "batch" query value.
        /// </summary>
        protected void OpenPDF(string batchId)
        {
            try
            {
                string htmlIframe = "<iframe width=\"795px\" height=\"530px\" src=\"OpenFile.aspx?batch=" + batchId + "\"></iframe>";

                popupDiv.InnerHtml = htmlIframe;

                pdfPopup.Show();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:OpenPDF - " + ex.Message);
            }
        }

        /// <summary>
        /// Rebinds the document-type combo from DTDocTypes when the Telerik combo asks for its
        /// items on demand. Items are cleared first, so if binding throws, the empty catch leaves
        /// the combo with no items.
        /// </summary>
        protected void cmbDocType_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox cmb = (RadComboBox)sender;
                cmb.Items.Clear();
                cmb.DataSource = DTDocTypes;
                cmb.DataTextField = "1";
                cmb.DataValueField = "0";
                cmb.DataBind();
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Same on-demand rebinding for the status combo, from DTDocStatus.
        /// </summary>
        protected void cmbDocStatus_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox cmb = (RadComboBox)sender;
                cmb.Items.Clear();
                cmb.DataSource = DTDocStatus;
                cmb.DataTextField = "1";
                cmb.DataValueField = "0";
                cmb.DataBind();
            }
            catch
            {

            }
        }


        /// <summary>
        /// Shows a radalert box after the client application loads. Registration is keyed
        /// "MessageBox", so only the first call in a request takes effect and any later message in
        /// the same request is dropped.
        /// </summary>
        protected void ShowMessageBox(string message)
        {


            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                // The message is placed directly inside a JavaScript string literal, followed by
                // two line breaks. The box is 300 by 150 and titled "Information".
                string navScript = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";

                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", navScript);
            }
        }

        /// <summary>
        /// Sets up the first filter row for the field picked in ddlField1. List filters show a
        /// value dropdown headed by a "Select Value" entry with an empty value, plus Equals and Not
        /// Equal To. DateTime filters show both date pickers plus After, Before, Between and, when
        /// the filter allows it, Current. Any other filter type, or an empty selection, changes
        /// nothing.
        /// </summary>
        protected void ddlField1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AdvancedFilter af = null;

                if (ddlField1.SelectedValue != "")
                {
                    string[] userDomain = Session["SIMSUserName"].ToString().Split('\\');

                    if (userDomain.Length == 2)
                    {
                        Impersonator impersonator = new Impersonator(userDomain[1], userDomain[0], Session["SIMSPassword"].ToString());
                    }

                    // The advanced-filter dictionary is keyed by the value held in ddlField1, and
                    // an unknown key throws to the catch below.
                    af = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];

                    if (af.FilterType == FilterType.List)
                    {
                        ddlField1Values.Items.Clear();
                        ddlField1Values.Items.Add(new ListItem("Select Value", ""));

                        foreach (KeyValuePair<string, string> kvp in af.PossibleValues)
                        {
                            // The key becomes the display text and the value becomes the item
                            // value.
                            ddlField1Values.Items.Add(new ListItem(kvp.Key, kvp.Value));
                        }
                        ddlField1Values.Visible = true;
                        ddlField1Equals.Visible = true;
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                        tbField1Value.Visible = false;
                        ddlField1Equals.Items.Clear();
                        // Item values are FilterComparison names, which btnApplyFilters_Click
                        // parses back with Enum.Parse.
                        ddlField1Equals.Items.Add(new ListItem("Equals", FilterComparison.Equals.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEqualTo.ToString()));
                    }
                    else if (af.FilterType == FilterType.DateTime)
                    {
                        ddlField1Values.Items.Clear();
                        ddlField1Values.Visible = false;
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                        tbField1Value.Visible = false;
                        ddlField1Equals.Visible = true;
                        ddlField1Equals.Items.Clear();
                        ddlField1Equals.Items.Add(new ListItem("After", FilterComparison.GreaterThan.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Before", FilterComparison.LessThan.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Between", FilterComparison.Between.ToString()));
                        if (af.ShowComparisonCurrent)
                        {
                            ddlField1Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }
                        // Index 2 is "Between", so both date pickers start out in use.
                        ddlField1Equals.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField1_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors ddlField1_SelectedIndexChanged for the second filter row. One difference: the
        /// value list gets no "Select Value" placeholder, so the first possible value starts out
        /// selected.
        /// </summary>
        protected void ddlField2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AdvancedFilter af = null;

                if (ddlField2.SelectedValue != "")
                {
                    string[] userDomain = Session["SIMSUserName"].ToString().Split('\\');

                    if (userDomain.Length == 2)
                    {
                        Impersonator impersonator = new Impersonator(userDomain[1], userDomain[0], Session["SIMSPassword"].ToString());
                    }

                    af = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];

                    if (af.FilterType == FilterType.List)
                    {
                        ddlField2Values.Items.Clear();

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
                        ddlField2Equals.Items.Add(new ListItem("Equals", FilterComparison.Equals.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEqualTo.ToString()));
                    }
                    else if (af.FilterType == FilterType.DateTime)
                    {
                        ddlField2Values.Items.Clear();
                        ddlField2Values.Visible = false;
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                        tbField2Value.Visible = false;
                        ddlField2Equals.Visible = true;
                        ddlField2Equals.Items.Clear();
                        ddlField2Equals.Items.Add(new ListItem("After", FilterComparison.GreaterThan.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Before", FilterComparison.LessThan.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Between", FilterComparison.Between.ToString()));
                        if (af.ShowComparisonCurrent)
                        {
                            ddlField2Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }
                        ddlField2Equals.SelectedIndex = 2;
                    }
                }

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField2_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Choosing a value for the first filter reveals the second filter row.
        /// </summary>
        protected void ddlField1Values_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSecondFilter();
        }

        /// <summary>
        /// Shows the second field dropdown and the And/Or selector. Triggered once the first row
        /// has a value or an end date.
        /// </summary>
        void ShowSecondFilter()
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
        /// Choosing an end date for the first filter also reveals the second filter row.
        /// </summary>
        protected void dpField1EndDate_SelectedDateChanged(object sender, Telerik.Web.UI.Calendar.SelectedDateChangedEventArgs e)
        {
            ShowSecondFilter();
        }

        /// <summary>
        /// Shows or hides the first row's date pickers by the comparison value: both for "Between",
        /// only the start for "After" or "Before", neither for "Current". Any other value leaves
        /// them as they are.
        /// </summary>
        protected void ddlField1Equals_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlField1Equals.SelectedValue != null)
                {
                    string fe = ddlField1Equals.SelectedValue;

                    if (fe == "Between")
                    {
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                    }
                    else if (fe == "After")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (fe == "Before")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (fe == "Current")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ddlField1Equals_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Same picker toggling for the second filter row.
        /// </summary>
        protected void ddlField2Equals_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlField2Equals.SelectedValue != null)
                {
                    string fe = ddlField2Equals.SelectedValue;

                    if (fe == "Between")
                    {
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                    }
                    else if (fe == "After")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (fe == "Before")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (fe == "Current")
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
        /// Collects up to two filters from the filter rows, compares them with the previous set in
        /// session to raise AdvancedFilterChanged, then stores the new set and the And/Or flag and
        /// asks the client to refilter. Session["SelectedFilters"] and Session["AndOr"] must
        /// already hold values; otherwise the comparison throws and the catch only logs it, leaving
        /// the session as it was.
        /// </summary>
        protected void btnApplyFilters_Click(object sender, EventArgs e)
        {
            try
            {
                string[] userDomain = Session["SIMSUserName"].ToString().Split('\\');

                if (userDomain.Length == 2)
                {
                    Impersonator impersonator = new Impersonator(userDomain[1], userDomain[0], Session["SIMSPassword"].ToString());
                }

                List<SelectedFilter> selectedFilters = new List<SelectedFilter>();

                // Two slots are created up front. Slot 0 stays as an empty SelectedFilter when no
                // first field is chosen, while slot 1 is removed when no second field is chosen.
                selectedFilters.Add(new SelectedFilter());
                selectedFilters.Add(new SelectedFilter());



                if (!string.IsNullOrEmpty(ddlField1.SelectedValue))
                {
                    AdvancedFilter af = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];
                    selectedFilters[0].FilterType = af.FilterType;
                    selectedFilters[0].Name = ddlField1.SelectedValue;

                    // The dropdown value is a FilterComparison name, as set by the field handlers,
                    // so Enum.Parse restores the enum.
                    FilterComparison fc = (SimsBridgeInterface.FilterComparison)Enum.Parse(typeof(SimsBridgeInterface.FilterComparison), ddlField1Equals.SelectedValue);
                    selectedFilters[0].Comparison = fc;
                    if (fc == FilterComparison.Equals || fc == FilterComparison.NotEqualTo)
                    {
                        selectedFilters[0].Value = ddlField1Values.SelectedValue;
                    }
                    else if ((fc == FilterComparison.GreaterThan || fc == FilterComparison.LessThan) && dpField1StartDate != null)
                    {
                        // SelectedDate is nullable. Reading .Value with no date picked throws, and
                        // the catch then drops the whole apply, leaving the session filters
                        // unchanged.
                        selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                    }
                    else if (fc == FilterComparison.Between || fc == FilterComparison.LessThan)
                    {
                        if (dpField1StartDate != null && dpField1EndDate != null)
                        {
                            selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                            selectedFilters[0].EndDate = dpField1EndDate.SelectedDate.Value;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(ddlField2.SelectedValue))
                {
                    AdvancedFilter af = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];
                    selectedFilters[1].FilterType = af.FilterType;
                    selectedFilters[1].Name = ddlField2.SelectedValue;

                    // Same parsing and value selection for the second row, using its own controls.
                    FilterComparison fc = (SimsBridgeInterface.FilterComparison)Enum.Parse(typeof(SimsBridgeInterface.FilterComparison), ddlField2Equals.SelectedValue);
                    selectedFilters[1].Comparison = fc;
                    if (fc == FilterComparison.Equals || fc == FilterComparison.NotEqualTo)
                    {
                        selectedFilters[1].Value = ddlField2Values.SelectedValue;
                    }
                    else if ((fc == FilterComparison.GreaterThan || fc == FilterComparison.LessThan) && dpField2StartDate != null)
                    {
                        selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                    }
                    else if (fc == FilterComparison.Between || fc == FilterComparison.LessThan)
                    {
                        if (dpField2StartDate != null && dpField1EndDate != null)
                        {
                            selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                            selectedFilters[1].EndDate = dpField2EndDate.SelectedDate.Value;
                        }
                    }
                }
                else
                {
                    selectedFilters.RemoveAt(1);
                }

                bool andOr;
                // Only the exact text "And" means AND; anything else, including an empty value,
                // counts as OR.
                if (ddlField1AndOr.SelectedValue == "And")
                {
                    andOr = true;
                }
                else
                {
                    andOr = false;
                }

                List<SelectedFilter> temp = (List<SelectedFilter>)Session["SelectedFilters"];


                // Except is tested both ways, using SelectedFilter's own equality, so an added,
                // removed or altered filter each marks the filter as changed. The flag is only
                // ever set to true here, never cleared.
                if (selectedFilters.Except(temp).Count() > 0)
                {
                    Session["AdvancedFilterChanged"] = true;
                }
                else if (temp.Except(selectedFilters).Count() > 0)
                {
                    Session["AdvancedFilterChanged"] = true;
                }



                // A change between And and Or alone also counts as a filter change.
                if ((bool)Session["AndOr"] != andOr)
                {
                    Session["AdvancedFilterChanged"] = true;
                }


                Session["SelectedFilters"] = selectedFilters;
                Session["ApplyAdvancedFilter"] = true;
                Session["AndOr"] = andOr;
                // Queued through the Ajax panel so the client-side Filter() function runs once the
                // partial response arrives. string.Format with no arguments returns the text
                // unchanged.
                RadAjaxPanel1.ResponseScripts.Add(string.Format("Filter();", new object[] { }));
            }
            catch (Exception ex)
            {

                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ApplyFilters_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Drops all advanced filters from session and resets the filter controls, one row per
        /// click. When the second row's value list is showing, only the second row is cleared;
        /// otherwise the first row is cleared and the second hidden. Two clicks with both rows in
        /// use therefore clear both.
        /// </summary>
        protected void btnClearFilters_Click(object sender, EventArgs e)
        {
            try
            {
                Session["SelectedFilters"] = new List<SelectedFilter>();
                Session["ApplyAdvancedFilter"] = false;

                Session["AdvancedFilterChanged"] = false;
                Session["AndOr"] = false;

                if (ddlField2Values.Visible)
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

                RadAjaxPanel1.ResponseScripts.Add(string.Format("Filter();", new object[] { }));
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ClearFilters_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Uploads one file to every selected person. The file is saved once into a unique folder
        /// under ~/temp. For each person it is then copied into the demo folder when DemoMode is
        /// set, or handed to the plugin and indexed otherwise. One action log per person is written
        /// after the loop, then the form is reset.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                string selectedStudents = lblSelectedStudents.Value;

                JavaScriptSerializer serializer = new JavaScriptSerializer();

                List<SimsStudent> ss = serializer.Deserialize<List<SimsStudent>>(selectedStudents);

                string connectionString = Application["connectionString"].ToString();
                // DemoMode is read from the stored parameters with "False" as the default, not
                // from the session flag Page_Load uses.
                bool demoMode = bool.Parse(Utils.GetParam("DemoMode", "False", connectionString));
                // The demo folder sits beside the site folder: "WebSite" in the mapped path is
                // replaced by "Service", then "Demo Uploads" is appended.
                string demoPath = Server.MapPath("").Replace("WebSite", "Service") + "\\Demo Uploads\\\\";

                if (demoMode && !Directory.Exists(demoPath))
                {
                    Directory.CreateDirectory(demoPath);
                }

                string summary = txtSummary.Text;
                string notes = txtNotes.Text;
                string docStatus = cmbDocStatus.SelectedValue;
                string docDesc = cmbDocType.SelectedValue;
                string docType = "";
                int docCatID = -1;

                // GetFileName keeps only the file name part of what the client sent, so the saved
                // file stays inside uploadDir.
                string fileName = System.IO.Path.GetFileName(e.File.FileName);

                string path = Server.MapPath("~/temp/");

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // A fresh GUID folder per upload keeps same-named files from different uploads
                // apart.
                string uploadDir = path + Guid.NewGuid().ToString("N") + "\\";
                Directory.CreateDirectory(uploadDir);
                string tempFile = uploadDir + fileName;
                e.File.SaveAs(tempFile);

                List<ActionLog> actionLogs = new List<ActionLog>();

                string userName = Session["SIMSUserName"].ToString();
                string[] userDomain = userName.Split('\\');

                if (userDomain.Length == 2)
                {
                    Impersonator impersonator = new Impersonator(userDomain[1], userDomain[0], Session["SIMSPassword"].ToString());
                }

                foreach (SimsStudent s in ss)
                {
                    // StudentID must parse as an integer. If it does not, the catch reports an
                    // error, and people processed before it keep their uploaded documents.
                    int sims_id = int.Parse(s.StudentID);

                    if (demoMode)
                    {
                        // Demo copies are named "<id>_<timestamp>.pdf" and always take the .pdf
                        // extension, whatever the uploaded file's type.
                        string demoFile = demoPath + sims_id.ToString() + "_" + DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                        File.Copy(tempFile, demoFile);
                        WebsiteUtils.AddDocumentsDemoMode(sims_id.ToString(), summary, notes, docDesc, docStatus, userName, demoFile, (int)SimsBridgeInterface.PersonType.PreAdmission, connectionString);
                    }
                    else
                    {
                        // Called once per person with one-element arrays: an empty docType,
                        // category -1, no summary appending, and the single temp file.
                        plug.Instance.AddDocuments(new int[] { sims_id }, PersonType.PreAdmission, docType, docCatID, docDesc, notes, summary, SummaryAppendOptions.None, docStatus, new string[] { tempFile });
                        IndexingUtils.IndexAddedDocument(plug, sims_id, SimsBridgeInterface.PersonType.PreAdmission, notes, summary, Session["SIMSDBFriendlyName"].ToString());
                    }

                    ActionLog log = new ActionLog();
                    log.ActionDate = DateTime.Now;
                    log.ActionType = (int)ScanToSIMSEnums.ActionType.DocumentUploaded;
                    log.DocumentName = fileName;
                    log.DocumentStatus = docStatus;
                    log.DocumentType = docDesc;
                    log.Notes = notes;
                    log.PersonID = sims_id;
                    log.PersonName = s.FullName;
                    log.PersonType = (int)SimsBridgeInterface.PersonType.PreAdmission;
                    log.Summary = summary;
                    log.UserName = userName;
                    log.SIMSDBFriendlyName = Session["SIMSDBFriendlyName"].ToString();
                    actionLogs.Add(log);
                }


                // The temp folder is removed only after every person has been processed, since
                // each copy or plugin call reads the same temp file.
                Directory.Delete(uploadDir, true);
                // All action logs are written in one call, so none are written if any person fails
                // earlier in the loop.
                WebsiteUtils.LogActions(actionLogs, Application["connectionString"].ToString());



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

                ShowMessageBox("File(s) uploaded to selected student(s)");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:Upload Documents - " + ex.Message);
                ShowMessageBox("Error Occured. Please check Event Log Viewer for more information.");

            }
        }
    }
}
