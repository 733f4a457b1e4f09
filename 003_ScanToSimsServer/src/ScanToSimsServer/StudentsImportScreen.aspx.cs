/*
 * Imports scanned documents into SIMS against students or pre-admission applicants through two
 * routes. In the first, RadAsyncUpload1_FileUploaded saves a password-protected zip,
 * ProcessImportFile extracts it, GetPupilsFromImportFile reads its files.info manifest, and each
 * matched pupil's files are renamed and added through the plugin. In the second,
 * BulkImport_FileUploaded saves each upload to its own temporary folder and sends it to
 * ProcessBulkImport, or for zips to ProcessBulkImportZip and UploadFilesInsideDirectory, which
 * find the person from a field in the file or folder name. Bulk results and failed names build up
 * in Session across uploads until btnOkUpload_Click logs them and clears both keys. Page_Load must
 * have put the session plugin in plug before any upload handler runs. FindSeparators and
 * GetFieldValues are page methods that split a sample file name into separator and field choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SimsBridgeInterface;
using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;
using Telerik.Web.UI;
using Telerik.Web.UI.Upload;
using System.Xml;
using System.IO;
using Ionic.Zip;
using System.Data;

namespace ScanToSimsServer
{
    public partial class StudentsImportScreen : System.Web.UI.Page
    {
        /// <summary>
        /// Base folder for saved uploads and extraction folders; both upload handlers overwrite
        /// this default before any processing method builds paths from it.
        /// </summary>
        string tmpFolder = "c:\\";
        /// <summary>
        /// LEA number followed by school number, built only in RadAsyncUpload1_FileUploaded;
        /// ProcessImportFile uses it to derive the zip password and compares it with the manifest's
        /// destination code, e.g. "123" + "4567" gives "1234567", which passes the 7-character
        /// check.
        /// </summary>
        string LEAEstab = "";
        /// <summary>
        /// Student list cache, fetched from the plugin on the first lookup while empty; the page
        /// object is created per request, so it serves repeated lookups in one request, such as
        /// many folders in one zip.
        /// </summary>
        private List<PupilInformation> allPupilsGlobal = new List<PupilInformation>();
        /// <summary>
        /// Plugin taken from Session on every Page_Load; all the upload handlers call through it
        /// and rely on Page_Load having run first in the same request.
        /// </summary>
        AvailablePlugin plug = null;
        /// <summary>
        /// Pre-admission applications table, null until the first lookup in "UPN/Admission" mode,
        /// then reused for the rest of the request.
        /// </summary>
        DataTable allApplicationsGlobal = null;

        /// <summary>
        /// Typed access to the master page so BuildMenu can be called.
        /// </summary>
        public Main Master
        {
            get { return (Main)base.Master; }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Rebuilds the menu on every render from the access list kept in Session.
            Master.BuildMenu((Dictionary<string, string>)Session["ImportExportAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing or non-boolean SIMSActive value throws here, which the catch below
                // only logs; the redirect passes false so the response is not ended, and the else
                // branch keeps the rest from running.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    // Set on postbacks as well as first loads, because upload and button handlers
                    // run after Page_Load and need it.
                    plug = (AvailablePlugin)Session["Plugin"];
                    // Help text for single-file bulk import: "Jane#Doe#1234#testUpload.pdf" split
                    // on "#" gives fields 0 to 3, and field 2 is "1234".
                    RadToolTip1.Text = "Include UPN or Admission Number in the file name. Then select the field separator and field value." +
                        "<br /><b>Every file name should be in the same format.</b><br /><br />" +
                        "Example file name (with UPN 1234): <b>Jane#Doe#1234#testUpload.pdf</b><br /> Field Separator: <b>#</b> <br /> Field Value: <b>1234</b>";
                    // Help text for zipped folders, where the folder name rather than the file
                    // name carries the identifier.
                    RadToolTip2.Text = "Include UPN or Admission Number in the folder name. Place documents in correct folder." +
                        "<br /> Finally ZIP them into one file and upload. Then select the field separator and field value." +
                        "<br /> <b>Every folder name should be in the same format.</b><br /><br />" +
                        "Example folder name (with UPN 1234): <b>Jane#Doe#1234#Reports</b><br /> Field Separator: <b>#</b> <br /> Field Value: <b>1234</b>";

                    //Impersonator() sets permisions.
                    if (!IsPostBack)
                    {
                        //Remove unwanted elements from progress area
                        RadProgressArea1.ProgressIndicators &= ~ProgressIndicators.SelectedFilesCount;
                        RadProgressArea1.ProgressIndicators &= ~ProgressIndicators.TimeElapsed;
                        RadProgressArea1.ProgressIndicators &= ~ProgressIndicators.TimeEstimated;

                        RadProgressArea1.ProgressIndicators &= ~ProgressIndicators.TransferSpeed;
                        RadProgressArea1.ProgressIndicators &= ~ProgressIndicators.FilesCount;

                        // The user name is expected as two parts around a backslash; impersonation
                        // is attempted only when there are exactly two, passing the part after the
                        // backslash first and the part before it second.
                        string[] SimsUser = Session["SIMSUserName"].ToString().Split('\\');
                        if (SimsUser.Length == 2)
                        {
                            new Impersonator(SimsUser[1], SimsUser[0], Session["SIMSPassword"].ToString());
                        }

                        // The setup data supplies the document type and status lists that fill
                        // both combo boxes.
                        SimsSetupData simsSetup = plug.Instance.ReturnSetupData();

                        bool SeeSen = plug.Instance.CanSeeStudentSEN();
                        bool SeeMedical = plug.Instance.CanSeeStudentMedical();
                        //Document types are now different for staff and student imports TP31.30
                        DataTable dtDocTypes = new DataTable();
                        // Columns "0" and "1" hold each entry's key and display text; the binding
                        // below shows "1" and submits "0".
                        dtDocTypes.Columns.Add("0");
                        dtDocTypes.Columns.Add("1");
                        foreach (var type in simsSetup.DocumentTypes)
                        {
                            bool AddType = true;
                            // Filtering is a case-sensitive substring test on the key, so any key
                            // containing "SEN" or "STUDMED" anywhere is hidden when the user lacks
                            // that permission.
                            if (!SeeSen && type.Key.Contains("SEN")) { AddType = false; } //Check has permision for this doc type
                            if (!SeeMedical && type.Key.Contains("STUDMED")) { AddType = false; }//Check has permision for this doc type

                            if (AddType)
                            {
                                dtDocTypes.Rows.Add(type.Key, type.Value);
                            }
                        }
                        cmbDocType.DataSource = dtDocTypes;
                        cmbDocType.DataTextField = "1";
                        cmbDocType.DataValueField = "0";
                        cmbDocType.DataBind();

                        // Statuses are bound unfiltered, in the same key/text layout as the
                        // document types.
                        DataTable dtDocStat = new DataTable();
                        dtDocStat.Columns.Add("0");
                        dtDocStat.Columns.Add("1");
                        foreach (var status in simsSetup.DocumentStatuses)
                        {
                            dtDocStat.Rows.Add(status.Key, status.Value);
                        }
                        cmbDocStatus.DataSource = dtDocStat;
                        cmbDocStatus.DataTextField = "1";
                        cmbDocStatus.DataValueField = "0";
                        cmbDocStatus.DataBind();
                    }
                // Set on every request, including postbacks, from application state.
                Title = Application["TabText"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the page still renders, but plug may be null if the
                // failure came before it was set.
                WebsiteUtils.ErrorLog("StudentsImportScreen_PageLoad - " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the manifest-based zip upload: impersonates, builds LEAEstab, saves the zip
        /// under ~/temp/ and passes it to ProcessImportFile.
        /// </summary>
        protected void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                //Impersonator() sets permisions.

                string[] SimsUser = Session["SIMSUserName"].ToString().Split('\\');
                if (SimsUser.Length == 2)
                {
                    new Impersonator(SimsUser[1], SimsUser[0], Session["SIMSPassword"].ToString());
                }

                // Must be set before ProcessImportFile, which derives the zip password from it and
                // checks the manifest against it.
                LEAEstab = plug.Instance.ReturnLeaNumber() + plug.Instance.ReturnSchoolNumber();

                // GetFileName keeps only the name part of what the browser sent, so the save path
                // stays directly under the temp folder.
                string FileName = Path.GetFileName(e.File.FileName);
                //Path to save uploaded files
                tmpFolder = Server.MapPath("~/temp/");
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
                // Saved directly in ~/temp/ with the uploaded name, so an upload with the same
                // name replaces the earlier file.
                string savedFileName = tmpFolder + FileName;

                e.File.SaveAs(savedFileName);


                //Set captions on progress bar
                RadProgressArea1.Localization.Uploaded = "Total Progress";
                // Captions relabel the progress area so primary progress counts students and
                // secondary progress counts documents.
                RadProgressArea1.Localization.UploadedFiles = "Individual Student Progress";
                RadProgressArea1.Localization.CurrentFileName = "Current action: ";
                RadProgressArea1.Localization.Total= "Total Students";

                ProcessImportFile(savedFileName);
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:Import Documents - " + ex.Message);
            }
        }

        /// <summary>
        /// Extracts the uploaded zip into a fresh subfolder, reads files.info, and for every pupil
        /// SIMS recognises renames each stored file to its attachment name, adds it and deletes it.
        /// The finally block always logs the outcome with pupil and document counts, binds either
        /// the per-document detail or a one-line error to gridResults, removes the extraction
        /// folder and completes the progress bar.
        /// </summary>
        private void ProcessImportFile(string fileName)
        {
            int StudentCount = 0;
            int DocumentCount = 0;
            string result = "";
            string FileEstabDetail = "";
            string DestEstab = "";
            // A GUID without dashes gives a unique 32-character folder name, so concurrent imports
            // never share extracted files.
            string Folder = Path.Combine(tmpFolder,  Guid.NewGuid().ToString().Replace("-",""));
            List<PupilAndDocumentInfo> pupilList = new List<PupilAndDocumentInfo>();

            RadProgressContext progress = RadProgressContext.Current;

            try
            {
                // Placeholder values shown while extracting; the totals are replaced once the
                // pupil list is known.
                progress.PrimaryTotal = 1;
                progress.PrimaryValue = 1;
                progress.PrimaryPercent = 1;

                progress.SecondaryTotal = 3;
                progress.SecondaryValue = 0;
                progress.SecondaryPercent = 0;
                progress.CurrentOperationText = "Extracting .zip file";
                //Setup the file structure
                Directory.CreateDirectory(Folder);
                //Extract all the files from the uploaded zip
                //Upload file zip files have been encrypted to prevent users having access to them.
                string zipPassword = WebsiteUtils.tmpString(LEAEstab);
                // The if guards only the using block: an empty password skips extraction, so
                // files.info cannot exist in the new folder and the result becomes "Missing Info
                // file".
                if(zipPassword != "")
                using (ZipFile zip = ZipFile.Read(fileName))
                {
                    // The password must be set before ExtractAll so encrypted entries can be
                    // decrypted.
                    zip.Password = zipPassword;
                    zip.ExtractAll(Folder);
                }
                //Get the files.info containing all the info we need
                if (File.Exists(Folder + "\\" + "files.info"))
                {
                    progress.CurrentOperationText = "Getting student information from SIMS";
                    // Also returns the source and destination codes; the source code is what gets
                    // logged as the file's establishment detail.
                    pupilList = GetPupilsFromImportFile(Folder + "\\" + "files.info", out FileEstabDetail, out DestEstab);

                    // An empty or missing destination code fails the length test, so a manifest
                    // without a Destination block is rejected.
                    if (DestEstab.Length == 7 && DestEstab == LEAEstab)
                    {
                        //Lookup UPNS to check if student is at this school            
                        plug.Instance.LookupPupilIDs(ref pupilList); ;

                        // Pupil lookup fills PersonID, which stays 0 for anyone not found in this
                        // database; those pupils are skipped and not counted.
                        progress.PrimaryTotal = pupilList.Count;

                        foreach (PupilAndDocumentInfo pupil in pupilList)
                        {
                            //If there is a valid personID then student is in this DB

                            if (pupil.pupilInfo.PersonID != 0)
                            {
                                // A pupil with no documents skips the inner loop, so the
                                // percentage below never divides by zero.
                                int docTotal = pupil.documentList.Count;

                                progress.SecondaryTotal = docTotal;
                                ////Add documents to SIMS
                                progress.PrimaryValue = StudentCount + 1;

  
                                foreach (var doc in pupil.documentList)
                                {
                                    try
                                    {
                                        progress.CurrentOperationText = "Uploading documents to SIMS";
                                        // DocumentCount is the running total of successful
                                        // documents across all pupils, the same number logged in
                                        // finally.
                                        progress.SecondaryValue = DocumentCount;
                                        progress.SecondaryPercent = (DocumentCount * 100) / docTotal;
                                        //Rename file to include attachmentName
                                        string filenameWithId = Folder + "\\" + doc.ID.ToString();
                                        // GetFullPath resolves relative parts, so a name such as
                                        // "..\\a.pdf" ends outside Folder and the document is
                                        // skipped by the check below.
                                        string newName = Path.GetFullPath(Folder + "\\" + doc.AttachmentName);
                                        if (File.Exists(filenameWithId) && IsInsideFolder(Folder, newName))
                                        {
                                            // Renaming first means the document is added under its
                                            // attachment name rather than its numeric ID.
                                            File.Move(filenameWithId, newName);

                                            // Adds the file for this single person as a student,
                                            // replacing any existing summary, with the manifest's
                                            // type, status, note and summary.
                                            plug.Instance.AddDocuments(
                                                 new int[] { pupil.pupilInfo.PersonID },
                                                PersonType.Student, "PERSON", pupil.pupilInfo.PersonID,
                                              doc.DocumentType, doc.Note, doc.Summary,
                                              SummaryAppendOptions.Replace, doc.DocumentStatus, new string[] { newName });

                                            // Deleted once added; anything left is removed with
                                            // the folder in finally.
                                            File.Delete(newName);
                                            // The flag feeds the per-document detail that
                                            // LogResultDetail writes for the results grid.
                                            doc.ImportExportResult = true;

                                            //Set flag to show file uploaded was successfull
                                            DocumentCount++;
                                        }
                                    }
                                    catch
                                    {
                                        //This file will remain false
                                    }
                                }

                                // Counts pupils found in SIMS, whether or not any of their
                                // documents succeeded.
                                StudentCount++;
                                // Integer division, e.g. 2 of 3 pupils gives 66.
                                progress.PrimaryPercent = (StudentCount * 100) / pupilList.Count;
                            }
                        }
                        // "OK" means the import ran, not that every document succeeded;
                        // per-document outcomes are in the detail log.
                        result = "OK";

                    }
                    else
                    {
                        result = "Invalid LEA / Establishment Code";
                    }

                }
                else { result = "Missing Info file"; }
            }
            catch (Exception ex)
            {
                // The message is also shown to the user through the error grid in finally.
                result = "Error : " + ex.Message;
                WebsiteUtils.ErrorLog("StudentsImportScreen_ProcessImportFile - " + ex.Message + ex.InnerException);
            }
            finally
            {
                // Runs on every outcome, so each import attempt is logged once with whatever
                // counts were reached.
                string connStr = Application["connectionString"].ToString();
                // The returned ID links the detail rows to this summary record.
                int SimsScanImportExportID = WebsiteUtils.LogResult(Session["SIMSUserName"].ToString(), FileEstabDetail, ScanToSIMSEnums.ImportExportType.Import, fileName, result, StudentCount, DocumentCount, Session["SIMSDBFriendlyName"].ToString(), connStr);

                //Show result in gridview after import has completed
                if (result.Equals("OK"))
                { gridResults.DataSource = WebsiteUtils.LogResultDetail(SimsScanImportExportID, pupilList, connStr); }
                else
                {
                     // On failure the grid shows a single row in one blank-named column holding
                     // the result text.
                     DataTable ErrTab = new DataTable();
                    ErrTab.Columns.Add(" ");
                    ErrTab.Rows.Add(new string[] { result });
                    gridResults.DataSource = ErrTab;
                }
                // After binding, the extraction folder is removed recursively with any files that
                // were not moved and deleted.
                gridResults.DataBind();
                //Clean up folders
                System.IO.Directory.Delete(Folder, true);

                //Set progress bar to finish
                progress.PrimaryPercent = 100;
                //Signal to Ajax that the operation is complete
                progress.OperationComplete = true;
            }
        }

        /// <summary>
        /// Checks that fullPath lies under folder; fullPath must already be absolute. The trailing
        /// separator stops a sibling sharing the prefix from matching, e.g. root "C:\temp\abc\"
        /// does not match "C:\temp\abcd\x.pdf". Comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fullPath)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads a manifest whose root holds Destination and Source blocks, each with LEAEstab, and
        /// a Pupils block of Pupil elements carrying UPN, names, date of birth, gender and a
        /// Documents list. Unknown element names are ignored; a later duplicate overwrites an
        /// earlier value. On any exception, including a bad date or ID, it stops and returns the
        /// pupils completed so far, with the codes as far as they were read.
        /// </summary>
        private List<PupilAndDocumentInfo> GetPupilsFromImportFile(string fileName, out string SourceLEAEstab, out string DestLEAEstab)
        {
	         SourceLEAEstab = ""; DestLEAEstab = ""; 
            List<PupilAndDocumentInfo> pupilList = new List<PupilAndDocumentInfo>();
            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the manifest are not
                // fetched.
                xml.XmlResolver = null;
                if (File.Exists(fileName))
                {
                    xml.Load(fileName);

                    XmlNodeList nodesFiles = xml.DocumentElement.ChildNodes;

                    for (int i = 0; i < nodesFiles.Count; i++)
                    {
                        if (nodesFiles[i].Name == "Destination")
                        {
                            foreach (XmlNode node in nodesFiles[i].ChildNodes)
                            {
                                if (node.Name == "LEAEstab") { DestLEAEstab = node.InnerText; }
                            }
                        }

                        if (nodesFiles[i].Name == "Source")
                        {
                            foreach (XmlNode node in nodesFiles[i].ChildNodes)
                            {
                                if (node.Name == "LEAEstab") { SourceLEAEstab = node.InnerText; }
                            }
                        }

                        if (nodesFiles[i].Name == "Pupils")
                        {

                            XmlNodeList pupils = nodesFiles[i].ChildNodes;

                            for (int j = 0; j < pupils.Count; j++)
                            {
                                if (pupils[j].Name == "Pupil")
                                {

                                    PupilAndDocumentInfo student = new PupilAndDocumentInfo();

                                    foreach (XmlNode node in pupils[j].ChildNodes)
                                    {

                                        if (node.Name == "UPN") { student.pupilInfo.UPN = node.InnerText; }
                                        if (node.Name == "Surname") { student.pupilInfo.Surname = node.InnerText; }
                                        if (node.Name == "Forename") { student.pupilInfo.Forename = node.InnerText; }
                                        // Parsed with the server's current culture; an unparseable
                                        // date throws, and this pupil is not added.
                                        if (node.Name == "DateOfBirth") { student.pupilInfo.DateOfBirth = DateTime.Parse(node.InnerText); }
                                        if (node.Name == "Gender") { student.pupilInfo.Gender = node.InnerText; }


                                        if (node.Name == "Documents")
                                        {
                                            foreach (XmlNode doc in node.ChildNodes)
                                            {

                                                if (doc.Name == "Document")
                                                {

                                                    SimsDocument document = new SimsDocument();

                                                    foreach (XmlNode attribute in doc.ChildNodes)
                                                    {

                                                        if (attribute.Name == "Note") { document.Note = attribute.InnerText; }
                                                        if (attribute.Name == "Summary") { document.Summary = attribute.InnerText; }
                                                        // A non-numeric ID throws and ends the whole parse,
                                                        // as for dates.
                                                        if (attribute.Name == "ID") { document.ID = int.Parse(attribute.InnerText); }
                                                        if (attribute.Name == "DocumentType") { document.DocumentType = attribute.InnerText; }
                                                        if (attribute.Name == "DocumentStatus") { document.DocumentStatus = attribute.InnerText; }
                                                        if (attribute.Name == "AttachmentName") { document.AttachmentName = attribute.InnerText; }
                                                    }
                                                    student.documentList.Add(document);
                                                }
                                            }

                                        }

                                    }
                                    // Added even if it has no UPN or documents; the later lookup
                                    // decides whether it matches anyone.
                                    pupilList.Add(student);
                                }

                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return pupilList;
        }

        /// <summary>
        /// Queues a radalert dialog showing message once the client application loads, registered
        /// at most once per page under the key "MessageBox"; the handler removes itself so it fires
        /// only once.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String csname = "MessageBox";
                Type cstype = this.GetType();

                // Get a ClientScriptManager reference from the Page class.
                ClientScriptManager cs = Page.ClientScript;

                {

                    String cstext = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                    cs.RegisterStartupScript(typeof(Page), csname, cstext);
                }

            }

        }


        /// <summary>
        /// Saves each bulk upload into its own GUID folder, updates the progress captions and picks
        /// the zip or single-file path. tmpFolder is pointed at that folder so zip extraction lands
        /// inside it, and finally deletes the folder and everything extracted in it on every
        /// outcome.
        /// </summary>
        protected void BulkImport_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            string uploadDir = null;
            try
            {
                string FileName = Path.GetFileName(e.File.FileName);
                //Path to save uploaded files
                tmpFolder = Path.Combine(Server.MapPath("~/temp/"), Guid.NewGuid().ToString().Replace("-", "")) + "\\";
                uploadDir = tmpFolder;
                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
                string savedFileName = tmpFolder + FileName;
                e.File.SaveAs(savedFileName);
                //Set captions on progress bar
                RadProgressArea1.Localization.Uploaded = "Total Progress";
                RadProgressArea1.Localization.UploadedFiles = "Individual File Progress";
                RadProgressArea1.Localization.CurrentFileName = "Current action: ";
                RadProgressArea1.Localization.Total = "Total Files";

                // A zip is unpacked only when option 2 is selected; otherwise any file, a zip
                // included, is imported as one document.
                if(rbOption2.Checked && e.File.GetExtension().Equals(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    ProcessBulkImportZip(savedFileName);
                }
                else
                {
                    ProcessBulkImport(savedFileName);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:Bulk Import - " + ex.Message); 
            }
            finally
            {
                if (uploadDir != null && Directory.Exists(uploadDir))
                {
                    Directory.Delete(uploadDir, true);
                }
            }
        }

        /// <summary>
        /// Imports one saved file for the person identified by one field of its name: with
        /// separator "#" and field index 2, "Jane#Doe#1234#testUpload.pdf" yields "1234". A found
        /// person gets the document, indexing and a result row appended to
        /// Session["BulkImportResults"]; a missing field, an unmatched identifier or any exception
        /// adds the file name to Session["BulkImportFailedFiles"] and to labelFailed. An index
        /// beyond the number of fields throws and lands in that failure path.
        /// </summary>
        private void ProcessBulkImport(string filePath)
        {
            List<string> failedFilenames = new List<string>();
            try
            {
                bool FileIDisUPN = rbUPN.Checked;
                bool FileIDisAdmission = rbAdmission.Checked;
                bool FileIDisUPNAdmission = rbUPNAdmission.Checked;

                string separator = cmbSeparator.SelectedValue;
                string splitFilename = Path.GetFileNameWithoutExtension(filePath);
                string fieldvalue = "";
                // If the separator is absent, fieldvalue stays empty and the file is reported as
                // failed without any lookup.
                if (splitFilename.Contains(separator))
                {
                    fieldvalue = splitFilename.Split(new string[] { separator }, StringSplitOptions.None)[int.Parse(cmbFieldValue.SelectedValue)].Trim();
                }

                if (!string.IsNullOrEmpty(fieldvalue))
                {
                    string[] SimsUser = Session["SIMSUserName"].ToString().Split('\\');
                    if (SimsUser.Length == 2)
                    {
                        new Impersonator(SimsUser[1], SimsUser[0], Session["SIMSPassword"].ToString());
                    }

                    BulkImportResult bulkResult = new BulkImportResult();
                    List<BulkImportResult> bulkResults = new List<BulkImportResult>();

                    string docStatus = cmbDocStatus.SelectedValue;
                    string docType = cmbDocType.SelectedValue;
                
                    int PersonID = 0;

                    // "UPN/Admission" mode searches pre-admission applications: column 9 is
                    // compared ignoring case, column 0 gives the person ID and columns 2 and 1
                    // build the name.
                    if (FileIDisUPNAdmission)
                    {
                        //Get the students from the database
                        if (allApplicationsGlobal == null)
                        {
                            // Loaded once per request and reused for later lookups.
                            allApplicationsGlobal = plug.Instance.GetPreAdmissionStudents("","",-1,-1,-2,"*",-1,true);
                        }

                        foreach (DataRow pupil in allApplicationsGlobal.Rows)
                        {
                            //Name is suppose to be returned as firstname lastname but seems to be surname firstname 
                            string ID = pupil[9].ToString();

                            if (ID.Equals(fieldvalue, StringComparison.OrdinalIgnoreCase))
                            {
                                PersonID = int.Parse(pupil[0].ToString());
                                bulkResult.Name = pupil[2].ToString() + " " + pupil[1].ToString();
                                bulkResult.AdmissionNumber = "";
                                bulkResult.UPN = ID;
                                bulkResult.UploadedFile = Path.GetFileName(filePath);
                                bulkResult.PersonID = PersonID;
                                bulkResult.DocumentStatus = docStatus;
                                bulkResult.DocumentType = docType;
                                break;
                            }
                        }
                    }
                    else
                    {

                        //Get the students from the database
                        if (allPupilsGlobal.Count == 0)
                        {
                            // Loaded only when the cache is empty, so one request fetches the list
                            // at most once unless it comes back empty.
                            allPupilsGlobal = plug.Instance.GetStudentList();
                        }

                        foreach (PupilInformation pupil in allPupilsGlobal)
                        {

                            bool Foundpupil = false;

                            // Comparisons use ordinal, case-sensitive equality; if neither UPN nor
                            // Admission is selected no pupil matches and the file is reported as
                            // failed.
                            if (FileIDisUPN)
                            {
                                if (pupil.UPN.Equals(fieldvalue))
                                {
                                    Foundpupil = true;
                                }
                            }
                            else if (FileIDisAdmission)
                            {
                                if (pupil.AdmissionNumber.Equals(fieldvalue))
                                {
                                    Foundpupil = true;
                                }
                            }

                            if (Foundpupil)
                            {
                                PersonID = pupil.PersonID;
                                bulkResult.Name = pupil.Forename + " " + pupil.Surname;
                                bulkResult.AdmissionNumber = pupil.AdmissionNumber;
                                bulkResult.UPN = pupil.UPN;
                                bulkResult.UploadedFile = Path.GetFileName(filePath);
                                bulkResult.PersonID = PersonID;
                                bulkResult.DocumentStatus = docStatus;
                                bulkResult.DocumentType = docType;
                                break;
                            }
                        }
                    }

                    //Add document to the database
                    if (PersonID > 0)
                    {
                        // A blank summary falls back to the file name without its extension.
                        string summary = txtSummary.Text;
                        if (string.IsNullOrEmpty(summary))
                        {
                            summary = Path.GetFileNameWithoutExtension(filePath);
                        }
                        string note = txtNotes.Text;
                        // Unlike the manifest import, which passes the person ID here, this path
                        // passes -1.
                        string  addeduser = "PERSON";
                        int     addedSchool = -1;
                        PersonType personType = PersonType.Student;

                        if (FileIDisUPNAdmission)
                        {
                            personType = PersonType.PreAdmission;
                        }
                       

                        // Pre-admission mode stores the document against a pre-admission person
                        // instead of a student.
                        plug.Instance.AddDocuments(
                                           new int[] {PersonID},
                                          personType, addeduser, addedSchool,
                                         docType, note, summary,
                                            SummaryAppendOptions.Replace, docStatus, new string[] { filePath });

                        //Now do the indexing
                        IndexingUtils.IndexAddedDocument(plug, PersonID, personType, note, summary, Session["SIMSDBFriendlyName"].ToString());

                        // Results accumulate across uploads in the session until btnOkUpload_Click
                        // logs and clears them.
                        if (Session["BulkImportResults"] != null)
                        {
                            bulkResults = (List<BulkImportResult>)Session["BulkImportResults"];
                        }

                        bulkResults.Add(bulkResult);

                        // Rebinding shows every result collected so far in this batch, not just
                        // this file.
                        gridResults.DataSource = bulkResults;
                        gridResults.DataBind();

                        Session["BulkImportResults"] = bulkResults;

                    }
                    else
                    {
                        // The heading is written only when no failure list exists yet, i.e. for
                        // the batch's first failure; later names are appended beneath it.
                        if (Session["BulkImportFailedFiles"] != null)
                        { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                        else { labelFailed.Text = "<b>Failed Files (Last Import)</b><br/>"; }

                        string fileName = Path.GetFileName(filePath);
                        failedFilenames.Add(fileName);
                        labelFailed.Text += fileName + "<br/>";

                        Session["BulkImportFailedFiles"] = failedFilenames;
                    }
                }
                else
                {
                    if (Session["BulkImportFailedFiles"] != null)
                    { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                    else { labelFailed.Text = "<b>Failed Files (Last Import)</b><br/>"; }

                    string fileName = Path.GetFileName(filePath);
                    failedFilenames.Add(fileName);
                    labelFailed.Text += fileName + "<br/>";

                    Session["BulkImportFailedFiles"] = failedFilenames;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including an out-of-range field index or an AddDocuments failure,
                // marks the whole file as failed.
                WebsiteUtils.ErrorLog("StudentsImportScreen:ProcessBulkImport - " + ex.Message);
                //Add the filename to failed list
                if (Session["BulkImportFailedFiles"] != null)
                { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                else { labelFailed.Text = "<b>Failed Files (Last Import)</b><br/>"; }

                string fileName = Path.GetFileName(filePath);
                failedFilenames.Add(fileName);
                labelFailed.Text += fileName + "<br/>";

                Session["BulkImportFailedFiles"] = failedFilenames;
            }
        }

        /// <summary>
        /// Extracts only entries whose resolved path stays inside a fresh extraction folder, then
        /// walks the top-level folders. A top-level folder with subfolders has each subfolder
        /// uploaded and its own files ignored; one without subfolders is uploaded itself. Files in
        /// the zip root and folders deeper than two levels are never uploaded.
        /// </summary>
        private void ProcessBulkImportZip(string fileName)
        {
            try
            {
               //Extract files into the folder
                string extractionDir = Path.Combine(tmpFolder, Guid.NewGuid().ToString().Replace("-", ""));
                // tmpFolder is the per-upload folder here, so this directory is deleted with it by
                // BulkImport_FileUploaded.
                Directory.CreateDirectory(extractionDir);

                using (ZipFile zip = ZipFile.Read(fileName))
                {
                    //This should work and will lose any files in the root of the zip
                    foreach (ZipEntry entry in zip)
                    {
                        // Each target path is resolved before extracting, so an entry name that
                        // climbs out with ".." is skipped.
                        if (IsInsideFolder(extractionDir, Path.GetFullPath(Path.Combine(extractionDir, entry.FileName))))
                        {
                            entry.Extract(extractionDir);
                        }
                    }
                }

                //This works for zip files with sub folders
                foreach (string dir in Directory.GetDirectories(extractionDir))
                {

                    // e.g. "Class1/Jane#Doe#1234#Reports/a.pdf" uploads the inner folder, while
                    // "Jane#Doe#1234#Reports/a.pdf" uploads the top folder directly.
                    string[] dirs = Directory.GetDirectories(dir);

                    if (dirs.Length > 0)
                    {
                        foreach (string subDir in dirs)
                        {
                            UploadFilesInsideDirectory(subDir);
                        }
                    }
                    else // no subdirectory, just files
                    {
                        UploadFilesInsideDirectory(dir);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:ProcessBulkImportZip - " + ex.Message); 
            }
        }

        /// <summary>
        /// Takes the person identifier from the folder's own name and adds every file directly
        /// inside it as a separate document for that person, with one result row per file. An
        /// unreadable name, no match or an exception records the folder name, not file names, as
        /// failed under a "Failed Folders" heading.
        /// </summary>
        private void UploadFilesInsideDirectory(string directoryPath)
        {
            
            List<string> failedFilenames = new List<string>();

            try
            {
                string separator = cmbSeparator.SelectedValue;
                string fieldvalue = "";
                string folderName = Path.GetFileName(directoryPath);
                if (folderName.Contains(separator))
                {
                    fieldvalue = folderName.Split(new string[] { separator }, StringSplitOptions.None)[int.Parse(cmbFieldValue.SelectedValue)].Trim();
                }

                bool FileIDisUPN = rbUPN.Checked;
                bool FileIDisAdmission = rbAdmission.Checked;
                bool FileIDisUPNAdmission = rbUPNAdmission.Checked;

                if (!string.IsNullOrEmpty(fieldvalue))
                {
                    string[] SimsUser = Session["SIMSUserName"].ToString().Split('\\');
                    if (SimsUser.Length == 2)
                    {
                        new Impersonator(SimsUser[1], SimsUser[0], Session["SIMSPassword"].ToString());
                    }

                    BulkImportResult bulkResult = new BulkImportResult();
                    List<BulkImportResult> bulkResults = new List<BulkImportResult>();

                    // The existing batch list is loaded before the loop so each file's result is
                    // appended to it.
                    if (Session["BulkImportResults"] != null)
                    {
                        bulkResults = (List<BulkImportResult>)Session["BulkImportResults"];
                    }

                    string docStatus = cmbDocStatus.SelectedValue;
                    string docType = cmbDocType.SelectedValue;

                    int PersonID = 0;

                    if (FileIDisUPNAdmission)
                    {
                        //Get the students from the database
                        if (allApplicationsGlobal == null)
                        {
                            // Same call as the single-file path; the cached table is shared by all
                            // folders in the request.
                            allApplicationsGlobal = plug.Instance.GetPreAdmissionStudents("", "", -1, -1, -2, "*", -1, true);
                        }

                        foreach (DataRow pupil in allApplicationsGlobal.Rows)
                        {
                            //Name is suppose to be returned as firstname lastname but seems to be surname firstname 
                            string ID = pupil[9].ToString();

                            if (ID.Equals(fieldvalue, StringComparison.OrdinalIgnoreCase))
                            {
                                PersonID = int.Parse(pupil[0].ToString());
                                bulkResult.Name = pupil[2].ToString() + " " + pupil[1].ToString();
                                bulkResult.AdmissionNumber = "";
                                bulkResult.UPN = ID;
                                break;
                            }
                        }
                    }
                    else
                    {
                        //Get the students from the database
                        if (allPupilsGlobal.Count == 0)
                        {
                            allPupilsGlobal = plug.Instance.GetStudentList();
                        }

                        foreach (PupilInformation pupil in allPupilsGlobal)
                        {

                            bool Foundpupil = false;

                            if (FileIDisUPN)
                            {
                                if (pupil.UPN.Equals(fieldvalue))
                                {
                                    Foundpupil = true;
                                }
                            }
                            else if (FileIDisAdmission)
                            {
                                if (pupil.AdmissionNumber.Equals(fieldvalue))
                                {
                                    Foundpupil = true;
                                }
                            }

                            if (Foundpupil)
                            {
                                PersonID = pupil.PersonID;
                                bulkResult.Name = pupil.Forename + " " + pupil.Surname;
                                bulkResult.AdmissionNumber = pupil.AdmissionNumber;
                                bulkResult.UPN = pupil.UPN;
                                break;
                            }
                        }
                    }

                    //Add document to the database
                    if (PersonID > 0)
                    {
                        // Unlike the single-file path, a blank summary is replaced per file below.
                        string summary = txtSummary.Text;
                        
                        string note = txtNotes.Text;
                        string addeduser = "PERSON";
                        int addedSchool = -1;

                        PersonType personType = PersonType.Student;

                        if (FileIDisUPNAdmission)
                        {
                            personType = PersonType.PreAdmission;
                        }
                        

                        // Only files directly in this folder are added; nested folders are not
                        // searched.
                        foreach (string file in Directory.GetFiles(directoryPath))
                        {
                            // e.g. with an empty summary box, "report.pdf" is stored with summary
                            // "report".
                            string fileSummary = summary;
                            if (string.IsNullOrEmpty(summary))
                            {
                                fileSummary = Path.GetFileNameWithoutExtension(file);
                            }
                            
                            // A fresh row per file copies the person details found for the folder,
                            // since one folder can produce several rows.
                            BulkImportResult fileResult = new BulkImportResult();
                            fileResult.Name = bulkResult.Name;
                            fileResult.AdmissionNumber = bulkResult.AdmissionNumber;
                            fileResult.UPN = bulkResult.UPN;
                            fileResult.PersonID = PersonID;
                            fileResult.DocumentStatus = docStatus;
                            fileResult.DocumentType = docType;
                            fileResult.UploadedFile = Path.GetFileName(file);

                            plug.Instance.AddDocuments(
                                                        new int[] { PersonID },
                                                        personType, addeduser, addedSchool,
                                                        docType, note, fileSummary,
                                                        SummaryAppendOptions.Replace, docStatus, new string[] { file });

                            //Now do the indexing
                            IndexingUtils.IndexAddedDocument(plug, PersonID, personType, note, fileSummary, Session["SIMSDBFriendlyName"].ToString());
                            // Each added file counts as one document in the batch total logged
                            // later.
                            bulkResults.Add(fileResult);
                        }

                        // Grid and session are updated once after all files in the folder.
                        gridResults.DataSource = bulkResults;
                        gridResults.DataBind();
                        Session["BulkImportResults"] = bulkResults;

                    }
                    else
                    {
                        if (Session["BulkImportFailedFiles"] != null)
                        { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                        else { labelFailed.Text = "<b>Failed Folders (Last Import)</b><br/>"; }

                        DirectoryInfo di = new DirectoryInfo(directoryPath);
                        string dirName = di.Name;
                        failedFilenames.Add(dirName);
                        labelFailed.Text += dirName + "<br/>";

                        Session["BulkImportFailedFiles"] = failedFilenames;
                    }
                }
                else
                {
                    if (Session["BulkImportFailedFiles"] != null)
                    { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                    else { labelFailed.Text = "<b>Failed Folders (Last Import)</b><br/>"; }

                    DirectoryInfo di = new DirectoryInfo(directoryPath);
                    string dirName = di.Name;
                    failedFilenames.Add(dirName);
                    labelFailed.Text += dirName + "<br/>";

                    Session["BulkImportFailedFiles"] = failedFilenames;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:UploadFilesInsideDirectory - " + ex.Message);

                if (Session["BulkImportFailedFiles"] != null)
                { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                else { labelFailed.Text = "<b>Failed Folders (Last Import)</b><br/>"; }

                DirectoryInfo di = new DirectoryInfo(directoryPath);
                string dirName = di.Name;
                failedFilenames.Add(dirName);
                labelFailed.Text += dirName + "<br/>";

                Session["BulkImportFailedFiles"] = failedFilenames;
            }
        }

        /// <summary>
        /// Closes a bulk batch: logs one summary record with the number of distinct people and the
        /// number of documents, then detail rows for successes and failures, and clears both
        /// session lists so the next upload starts a new batch. Outcome is "OK" only when a results
        /// list exists, e.g. 3 files for 2 people logs pupil count 2 and document count 3.
        /// </summary>
        protected void btnOkUpload_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> failedFilenames = new List<string>();
                List<BulkImportResult> bulkResults = new List<BulkImportResult>();
                string Outcome = "Failed";
                string connStr = Application["connectionString"].ToString();
               
                int pupilCount = 0;
                if (Session["BulkImportResults"] != null)
                {
                    bulkResults = (List<BulkImportResult>)Session["BulkImportResults"];
                    // Distinct person IDs, so several documents for one person count once.
                    pupilCount = bulkResults.Select(r => r.PersonID).Distinct().ToList().Count;
                    Outcome = "OK";
                }

                // With no failures the failure label is cleared.
                if (Session["BulkImportFailedFiles"] != null)
                { failedFilenames = (List<string>)Session["BulkImportFailedFiles"]; }
                else { labelFailed.Text = ""; }

                int simsScanImportExportID = WebsiteUtils.LogResult(Session["SIMSUserName"].ToString(), "", ScanToSIMSEnums.ImportExportType.BulkImport,"",Outcome , pupilCount, bulkResults.Count, Session["SIMSDBFriendlyName"].ToString(), connStr);
                WebsiteUtils.LogBulkImportDetail(simsScanImportExportID, bulkResults, failedFilenames, connStr);
               
                Session["BulkImportResults"] = null;
                Session["BulkImportFailedFiles"] = null;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:btnOkUpload_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Lists each non-alphanumeric character of the file name, excluding the extension, once in
        /// the order first seen, formatted as the character, "X" and the character again, or "
        /// XSpace" for a space. e.g. "Jane#Doe 1234.pdf" yields "#X#" and " XSpace". Errors are
        /// logged and the entries found so far are returned.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] FindSeparators(string fileName)
        {

            List<string> found = new List<string>();
            try
            {
                List<string> temp = new List<string>();
                int i = 0;
                foreach (char ch in Path.GetFileNameWithoutExtension(fileName).ToCharArray())
                {
                    if (!char.IsLetterOrDigit(ch))
                    {
                        if (ch == ' ')
                        {
                            if (!temp.Contains("Space"))
                            {
                                found.Add(" XSpace");
                                temp.Add("Space");
                                i++;
                            }
                        }
                        else if (!temp.Contains(ch.ToString()))
                        {
                            found.Add(ch.ToString() + "X" + ch.ToString());
                            temp.Add(ch.ToString());
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:FindSeparators - " + ex.Message);
            }

            return found.ToArray();
        }

        /// <summary>
        /// Splits the name without its extension on separator and returns each field as its index,
        /// "^#^" and the field text, e.g. "#" and "Jane#Doe#1234#testUpload.pdf" give "0^#^Jane"
        /// through "3^#^testUpload". The index is the same position that the bulk import methods
        /// read with int.Parse from cmbFieldValue.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] GetFieldValues(string separator, string fileName)
        {
            List<string> found = new List<string>();
            try
            {
                // Empty fields are kept, so adjacent separators still give positions matching the
                // import methods' split.
                string[] fields = Path.GetFileNameWithoutExtension(fileName).Split(new string[] { separator }, StringSplitOptions.None);

                int i = 0;
                foreach (string Name in fields)
                {
                    found.Add(i.ToString() + "^#^" + Name);
                    i++;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsImportScreen:GetFieldValues - " + ex.Message);
            }
            return found.ToArray();
        }
    }
}
