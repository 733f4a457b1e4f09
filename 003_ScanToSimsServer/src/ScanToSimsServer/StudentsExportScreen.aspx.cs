/*
 * Takes an uploaded CTF-style XML file, reads its header school codes and pupil list, and exports
 * each matched pupil's documents through the plugin held in session, but only when the file's
 * source code equals the code the plugin reports. Documents go into a fresh work folder in the
 * temp directory, either flat with a files.info XML (DRADANOR mode) or one subfolder per pupil
 * with a files.xml. That folder is zipped with AES-256 under a password, and the browser is sent
 * to the zip's URL. A result is then logged and shown in the grid, and the work folder and upload
 * are removed. Page_Load must set the plugin field before the upload event runs, and the Telerik
 * progress context is updated throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Telerik.Web.UI;

namespace ScanToSimsServer
{
    public partial class StudentsExportScreen : System.Web.UI.Page
    {
        #region Page Load/Init
        /// <summary>
        /// Set from session in Page_Load on each request that is not redirected; the page instance
        /// is new per request, so it is null whenever that assignment did not run.
        /// </summary>
        GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug;
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Runs at PreRender, after Load and the postback events, so the menu reflects the
            // access list as it stands at the end of the request.
            Master.BuildMenu((Dictionary<string, string>)Session["ImportExportAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing session value throws here; the catch below only logs it, so the page
                // still renders without redirecting and without setting the plugin.
                if (!Boolean.Parse(Session["SIMSActive"].ToString()))
                {
                    // Passing false does not end the response at once, so the rest of the page
                    // lifecycle still runs after the redirect is queued.
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    if (!IsPostBack)
                    {
                        // ProgressIndicators is a flags value; each &= ~flag clears one indicator
                        // and keeps the rest, so only the remaining indicators are shown.
                        RadProgressArea1.ProgressIndicators &= ~Telerik.Web.UI.Upload.ProgressIndicators.SelectedFilesCount;
                        RadProgressArea1.ProgressIndicators &= ~Telerik.Web.UI.Upload.ProgressIndicators.TimeElapsed;
                        RadProgressArea1.ProgressIndicators &= ~Telerik.Web.UI.Upload.ProgressIndicators.TimeEstimated;
                        RadProgressArea1.ProgressIndicators &= ~Telerik.Web.UI.Upload.ProgressIndicators.TransferSpeed;
                        RadProgressArea1.ProgressIndicators &= ~Telerik.Web.UI.Upload.ProgressIndicators.FilesCount;
                        
                    }
                    // The progress labels are set on every request, postbacks included, not just
                    // on the first load.
                    RadProgressArea1.Localization.Uploaded = "Total Progress";
                    RadProgressArea1.Localization.UploadedFiles = "Individual Student Progress";
                    RadProgressArea1.Localization.CurrentFileName = "Current action: ";
                    RadProgressArea1.Localization.Total = "Total Students";
                    Title = Application["TabText"].ToString();
                    // The cast fails if the session holds something else; that exception is caught
                    // and logged like the others.
                    plug = (GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin)Session["Plugin"];
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen_PageLoad - " + ex.Message);
            }
        }

        #endregion



        #region Export

        /// <summary>
        /// Saves the upload into ~/temp under its own file name, then picks the export layout from
        /// the radio list: index 0 gives the flat DRADANOR zip and index 1 gives per-pupil folders.
        /// Any other index saves the file but exports nothing.
        /// </summary>
        protected  void RadAsyncUpload1_FileUploaded(object sender, FileUploadedEventArgs e)
        {
            try
            {
                string[] split_username = Session["SIMSUserName"].ToString().Split('\\');
                if (split_username.Length == 2)
                {
                    //Impersonate SDM user (so that SDM security settings are taken into account when attachments are copied)
                    Impersonator imp = new Impersonator(split_username[1], split_username[0], Session["SIMSPassword"].ToString());

                }

                // The plugin's two codes are joined as strings, for example "123" + "4567" gives
                // "1234567". ProcessCTFFile compares this with the SourceSchool LEA+Estab read
                // from the file.
                LEAEstab = plug.Instance.ReturnLeaNumber() + plug.Instance.ReturnSchoolNumber();

                // GetFileName drops any client-side path, so only the bare name is joined to the
                // temp folder.
                string filename = Path.GetFileName(e.File.FileName);
                // The path is joined by plain string concatenation below, so it must end in a
                // separator. The zip is later written into this same folder, which is what lets
                // the "temp/" download link resolve.
                tmpFolder = Server.MapPath("~/temp/");

                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }
                string fileNameWithPath = tmpFolder + filename;
                e.File.SaveAs(fileNameWithPath);
                if (rbZipType.SelectedIndex == 0)
                {
                    ProcessCTFFile(fileNameWithPath, true);
                }
                else if (rbZipType.SelectedIndex == 1)
                {
                    ProcessCTFFile(fileNameWithPath, false);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsExportScreen:Exprt Documents - " + ex.Message);
            }
        }


        /// <summary>
        /// Replaced with the mapped temp folder by the upload handler before ProcessCTFFile reads
        /// it.
        /// </summary>
        private string tmpFolder = "c:\\";
        /// <summary>
        /// Filled per upload from the plugin's LEA and school numbers.
        /// </summary>
        private string LEAEstab = "";
        /// <summary>
        /// Parses the file, checks the school code, extracts and zips the documents, and builds a
        /// Result string: "OK", "No documents found", "Invalid LEA / Establishment Code", "Error
        /// encrypting file" or "Error : " plus the exception message. The finally block logs that
        /// result, binds the grid, deletes the work files and marks the progress as complete,
        /// whichever path was taken.
        /// </summary>
        private void ProcessCTFFile(string fileName, bool isDRADANORZip)
        {
            string SourceLEAEstab = "";
            string establishmentName = "";
            int pupilsFound = 0;
            int documentCount = 0;
            string Result = "";
            // A GUID with its dashes removed gives each run its own 32-character folder name, so
            // exports running at the same time do not share a folder.
            string exportFolder = Path.Combine(tmpFolder, Guid.NewGuid().ToString().Replace("-", ""));
            Directory.CreateDirectory(exportFolder);

            List<SimsBridgeInterface.PupilAndDocumentInfo> pupilsWithDocuments = new List<SimsBridgeInterface.PupilAndDocumentInfo>();
            
            var progress = RadProgressContext.Current;
            

            try
            {
                // The folder has only just been created, so this loop normally finds nothing to
                // delete.
                foreach (string existingFile in Directory.GetFiles(exportFolder))
                {
                    File.Delete(existingFile);
                }
                // Parse errors are swallowed inside this call, so a malformed file gives an empty
                // or partial list and blank codes rather than an exception. The destination code
                // comes back in establishmentName.
                List<SimsBridgeInterface.PupilInformation> studentsToExport = GetPupilsFromCTFFile(fileName, out SourceLEAEstab, out establishmentName);

                // The primary counter tracks pupils; the secondary counter tracks three steps per
                // pupil: extract, collect and done.
                progress.PrimaryTotal = studentsToExport.Count;
                progress.PrimaryValue = 1;
                progress.PrimaryPercent = 1;
                
                progress.SecondaryTotal = 3;
                progress.SecondaryValue = 0;
                progress.SecondaryPercent = 0;

                if (LEAEstab == SourceLEAEstab)
                {
                    progress.CurrentOperationText = "Getting student information from SIMS";
                    // Fills in PersonID on each entry by reference; entries left with a PersonID
                    // of 0 are skipped by the check below.
                    plug.Instance.LookupPupilIDs(ref studentsToExport);
                    foreach (SimsBridgeInterface.PupilInformation p in studentsToExport)
                    {
                        if (p.PersonID != 0)
                        {
                            // Counts matched pupils, including those that end up with no
                            // documents; this count drives the primary progress and goes into the
                            // log.
                            pupilsFound++;
                            progress.CurrentOperationText = "Extracting documents from SIMS";
                            progress.SecondaryValue = 1;
                            progress.SecondaryPercent = 30;
                            progress.PrimaryValue = pupilsFound;
                            List<SimsBridgeInterface.SimsDocument> availableDocs;
                            // The checkboxes are OR'd into one flag set, for example Confidential
                            // and Note ticked gives Confidential | IncludeNote.
                            SimsBridgeInterface.DocumentExportFlags flags = SimsBridgeInterface.DocumentExportFlags.None;
                            if (cbConfidential.Checked)
                            {
                                flags |= SimsBridgeInterface.DocumentExportFlags.Confidential;
                            }
                            if (cbMedical.Checked)
                            {
                                flags |= SimsBridgeInterface.DocumentExportFlags.MedicalEducation;
                            }
                            if (cbSEN.Checked)
                            {
                                flags |= SimsBridgeInterface.DocumentExportFlags.SENStatement;
                            }
                            if (cbSummary.Checked)
                            {
                                flags |= SimsBridgeInterface.DocumentExportFlags.IncludeSummary;
                            }
                            if (cbNote.Checked)
                            {
                                flags |= SimsBridgeInterface.DocumentExportFlags.IncludeNote;
                            }

                            //Export documents to a folder

                            if (isDRADANORZip)
                            {
                                //One folder with all files (use special DRADANOR XML file to store info about documents)
                                plug.Instance.ExtractAllStudentDocsWithInfo(p.PersonID, exportFolder, flags, true, out availableDocs);
                            }
                            else
                            {
                                //Standard ZIP file with a folder for each student (XML file will store this information)
                                string studentExportFolder = Path.Combine(exportFolder, PupilFolderName(p));
                                // The subfolder name comes from PupilFolderName, the same call
                                // CreateInfoFileStandardZip makes, so the paths in the XML match
                                // the folders in the zip.
                                Directory.CreateDirectory(studentExportFolder);
                                plug.Instance.ExtractAllStudentDocsWithInfo(p.PersonID, studentExportFolder, flags, false, out availableDocs);
                            }
                            progress.SecondaryValue = 2;
                            progress.SecondaryPercent = 70;

                            // Pupils with no documents are counted as found but are left out of
                            // the info file, the result detail and documentCount.
                            if (availableDocs.Count > 0)
                            {
                                SimsBridgeInterface.PupilAndDocumentInfo pd = new SimsBridgeInterface.PupilAndDocumentInfo();
                                pd.pupilInfo = p;
                                pd.documentList.AddRange(availableDocs);
                                pupilsWithDocuments.Add(pd);
                                documentCount += availableDocs.Count;
                            }
                            progress.SecondaryValue = 3;
                            progress.SecondaryPercent = 100;
                            // Scales pupil progress to 0–80 and keeps the last 20 for zipping; for
                            // example, 3 matched out of 10 in the file gives (3/10)*80 = 24.
                            // Unmatched pupils lower the ratio, so the value may never reach 80
                            // before the zip step sets it.
                            progress.PrimaryPercent =(int) (((double)pupilsFound / (double)studentsToExport.Count) * 80);
                        }
                    }
                    //CREATE ZIP
                    if (pupilsWithDocuments.Count > 0)
                    {
                        // The zip step starts at 80, whatever percentage the loop reached.
                        progress.PrimaryPercent = 80;
                        progress.CurrentOperationText = "Creating .zip file";

                        string pw = "";
                        if (isDRADANORZip)
                        {
                            //Create info file with pupil and document details
                            CreateInfoFile(exportFolder, pupilsWithDocuments, SourceLEAEstab, establishmentName);
                            // In DRADANOR mode the password is derived from the destination code
                            // read from the file, not entered by the user.
                            pw = WebsiteUtils.tmpString(establishmentName);
                        }
                        else
                        {
                            //Create info file with pupil and document details
                            CreateInfoFileStandardZip(exportFolder, pupilsWithDocuments);
                            // In standard mode the password is whatever was typed; the
                            // confirmation box is not read here.
                            pw = txtZipPassword.Text;
                        }

                    
                        //Create zip 
                        string zipFile = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + "_documents.zip";
                        // The zip goes beside the upload as <upload name>_documents.zip, for
                        // example pupils.xml becomes pupils_documents.zip. An empty password skips
                        // zipping and sets the encryption error result.
                        if (pw != "")
                        {
                            using (var zipFileFileToCreate = new Ionic.Zip.ZipFile())
                            {
                                zipFileFileToCreate.Password = pw;
                                zipFileFileToCreate.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                                // Adds the whole work folder, including the info file written just
                                // above and any per-pupil subfolders.
                                zipFileFileToCreate.AddDirectory(exportFolder);
                                zipFileFileToCreate.Save(zipFile);
                            }
                            Result = "OK";

                            FileInfo fi = new FileInfo(zipFile);
                            if (fi.Exists)
                            {
                                // The download URL is the current page URL with the page name
                                // replaced by temp/<zip name>. The AJAX panel runs the script when
                                // its response arrives, which starts the download.
                                string link1 = Request.Url.AbsoluteUri.Replace("StudentsExportScreen.aspx", "temp/" + fi.Name);
                                RadAjaxPanel1.ResponseScripts.Add(string.Format("window.location.href = \"{0}\"", link1));
                            }
                        }
                        else
                        {
                            Result = "Error encrypting file";
                        }
                    }
                    else
                    {
                        Result = "No documents found";
                    }
                }
                else
                {
                    Result = "Invalid LEA / Establishment Code";
                }
            }
            catch (Exception ex)
            {
                Result = "Error : " + ex.Message;
                // The null-conditional adds the inner exception text only when there is one;
                // otherwise nothing is appended.
                WebsiteUtils.ErrorLog("StudentsExportScreen_ProcessCTFFile - " + ex.Message + ex.InnerException?.ToString());
            }
            finally
            {
                // The finally block runs after success, a handled result or a caught exception, so
                // every attempt is logged.
                string newConnstring = Application["connectionString"].ToString();
                // establishmentName holds the destination code from the file here, or stays blank
                // if parsing failed before the header was read.
                int logID = WebsiteUtils.LogResult(Session["SIMSUserName"].ToString(), establishmentName, ScanToSIMSEnums.ImportExportType.Export, fileName, Result, pupilsFound, documentCount, Session["SIMSDBFriendlyName"].ToString(), newConnstring);
                if (Result.Equals("OK"))
                {
                    // On success the grid shows detail rows built from the log entry and the
                    // pupils that had documents.
                    gridResults.DataSource = WebsiteUtils.LogResultDetail(logID, pupilsWithDocuments, newConnstring);
                }
                else
                {
                    // Any other result is shown as a single row in a one-column table whose header
                    // is a space, so only the message is visible.
                    DataTable errDT = new DataTable();
                    errDT.Columns.Add(" ");
                    errDT.Rows.Add(new string[] { Result });
                    gridResults.DataSource = errDT;
                }
                gridResults.DataBind();
                //Tidy up work folder
                try
                {
                    // Removes the work folder and the uploaded file and ignores any failure; the
                    // zip stays in temp so the download link still works.
                    Directory.Delete(exportFolder, true);
                    File.Delete(fileName);
                }
                catch { }

             
                // Progress is marked complete on error paths too, so the progress area closes in
                // every case.
                progress.PrimaryPercent = 100;
                progress.CurrentOperationText = "Downloading .zip file";
                progress.OperationComplete = true;
            }
        }



        /// <summary>
        /// Writes files.info into the root of the work folder before zipping, so it ships inside
        /// the archive. It holds the destination and source codes, then each pupil with their
        /// documents; callers pass the destination code as DestLEAEstab.
        /// </summary>
        private void CreateInfoFile(string exportFolder, List<SimsBridgeInterface.PupilAndDocumentInfo> pupilsWithDocuments, string SourceLEAEstab, string DestLEAEstab)
        {

            // A null encoding makes XmlTextWriter write UTF-8; no XML declaration is written
            // because WriteStartDocument is never called.
            XmlTextWriter xmlDoc = new XmlTextWriter(exportFolder + "\\files.info", null);
            xmlDoc.Formatting = Formatting.Indented;
            xmlDoc.WriteStartElement("DRADANORDocumentExport");
            {
                xmlDoc.WriteStartElement("Destination");
                xmlDoc.WriteElementString("LEAEstab", DestLEAEstab);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("Source");
                xmlDoc.WriteElementString("LEAEstab", SourceLEAEstab);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("Pupils");
                foreach (SimsBridgeInterface.PupilAndDocumentInfo p in pupilsWithDocuments)
                {
                    xmlDoc.WriteStartElement("Pupil");
                    xmlDoc.WriteElementString("UPN", p.pupilInfo.UPN);
                    xmlDoc.WriteElementString("Surname", p.pupilInfo.Surname);
                    xmlDoc.WriteElementString("Forename", p.pupilInfo.Forename);
                    // DateTime.ToString uses the server's current culture, so the date format in
                    // the file follows the server's settings.
                    xmlDoc.WriteElementString("DateOfBirth", p.pupilInfo.DateOfBirth.ToString());
                    xmlDoc.WriteElementString("Gender", p.pupilInfo.Gender);

                    xmlDoc.WriteStartElement("Documents");
                    foreach (SimsBridgeInterface.SimsDocument doc in p.documentList)
                    {
                        xmlDoc.WriteStartElement("Document");
                        xmlDoc.WriteElementString("Note", doc.Note);
                        xmlDoc.WriteElementString("Summary", doc.Summary);
                        xmlDoc.WriteElementString("ID", doc.ID.ToString());
                        xmlDoc.WriteElementString("DocumentType", doc.DocumentType);
                        xmlDoc.WriteElementString("DocumentStatus", doc.DocumentStatus);
                        xmlDoc.WriteElementString("AttachmentName", doc.AttachmentName);
                        xmlDoc.WriteEndElement();
                    }


                    // The first call closes Documents and the second closes Pupil.
                    xmlDoc.WriteEndElement();
                    xmlDoc.WriteEndElement();
                }
                xmlDoc.WriteEndElement();
            }

            // Closes the root element; Close then flushes the writer and releases the file.
            xmlDoc.WriteFullEndElement();
            // Write the XML to file and close the writer
            xmlDoc.Close();
        }


        /// <summary>
        /// Same pupil and document layout as CreateInfoFile, but written as files.xml with no
        /// Destination or Source blocks. Each document also gets its path inside the zip.
        /// </summary>
        private void CreateInfoFileStandardZip(string exportFolder, List<SimsBridgeInterface.PupilAndDocumentInfo> pupilsWithDocuments)
        {

            XmlTextWriter xmlDoc = new XmlTextWriter(exportFolder + "\\files.xml", null);
            xmlDoc.Formatting = Formatting.Indented;
            xmlDoc.WriteStartElement("DRADANORDocumentExport");
            {
                xmlDoc.WriteStartElement("Pupils");
                foreach (SimsBridgeInterface.PupilAndDocumentInfo p in pupilsWithDocuments)
                {
                    xmlDoc.WriteStartElement("Pupil");
                    xmlDoc.WriteElementString("UPN", p.pupilInfo.UPN);
                    xmlDoc.WriteElementString("Surname", p.pupilInfo.Surname);
                    xmlDoc.WriteElementString("Forename", p.pupilInfo.Forename);
                    xmlDoc.WriteElementString("DateOfBirth", p.pupilInfo.DateOfBirth.ToString());
                    xmlDoc.WriteElementString("Gender", p.pupilInfo.Gender);

                    xmlDoc.WriteStartElement("Documents");
                    foreach (SimsBridgeInterface.SimsDocument doc in p.documentList)
                    {
                        xmlDoc.WriteStartElement("Document");
                        xmlDoc.WriteElementString("Note", doc.Note);
                        xmlDoc.WriteElementString("Summary", doc.Summary);
                        xmlDoc.WriteElementString("ID", doc.ID.ToString());
                        xmlDoc.WriteElementString("DocumentType", doc.DocumentType);
                        xmlDoc.WriteElementString("DocumentStatus", doc.DocumentStatus);
                        xmlDoc.WriteElementString("AttachmentName", doc.AttachmentName);
                        string pupilFolder = PupilFolderName(p.pupilInfo);
                        // Combines PupilFolderName with the attachment name, for example
                        // Smith_Ann_05032010_42\report.pdf, which matches the per-pupil subfolder
                        // made during extraction.
                        xmlDoc.WriteElementString("FileNameWithInZip", Path.Combine(pupilFolder,  doc.AttachmentName));
                        xmlDoc.WriteEndElement();
                    }


                    xmlDoc.WriteEndElement();
                    xmlDoc.WriteEndElement();
                }
                xmlDoc.WriteEndElement();
            }

            xmlDoc.WriteFullEndElement();
            // Write the XML to file and close the writer
            xmlDoc.Close();
        }


        /// <summary>
        /// Builds surname_forename_date_personid, with slashes removed from the culture's short
        /// date. For example, Smith, Ann, born 5 March 2010 under a dd/MM/yyyy culture with
        /// PersonID 42 gives Smith_Ann_05032010_42. Any character not allowed in file names is then
        /// replaced with '_'.
        /// </summary>
        private static string PupilFolderName(SimsBridgeInterface.PupilInformation p)
        {
            string name = p.Surname + "_" + p.Forename + "_" + p.DateOfBirth.ToShortDateString().Replace("/", "") + "_" + p.PersonID.ToString();
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }


        /// <summary>
        /// Walks the root's direct children: Header gives the DestSchool and SourceSchool codes,
        /// and CTFpupilData gives one PupilInformation per Pupil element. The LEA and Estab locals
        /// are shared by both school blocks, so a code missing from the later block keeps the value
        /// read from the earlier one.
        /// </summary>
        private List<SimsBridgeInterface.PupilInformation> GetPupilsFromCTFFile(string fileName, out string SourceLEAEstab, out string DestLEAEstab)
        {
            DestLEAEstab = "";
            SourceLEAEstab = "";
            string Lea = "";
            string Estab = "";
            List<SimsBridgeInterface.PupilInformation> studentsToExport = new List<SimsBridgeInterface.PupilInformation>();

            try
            {

                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched while loading.
                doc.XmlResolver = null;
                // A missing file returns an empty list and blank codes.
                if (File.Exists(fileName))
                {
                    doc.Load(fileName);
                    XmlNodeList nl = doc.DocumentElement.ChildNodes;
                    for (int i = 0; i < nl.Count; i++)
                    {
                        if (nl[i].Name == "Header")
                        {
                            XmlNodeList NL = nl[i].ChildNodes;
                            for (int n = 0; n < NL.Count; n++)
                            {
                                if (NL[n].Name == "DestSchool")
                                {
                                    foreach (XmlNode x in NL[n].ChildNodes)
                                    {
                                        if (x.Name == "LEA")
                                        {
                                            Lea = x.InnerText;
                                        }
                                        if (x.Name == "Estab")
                                        {
                                            Estab = x.InnerText;
                                        }
                                    }
                                    DestLEAEstab = Lea + Estab;
                                }
                                if (NL[n].Name == "SourceSchool")
                                {
                                    foreach (XmlNode x in NL[n].ChildNodes)
                                    {
                                        if (x.Name == "LEA")
                                        {
                                            Lea = x.InnerText;
                                        }
                                        if (x.Name == "Estab")
                                        {
                                            Estab = x.InnerText;
                                        }
                                    }
                                    SourceLEAEstab = Lea + Estab;
                                }
                            }
                        }
                        if (nl[i].Name == "CTFpupilData")
                        {
                            XmlNodeList NL = nl[i].ChildNodes;
                            for (int n = 0; n < NL.Count; n++)
                            {
                                if (NL[n].Name == "Pupil")
                                {
                                    SimsBridgeInterface.PupilInformation p = new SimsBridgeInterface.PupilInformation();

                                    foreach (XmlNode x in NL[n].ChildNodes)
                                    {
                                        if (x.Name == "UPN")
                                        {
                                            p.UPN = x.InnerText;
                                        }
                                        if (x.Name == "Surname")
                                        {
                                            p.Surname = x.InnerText;
                                        }
                                        if (x.Name == "Forename")
                                        {
                                            p.Forename = x.InnerText;
                                        }
                                        if (x.Name == "Gender")
                                        {
                                            // Only "F" maps to Female; any other value, blank
                                            // included, becomes Male.
                                            if (x.InnerText == "F")
                                            {
                                                p.Gender = "Female";
                                            }
                                            else
                                            {
                                                p.Gender = "Male";
                                            }
                                        }
                                        if (x.Name == "DOB")
                                        {
                                            // Parses with the server culture; a date that fails to
                                            // parse throws, the catch below ends the walk, and the
                                            // current pupil is not added.
                                            p.DateOfBirth = DateTime.Parse(x.InnerText);
                                        }
                                    }
                                    studentsToExport.Add(p);
                                }

                            }

                        }
                    }
                }
            }
            catch { }

            // Returns whatever pupils were gathered before any error.
            return studentsToExport;
        }

        #endregion


        #region Popup messages
        /// <summary>
        /// Show a message box over the top of the page
        /// </summary>
        /// <param name="message">Message to display</param>
        protected void ShowMessageBox(string message)
        {
            // The check and the registration share one key, so only the first message in a request
            // is shown and later calls in that request are dropped.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                // f runs when the client application loads and then removes its own handler, so
                // the alert fires once even on later partial loads.
                string script = "<script language='javascript'>" +
                                "function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" + "</script>";

                ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", script);
            }
        }

        #endregion


        #region Misc
        /// <summary>
        /// Casts to the Main master page so BuildMenu can be called in PreRender.
        /// </summary>
        public Main Master
        {
            get { return (Main)base.Master; }
        }

        #endregion
    }
}
