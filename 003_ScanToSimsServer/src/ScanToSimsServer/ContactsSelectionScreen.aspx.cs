/*
 * Lets a user pick contacts on the client and then generate batch cover sheets or tickets for
 * them, or upload a file into SIMS for each of them. Page_Load applies the application mode and
 * security settings. On first load it also fills the document type and status lists from the
 * plugin's setup data, filtered by the user's SEN and medical rights. The selected people arrive
 * as JSON in hidden fields. btnOk_Click makes one batch for all of them, btnOkMultiple_Click makes
 * one batch per cover row per person, and RadAsyncUpload1_FileUploaded stores one upload per
 * person. Batch details are saved through WebsiteUtils.SaveBatchInfo, and rendered PDFs are shown
 * through OpenPDF.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;
using System.Linq;
using Telerik.Web.UI;
using DRADANOR.Common;
using System.IO;
using SimsBridgeInterface;
using System.Security.Cryptography;
using System.Web.Configuration;
using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;
using FastReport;
using FastReport.Export.Pdf;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Management.Instrumentation;

namespace ScanToSimsServer
{
    public partial class ContactsSelectionScreen : System.Web.UI.Page
    {

        public Main Master
        {
            get { return (Main)base.Master; }
        }

        /// <summary>
        /// Status and type lists as key/value rows, where column "0" holds the key and "1" the
        /// display text; filled only on first load.
        /// </summary>
        DataTable DTDocStatus;
        DataTable DTDocTypes;
        /// <summary>
        /// Taken from session on each Page_Load, before any handler uses it.
        /// </summary>
        AvailablePlugin plug;


        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Menu comes from the scan access list, not the search one.
            Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing session value throws here and is only written to the error log.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect(@"Login.aspx", false);
                }
                else
                {
                    Title = Application["TabText"].ToString();

                    // TicketsOnly hides the cover sheet button, CoverSheet hides the tickets
                    // button, and any other mode shows both.
                    if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.TicketsOnly)
                    {
                        btnGenerateCoverSheets.Visible = false;
                    }
                    else if ((ScanToSIMSEnums.Mode)Application["Mode"] == ScanToSIMSEnums.Mode.CoverSheet)
                    {
                        btnGenerateTickets.Visible = false;
                    }

                    // The private row is shown only when device security is on and PINs are set
                    // per user.
                    if (((bool)Application["EnableDeviceSecurity"]) && ((ScanToSIMSEnums.DeviceSecurityPINMode)Application["DeviceSecurityPINMode"]) == ScanToSIMSEnums.DeviceSecurityPINMode.User)
                    {
                        rowPrivate.Style["visibility"] = "visible";
                    }

                    plug = (AvailablePlugin)Session["Plugin"];

                    if (!Page.IsPostBack)
                    {
                        string[] tempUserName = Session["SIMSUserName"].ToString().Split('\\');
                        if (tempUserName.Length == 2) //check if SIMS user name stored in session is formatted as Domain\Username else skip
                            new Impersonator(tempUserName[1], tempUserName[0], Session["SIMSPassword"].ToString());

                        SimsSetupData temp = plug.Instance.ReturnSetupData();

                        // Users without contact document rights are sent back to the menu.
                        if (plug.Instance.CanSeeContactDocuments())
                        {
                            bool canSeeSEN = plug.Instance.CanSeeStudentSEN();
                            bool canSeeMedical = plug.Instance.CanSeeStudentMedical();

                            DTDocTypes = new DataTable();
                            DTDocTypes.Columns.Add("0");
                            DTDocTypes.Columns.Add("1");
                            // Type keys are filtered by case-sensitive substring match. Without
                            // SEN rights any key containing SEN is dropped, and without medical
                            // rights any key containing STUDMED is dropped; only keys passing both
                            // checks are added.
                            foreach (var item in temp.DocumentTypes)
                            {
                                // Reject document types based on setup data
                                bool acceptDocType = true;
                                if (canSeeSEN == false)
                                {
                                    if (item.Key.Contains("SEN"))
                                    {
                                        acceptDocType = false;
                                    }
                                }

                                // Reject document types based on setup data
                                if (canSeeMedical == false)
                                {
                                    if (item.Key.Contains("STUDMED"))
                                    {
                                        acceptDocType = false;
                                    }
                                }

                                if (acceptDocType == true)
                                {
                                    DTDocTypes.Rows.Add(item.Key, item.Value);
                                }
                            }

                            // The list shows column 1 and posts column 0, so SelectedValue is the
                            // type key.
                            cmbDocType.DataSource = DTDocTypes;
                            cmbDocType.DataTextField = "1";
                            cmbDocType.DataValueField = "0";
                            cmbDocType.DataBind();

                            DTDocStatus = new DataTable();
                            DTDocStatus.Columns.Add("0");
                            DTDocStatus.Columns.Add("1");
                            foreach (var item in temp.DocumentStatuses)
                            {
                                DTDocStatus.Rows.Add(item.Key, item.Value);
                            }

                            cmbDocStatus.DataSource = DTDocStatus;
                            cmbDocStatus.DataTextField = "1";
                            cmbDocStatus.DataValueField = "0";
                            cmbDocStatus.DataBind();

                            // An expired licence outside demo mode disables the upload button and
                            // swaps its class.
                            if (((bool)Session["LicenseExpired"]) && !((bool)Session["DemoMode"]))
                            {
                                btnUploadDocs.Disabled = true;
                                btnUploadDocs.Attributes["class"] = "someClass";
                            }
                        }
                        else
                        {
                            Response.Redirect(@"Menu.aspx");
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen_PageLoad - " + ex.Message);
            }
        }

        /// <summary>
        /// Creates one batch covering every selected contact, saves it, then resets the form for
        /// the next batch.
        /// </summary>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Hidden field holding the selected people as a JSON array of OtherPerson.
                string strPeople = lblSelectedPeople.Value;

                var jsonSerialiser = new JavaScriptSerializer();
                List<OtherPerson> selectedItems = jsonSerialiser.Deserialize<List<OtherPerson>>(strPeople);
                // Sorted by surname so the generated sheets follow that order.
                selectedItems.Sort((x, y) => string.Compare(x.SurName, y.SurName));
                if (selectedItems.Count > 0)
                {
                    // Batch ID taken from the current time down to tenths of a second, 13 digits
                    // long.
                    string batchID = DateTime.Now.ToString("ddMMyyHHmmssf");
                    string con = Application["connectionString"].ToString();
                    string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", con);
                    bool isSticker = cbStickers.Checked;
                    int download = 1;

                    // Embedded mode saves device tickets and marks the batch as not for download
                    // (0); any other mode renders cover sheets into the archive folder first.
                    if (lblMode.Value.Equals("Embedded", StringComparison.OrdinalIgnoreCase))
                    {
                        download = 0;
                        WebsiteUtils.SaveDeviceTickets(batchID, selectedItems, con);
                    }
                    else
                    {
                        string pathToCoverSheets = GenerateCoverSheets(selectedItems, batchID, coverSheetsPath, isSticker, txtSummary.Text);
                    }

                    string pass = Session["SIMSPassword"].ToString();
                    // The SIMS password is stored encrypted with the batch.
                    pass = Utils.encrypt(pass, "YOUR_ENCRYPTION_KEY");

                    // Passes the type key and its shown text, the form options, the download flag
                    // and the session's SIMS server, database and friendly name.
                    WebsiteUtils.SaveBatchInfo(batchID, Session["SIMSUserName"].ToString(), pass, txtSummary.Text, txtNotes.Text, cmbDocType.SelectedValue
                                         , cmbDocStatus.SelectedValue, cmbDocType.SelectedItem.Text, 1, cbDoubleSided.Checked, cbMultipleDocs.Checked, cbSameToAll.Checked, download, cbPrivate.Checked, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), con);

                    // Only CoverSheet mode opens the PDF; every other mode, including ones that
                    // rendered a PDF above, only shows a message.
                    if (lblMode.Value.Equals("CoverSheet", StringComparison.OrdinalIgnoreCase))
                    { OpenPDF(batchID); }
                    else
                    { ShowMessageBox("Tickets Generated"); }
                    // Clears the selection and resets every field so the next batch starts from
                    // defaults on the first grid page.
                    gridOthers.SelectedIndexes.Clear();
                    txtNotes.Text = "";
                    this.txtSummary.Text = "";
                    this.cmbDocType.SelectedIndex = 0;
                    cmbDocStatus.SelectedIndex = 0;
                    cbMultipleDocs.Checked = false;
                    cbDoubleSided.Checked = false;
                    cbStickers.Checked = false;
                    cbSameToAll.Checked = false;
                    gridOthers.MasterTableView.CurrentPageIndex = 0;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen:btnOk - " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a batch for every cover row of every person sent in lblMultipleCoversheets,
        /// saving each as it goes, and renders them all into one PDF.
        /// </summary>
        protected void btnOkMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                string con = Application["connectionString"].ToString();
                string coverSheetsPath = Utils.GetParam("ArchiveFolderCoverSheets", "", con);
                string pass = Session["SIMSPassword"].ToString();
                pass = Utils.encrypt(pass, "YOUR_ENCRYPTION_KEY");

                List<string> personIDs = new List<string>();
                List<string> personNames = new List<string>();
                List<List<BatchInfo>> selectedItems = new List<List<BatchInfo>>();
                string lastBatchID = "";
                string strPeople = lblMultipleCoversheets.Value;

                var jsonSerialiser = new JavaScriptSerializer();
                List<OtherPerson> people = jsonSerialiser.Deserialize<List<OtherPerson>>(strPeople);

                foreach (OtherPerson person in people)
                {
                    List<BatchInfo> batches = new List<BatchInfo>();

                    foreach (BatchInfo batch in person.Covers)
                    {
                        // The &nbsp; entity is stripped so cells sent that way count as empty and
                        // match the list text.
                        batch.DocType = batch.DocType.Replace("&nbsp;", "");
                        string docType = batch.DocType;
                        // Rows with no document type are skipped and get no batch.
                        if (!string.IsNullOrEmpty(docType))
                        {
                            // Each batch ID is derived from the previous one through
                            // WebsiteUtils.NewBatchID, starting from an empty string.
                            lastBatchID = batch.BatchID = WebsiteUtils.NewBatchID(lastBatchID);
                            // Display text is mapped back to the type key; text not in the list
                            // makes FindByText return null, and the throw ends the whole handler
                            // in the outer catch after earlier batches were saved.
                            batch.DocType = cmbDocType.Items.FindByText(docType).Value;
                            batch.DocStatus = batch.DocStatus.Replace("&nbsp;", "");

                            try
                            {
                                // A status text not in the list falls back to the first status.
                                batch.DocStatus = cmbDocStatus.Items.FindByText(batch.DocStatus).Value;
                            }
                            catch
                            {
                                batch.DocStatus = cmbDocStatus.Items[0].Value;
                            }

                            // DocName gets the type key just assigned, not its display text.
                            batch.DocName = batch.DocType;
                            batch.Summary = batch.Summary.Replace("&nbsp;", "");
                            batch.Notes = batch.Notes.Replace("&nbsp;", "");

                            batches.Add(batch);

                            // Each batch is saved as soon as it is built, with fixed options and
                            // download flag 1.
                            WebsiteUtils.SaveBatchInfo(batch.BatchID, Session["SIMSUserName"].ToString(), pass, batch.Summary,
                                                                batch.Notes, batch.DocType, batch.DocStatus, batch.DocName, 1, false, false, false, 1, false, Session["SIMSDBServer"].ToString(), Session["SIMSDatabaseName"].ToString(), Session["SIMSDBFriendlyName"].ToString(), con);
                        }
                    }

                    // People with no valid rows are left out; the three lists gain entries
                    // together, so index i refers to the same person in each.
                    if (batches.Count > 0)
                    {
                        selectedItems.Add(batches);
                        personIDs.Add(person.PersonID);
                        personNames.Add(person.SurName + ", " + person.ForeName);
                    }
                }

                // The returned value is the PDF's bare name, which OpenPDF passes on as its batch
                // value.
                string pathToCoverSheets = GenerateMultipleCoverSheets(selectedItems, personIDs, personNames, coverSheetsPath);

                OpenPDF(pathToCoverSheets);

                gridOthers.SelectedIndexes.Clear();
                gridMultiCoverSheets.DataSource = new string[] { };
                txtNotes.Text = "";
                this.txtSummary.Text = "";
                this.cmbDocType.SelectedIndex = 0;
                this.cmbDocStatus.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen:btnOkMultiple - " + ex.Message);
            }
        }

        /// <summary>
        /// Renders cover sheets or stickers for one batch to
        /// &lt;coverSheetsPath&gt;\&lt;batchID&gt;.pdf and returns that path. Stickers use
        /// Stickers.frx with one Barcode per person, whose code for batch B and person 42 is
        /// S-B-42-. Otherwise OtherCoverSheets.frx gets the people list and the batch ID as a
        /// parameter. Errors are logged and rethrown so the calling handler stops.
        /// </summary>
        private string GenerateCoverSheets(List<OtherPerson> selectedItems, string batchID, string coverSheetsPath, bool isSticker, string summary)
        {
            string fileName = "";
            try
            {
                Report report = new Report();
                string frx = "";


                if (isSticker)
                {
                    List<Barcode> barcodes = new List<Barcode>();
                    foreach (var item in selectedItems)
                    {
                        Barcode barcode = new Barcode();
                        barcode.Code = "S-" + batchID + "-" + item.PersonID + "-";
                        barcode.PersonName = item.SurName + ", " + item.ForeName;
                        barcode.Summary = summary;
                        barcodes.Add(barcode);
                    }

                    frx = Server.MapPath("") + "\\Reports\\Stickers.frx";
                    report.Load(frx);
                    report.RegisterData(barcodes, "Barcode");
                }
                else
                {
                    frx = Server.MapPath("") + "\\Reports\\OtherCoverSheets.frx";
                    report.Load(frx);
                    report.RegisterData(selectedItems, "OtherPerson");
                    report.SetParameterValue("BatchID", batchID);
                }

                report.Prepare();

                PDFExport pdfExport = new PDFExport();
                fileName = coverSheetsPath + "\\" + batchID + ".pdf";
                report.Export(pdfExport, fileName);
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen:GenerateCoverSheets - " + ex.Message);
                throw;
            }
            return fileName;
        }

        /// <summary>
        /// Renders one MultipleCoverSheets.frx pass per person, all into a single PDF named after
        /// the current time to milliseconds, and returns that name without folder or extension.
        /// personIDs and personNames must line up with selectedItems by index.
        /// </summary>
        private string GenerateMultipleCoverSheets(List<List<BatchInfo>> selectedItems, List<string> personIDs, List<string> personNames, string coverSheetsPath)
        {
            string fileName = "";
            try
            {
                string frx = Server.MapPath("") + "\\Reports\\MultipleCoverSheets.frx";
                Report report = new Report();

                int i = 0;
                foreach (List<BatchInfo> batchInfos in selectedItems)
                {
                    // The template is reloaded for each person, and Prepare(true) keeps the pages
                    // already prepared, so the export holds every person in list order.
                    report.Load(frx);
                    report.RegisterData(batchInfos, "BatchInfo");
                    report.SetParameterValue("PersonID", personIDs[i]);
                    report.SetParameterValue("PersonName", personNames[i]);

                    report.Prepare(true); //append the prepared pages of the report to a previously prepared pages
                    i++;
                }

                PDFExport pdfExport = new PDFExport();
                fileName = DateTime.Now.ToString("ddMMyyHHmmssfff");
                report.Export(pdfExport, coverSheetsPath + "\\" + fileName + ".pdf");
                report.Dispose();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen:GenerateMultipleCoverSheets - " + ex.Message);
                throw;
            }
            return fileName;
        }

        /// <summary>
        /// Shows the PDF in a modal popup through an iframe that loads OpenFile.aspx with the given
        /// name as the batch query value.
        /// </summary>
        protected void OpenPDF(string batchId)
        {
            try
            {
                popupDiv.InnerHtml = @"<iframe width=""795px"" height=""530px"" src=""OpenFile.aspx?batch=" + batchId + @"""></iframe>";

                pdfPopup.Show();
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("ContactsSelectionScreen:OpenPDF - " + ex.Message);
            }
        }


        /// <summary>
        /// Rebinds the type list from DTDocTypes on demand. Clear stops items doubling up, and any
        /// error is swallowed, which can leave the list empty.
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
            { }
        }

        /// <summary>
        /// Same on-demand rebind for the status list, from DTDocStatus.
        /// </summary>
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
            { }
        }

        /// <summary>
        /// Queues a radalert to run once the client page has loaded. The MessageBox key lets only
        /// the first message of a request through. JavaScriptStringEncode keeps quotes in the text
        /// from ending the script string, and the handler removes itself so it fires only once.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string script =
                    "<script language='javascript'>" +
                        "function f(){radalert('" + System.Web.HttpUtility.JavaScriptStringEncode(message) + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);};" +
                        " Sys.Application.add_load(f);" +
                    "</script>";

                ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", script);
            }
        }

        /// <summary>
        /// Stores one uploaded file against every contact in lblSelectedPeople, either as a demo
        /// copy or through the plugin, logs one action per contact, then removes the temporary copy
        /// and resets the form.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                string strPeople = lblSelectedPeople.Value;
                var jsonSerialiser = new JavaScriptSerializer();
                List<OtherPerson> selectedItems = jsonSerialiser.Deserialize<List<OtherPerson>>(strPeople);

                string connection = Application["connectionString"].ToString();
                // Demo mode is read here from the database parameter, defaulting to False.
                bool isDemo = bool.Parse(Utils.GetParam("DemoMode", "False", connection));
                // Demo copies go to a folder derived by replacing WebSite with Service in the
                // page's physical path.
                string demoUploads = Server.MapPath("").Replace("WebSite", @"Service") + @"\Demo Uploads\\";
                if (isDemo)
                {
                    if (!Directory.Exists(demoUploads))
                    {
                        Directory.CreateDirectory(demoUploads);
                    }
                }

                string summary = txtSummary.Text;
                string notes = txtNotes.Text;
                string status = cmbDocStatus.SelectedValue;
                string docType = cmbDocType.SelectedValue;
                string PostCode = "";
                int SchoolID = -1;
                PersonType person = PersonType.CONTACT;

                // Path.GetFileName drops any client-side folder from the uploaded name.
                string filename = System.IO.Path.GetFileName(e.File.FileName);

                string TempDir = Server.MapPath("~/temp/");
                if (!Directory.Exists(TempDir))
                {
                    Directory.CreateDirectory(TempDir);
                }
                // A fresh GUID folder per upload keeps uploads with the same file name apart.
                string UploadDir = TempDir + Guid.NewGuid().ToString("N") + "\\";
                Directory.CreateDirectory(UploadDir);
                string FullFileName = UploadDir + filename;
                e.File.SaveAs(FullFileName);


                List<ActionLog> addedDocs = new List<ActionLog>();
                string user = Session["SIMSUserName"].ToString();
                string[] tempUserName = user.Split('\\');
                if (tempUserName.Length == 2)
                    new Impersonator(tempUserName[1], tempUserName[0], Session["SIMSPassword"].ToString());

                foreach (OtherPerson item in selectedItems)
                {
                    // PersonID must parse as an integer; if it does not, the loop stops and the
                    // catch reports an error, with earlier people already done.
                    int personId = int.Parse(item.PersonID);
                    if (isDemo)
                    {
                        // Each demo copy is named <personId>_<time>.pdf.
                        string demoDocument = demoUploads + personId.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                        System.IO.File.Copy(FullFileName, demoDocument);
                        WebsiteUtils.AddDocumentsDemoMode(personId.ToString(), summary, notes, docType, status, user, demoDocument, (int)person, connection);
                    }
                    else
                    {
                        // Real uploads go through the plugin one person at a time, overwriting the
                        // summary, and the new document is then indexed for search.
                        plug.Instance.AddDocuments(new int[] { personId }, person, PostCode, SchoolID, docType, notes, summary, SummaryAppendOptions.OVERWRITE_EXISTING_WITH_NEW, status, new string[] { FullFileName });
                        IndexingUtils.IndexAddedDocument(plug, personId, person, notes, summary, Session["SIMSDBFriendlyName"].ToString());
                    }
                    // One action log per person, all written in a single call after the loop.
                    ActionLog log = new ActionLog();
                    log.ActionDate = DateTime.Now;
                    log.ActionType = (int)ScanToSIMSEnums.ActionType.UPLOAD;
                    log.DocumentName = filename;
                    log.DocumentStatus = status;
                    log.DocumentType = docType;
                    log.Notes = notes;
                    log.PersonID = personId;
                    log.PersonName = item.Title + " " + item.ForeName + " " + item.SurName;
                    log.PersonType = (int)person;
                    log.Summary = summary;
                    log.UserName = user;
                    log.SIMSDBFriendlyName = Session["SIMSDBFriendlyName"].ToString();
                    addedDocs.Add(log);
                }

                // Deleting the file first lets the non-recursive Directory.Delete remove the now
                // empty folder.
                System.IO.File.Delete(FullFileName);
                Directory.Delete(UploadDir);

                WebsiteUtils.LogActions(addedDocs, Application["connectionString"].ToString());

                gridOthers.SelectedIndexes.Clear();
                txtNotes.Text = "";
                this.txtSummary.Text = "";
                this.cmbDocType.SelectedIndex = 0;
                this.cmbDocStatus.SelectedIndex = 0;
                cbMultipleDocs.Checked = false;
                cbDoubleSided.Checked = false;
                cbStickers.Checked = false;
                cbSameToAll.Checked = false;
                gridOthers.MasterTableView.CurrentPageIndex = 0;
                ShowMessageBox("File(s) uploaded to selected contact(s)");
            }
            catch (Exception ex)
            {
                // Details go to the error log and the user gets only a generic message.
                WebsiteUtils.ErrorLog("AgentSelectionScreen:Upload Documents - " + ex.Message);
                ShowMessageBox("Error Occured. Please check Event Log Viewer for more information.");
            }
        }
    }
}
