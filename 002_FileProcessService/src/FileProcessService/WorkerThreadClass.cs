/*
 * Takes a list of scanned page files and files them against person records through a plugin loaded
 * from SimsBridge.dll, with three entry points. ThreadTask finds batch and student barcodes on the
 * pages and splits them into one PDF per person. ThreadTaskEmbedded reads batch and person from
 * the file names. ThreadTaskEmbeddedMailMerge reads sticker barcodes against a batch taken from
 * the first file name. Each entry point checks the licence, demo mode and trial state, loads
 * per-batch settings and credentials with ServiceUtils.GetDetails, uploads through the plugin or,
 * in demo mode, into the DemoUploads table, and writes Jobs rows through SaveJobInfo. The shared
 * imageFiles list is moved to a Failures folder on error and otherwise archived or deleted, and
 * the job's temp folder is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;

using FileProcessService.AppCode;

using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;

using ImagingInterface;

using iTextSharp.text;
using iTextSharp.text.pdf;

using ScanToSimsServer;

using SimsBridgeInterface;

namespace FileProcessService
{
  /// <summary>
  /// Holds one job's scan paths and runs one of three pipelines over them. Every pipeline, and the
  /// failure, archive and delete steps, act on the same imageFiles list, so an instance is tied to
  /// a single set of scans.
  /// </summary>
  public class WorkerThreadClass
  {
    /// <summary>
    /// Paths of the scanned files for this job. The initial empty list is replaced by the
    /// constructor's argument, and ThreadTaskEmbedded reassigns it in trial mode. MoveToFailures,
    /// the archive step and the delete step all walk this list, so it must still name the original
    /// scans when they run.
    /// </summary>
    private System.Collections.Generic.List<string> imageFiles = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Keeps a reference to the caller's list, not a copy, so later changes the caller makes to
    /// that list are seen here. Entries are passed straight to the scanner, File.Move and
    /// File.Delete, so they need to be usable paths.
    /// </summary>
    public WorkerThreadClass(System.Collections.Generic.List<string> imageFiles)
    {
      this.imageFiles = imageFiles;
    }

    /// <summary>
    /// Splits a stack of scanned pages into one PDF per person using barcodes, then uploads each
    /// PDF to that person's record. Zoned BatchID/StudentID barcodes are tried first, and the whole
    /// page is searched for Sticker barcodes only when that finds nothing. The first batch's
    /// settings drive the upload until a page carries a different batch ID; then settings,
    /// credentials and output file names switch. Each uploaded file, each per-file failure and each
    /// failure exit writes a Jobs row keyed by the run's time string.
    /// </summary>
    public void ThreadTask()
    {
      string executionFolder = ServiceUtils.ReturnExecutionFolder();
      // The job ID has 15 digits: day, month, two-digit year, hour, minute, second and
      // milliseconds. It names the temp, failure and archive folders and is the JobID of every
      // Jobs row this run writes, so two runs started in the same millisecond would share folders
      // and IDs.
      string newTimeString = System.DateTime.Now.ToString("ddMMyyHHmmssfff");
      string outFileName = newTimeString;
      // Declared outside the try so the outer catch can still hand it to SaveJobInfo. If reading
      // the configuration throws, that call receives an empty string, and its own failure is only
      // logged.
      string connectionString = "";
      try
      {
        connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
        int productVariant = 0;
        int maxUsers = 0;
        // A failed licence check is overridden by the DemoMode parameter. With neither, control
        // skips this block and reaches the not-licensed handling further down. Boolean.Parse
        // throws on text that is not true or false, and that lands in the outer catch as a
        // whole-job failure.
        bool licensedOK = DRADANOR.Common.Utils.CheckLicense(connectionString, out productVariant, out maxUsers);
        bool demoMode = Boolean.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "False", connectionString));
        if (licensedOK || demoMode)
        {
          // Trial state only adds a watermark to the output PDFs. It does not stop the upload.
          Boolean isTrial = IsTrial(connectionString);
          // The C# literal ends in two backslash characters, so paths built from it contain a
          // doubled separator, which Windows path handling accepts. The same pattern is used for
          // the temp and Failures folders.
          string demoFolderPath = executionFolder + "Demo Uploads\\\\";
          if (demoMode && (!Directory.Exists(demoFolderPath)))
          {
            Directory.CreateDirectory(demoFolderPath);
          }
          // The two regions share the same first coordinate, width and height, and differ only in
          // their second coordinate (158 and 202). ScanForBarcodes looks for a BatchID barcode in
          // the first region and a StudentID barcode in the second.
          System.Drawing.Rectangle azone = new System.Drawing.Rectangle(15, 158, 185, 45);
          System.Drawing.Rectangle bzone = new System.Drawing.Rectangle(15, 202, 185, 45);
          BarcodeZoneScan[] bscanz = new BarcodeZoneScan[] {
            new BarcodeZoneScan("BatchID", azone),
            new BarcodeZoneScan("StudentID", bzone)
          };
          // This fallback search has no rectangle and is used only when the zoned search finds
          // nothing.
          BarcodeZoneScan[] scanz = new BarcodeZoneScan[] { new BarcodeZoneScan("Sticker") };
          // The scanner gets the temp base folder and the job time string. The cleanup step later
          // deletes temp\\<time string> under the execution folder, matching this pair.
          ScanDocument doc = new ScanDocument(this.imageFiles, executionFolder + "temp\\\\", newTimeString);
          ScanDocument.BarcodeSearchResults bcScanResults = doc.ScanForBarcodes(bscanz);
          // CreatePDF fills this with one ScanDocument.FileDetails per output PDF, holding the
          // output path and the original page range it came from. It stays null when no barcode is
          // found, which is why it is only read inside the foundBarcode branch.
          System.Collections.ArrayList bitmapsAndTheirSortedPageIndices = null;
          ScanDocument.Barcode[] batchIDs = new ScanDocument.Barcode[] { };
          ScanDocument.Barcode[] studentIDs = new ScanDocument.Barcode[] { };
          ScanDocument.Barcode[] studentSurnames = new ScanDocument.Barcode[] { };
          bool foundBarcode = false;
          ScanDocument.SplitParameters splitParams = new ScanDocument.SplitParameters();
          bool useStickers = false;
          bool preAdmission = false;
          // Zoned mode takes batch and student IDs straight from their regions, splits the output
          // on the BatchID region, and has CreatePDF drop the barcode pages from the output.
          if (bcScanResults.Count > 0)
          {
            batchIDs = bcScanResults.ReturnBarcodesByRegion("BatchID", StringComparison.OrdinalIgnoreCase);
            studentIDs = bcScanResults.ReturnBarcodesByRegion("StudentID", StringComparison.OrdinalIgnoreCase);
            splitParams.BarcodeResults = bcScanResults;
            splitParams.AddBarcodeZoneParameter("BatchID", null);
            splitParams.DeleteSeparatorPages = true;
            foundBarcode = true;
          }
          else
          {
            // Sticker mode runs only after the zoned search found nothing at all. If this search
            // also finds nothing, foundBarcode stays false and the scans go to Failures.
            ScanDocument.BarcodeSearchResults results2 = doc.ScanForBarcodes(scanz);
            if (results2.Count > 0)
            {
              ScanDocument.Barcode[] barcodes = results2.ReturnBarcodesByRegion("Sticker", StringComparison.OrdinalIgnoreCase);
              List<ScanDocument.Barcode> batchIDsList = new List<ScanDocument.Barcode>();
              List<ScanDocument.Barcode> studentIDsList = new List<ScanDocument.Barcode>();
              List<ScanDocument.Barcode> surnamesList = new List<ScanDocument.Barcode>();
              int idIndex = 0;
              // The format is decided once, from the first sticker, and applies to every sticker
              // in the scan. Text split on '-' with more than two parts and a first part of S (any
              // case) puts the student ID in the third part. Anything else switches to
              // pre-admission parsing with the ID in the first part. This test reads the raw text,
              // before the loop below strips '+' characters.
              if (barcodes.Length != 0)
              {
                string[] barCodeSplit = barcodes[0].Text.Split(new char[] { '-' });
                if ((barCodeSplit.Length > 2) && barCodeSplit[0].Equals("S", StringComparison.OrdinalIgnoreCase))
                {
                  idIndex = 2;
                }
                else
                {
                  preAdmission = true;
                }
              }
              // Worked examples after '+' removal: 'S-123-4567' gives batch '123' and student
              // '4567'. In pre-admission mode, '0042-Smith-789' gives batch '789' (after the last
              // dash), student '0042' and surname 'Smith', while '0042-789' gives batch '789',
              // student '0042' and an empty surname. A sticker with no dash has no bc[1] and
              // throws into the outer catch, failing the whole job.
              foreach (ScanDocument.Barcode word in barcodes)
              {
                word.Text = word.Text.Replace("+", "");
                string[] bc = word.Text.Split(new char[] { '-' });
                ScanDocument.Barcode batchID = new ScanDocument.Barcode(word.PageIndex, (preAdmission && (bc.Length > 2)) ? word.Text.Substring(word.Text.LastIndexOf("-") + 1) : bc[1], word.Type, word.RegionName);
                ScanDocument.Barcode studentID = new ScanDocument.Barcode(word.PageIndex, bc[idIndex], word.Type, word.RegionName);
                batchIDsList.Add(batchID);
                studentIDsList.Add(studentID);
                if (preAdmission)
                {
                  // The surname is everything between the first and last dash, so a hyphenated
                  // name survives: '0042-Smith-Jones-789' gives 'Smith-Jones'. Each sticker adds
                  // exactly one entry to each list, so surnames stay index-aligned with
                  // studentIDs.
                  ScanDocument.Barcode surname = new ScanDocument.Barcode(word.PageIndex, (bc.Length > 2) ? word.Text.Substring(word.Text.IndexOf("-") + 1, word.Text.LastIndexOf("-") - (word.Text.IndexOf("-") + 1)) : "", word.Type, word.RegionName);
                  surnamesList.Add(surname);
                }
              }
              batchIDs = batchIDsList.ToArray();
              studentIDs = studentIDsList.ToArray();
              studentSurnames = surnamesList.ToArray();
              // Sticker mode keeps the sticker pages in the output and splits on the Sticker
              // region. useStickers switches off the page-offset check in the upload loop.
              splitParams.BarcodeResults = results2;
              splitParams.AddBarcodeZoneParameter("Sticker", null);
              splitParams.DeleteSeparatorPages = false;
              foundBarcode = true;
              useStickers = true;
            }
          }
          if (foundBarcode)
          {
            // Settings for the first batch ID seed everything below, and GetDetails is queried
            // again each time the batch changes in the upload loop. A key missing from the
            // returned dictionary makes the indexer throw KeyNotFoundException into the outer
            // catch.
            int i = 0;
            string currentBatchID = batchIDs[i].Text;
            Dictionary<string, string> details = ServiceUtils.GetDetails(currentBatchID, connectionString);
            string userName = details["UserName"].ToString();
            string passWord = DRADANOR.Common.Utils.decrypt(details["Password"].ToString(), "<decryption-key>");
            string summary = details["Summary"].ToString();
            string notes = details["Notes"].ToString();
            string documentStatus = details["DocumentStatus"].ToString();
            string documentType = details["DocumentType"].ToString();
            string documentName = details["DocumentName"].ToString();
            // PersonType is stored as the enum's integer value. A non-numeric value throws here,
            // failing the job.
            SimsBridgeInterface.PersonType personType = (SimsBridgeInterface.PersonType)int.Parse(details["PersonType"].ToString());
            string simsServer = details["SIMSDBServer"];
            string simsDB = details["SIMSDBName"];
            // The output PDFs are named from the batch's DocumentName rather than the time string.
            // The rename step in the upload loop swaps this name inside each output path when the
            // batch changes.
            outFileName = documentName;
            bitmapsAndTheirSortedPageIndices = doc.CreatePDF(null, outFileName + ".pdf", false, OcrLanguage.English, splitParams);
            // Watermarking rewrites each output PDF in place and returns a new list with the same
            // paths and page ranges.
            if (isTrial)
            {
              bitmapsAndTheirSortedPageIndices = AddWatermarks(bitmapsAndTheirSortedPageIndices);
            }
            // An empty result skips the upload entirely and sends the scans to Failures in the
            // else branch.
            if (bitmapsAndTheirSortedPageIndices.Count > 0)
            {
              try
              {
                // The plugin is found by scanning the DLLs folder and picking the entry for
                // SimsBridge.dll. All lookups and uploads below go through its Instance.
                GenericPluginServices services = new GenericPluginServices();
                services.FindPlugins(executionFolder + "\\DLLs\\", false);
                AvailablePlugin chosenSystem = services.AvailablePlugins.Find(executionFolder + "\\DLLs\\SimsBridge.dll");
                if (!demoMode)
                {
                  string[] userNameCreds = userName.Split(new char[] { '\\' });
                  if (userNameCreds.Length == 2)
                  {
                    new Impersonator(userNameCreds[1], userNameCreds[0], passWord);
                  }
                  chosenSystem.Instance.Initialize(userName, passWord, simsServer, simsDB);
                }
                // Only pre-admission stickers carry a number that must be translated into the
                // person ID used for upload. S-format stickers and zoned barcodes are used as
                // person IDs directly. An ID that cannot be matched, or whose surname disagrees,
                // is blanked, so the upload loop's int.Parse fails for that file alone.
                if (preAdmission)
                {
                  try
                  {
                    if (personType == SimsBridgeInterface.PersonType.PreAdmission)
                    {
                      DataTable preAdmissions = chosenSystem.Instance.GetPreAdmissionStudents("", "", -1, -1, -1, "*", -1, false);
                      for (int localIndex = 0; localIndex < studentIDs.Length; localIndex++)
                      {
                        // Column 8 of the pre-admission table is matched against the sticker
                        // number. Single quotes are doubled because the text is embedded in a
                        // DataTable filter expression. Only the first matching row is used: column
                        // 1 is compared with the surname, ignoring case, and column 0 supplies the
                        // ID.
                        DataRow[] foundRows = preAdmissions.Select("[8]='" + studentIDs[localIndex].Text.Replace("'", "''") + "'");
                        if (foundRows.Length == 0)
                        {
                          studentIDs[localIndex].Text = "";
                        }
                        else
                        {
                          if (!String.IsNullOrEmpty(studentSurnames[localIndex].Text))
                          {
                            if (studentSurnames[localIndex].Text.Equals(foundRows[0]["1"].ToString(), StringComparison.OrdinalIgnoreCase))
                            {
                              studentIDs[localIndex].Text = foundRows[0]["0"].ToString();
                            }
                            else
                            {
                              studentIDs[localIndex].Text = "";
                            }
                          }
                          else
                          {
                            studentIDs[localIndex].Text = foundRows[0]["0"].ToString();
                          }
                        }
                      }
                    }
                    else
                    {
                      // For other person types, the sticker number is compared, ignoring case,
                      // with each student's admission number. Find returns the first match, and
                      // its PersonID replaces the text. An empty surname skips the surname check.
                      List<PupilInformation> students = chosenSystem.Instance.GetStudentList();
                      for (int localIndex = 0; localIndex < studentIDs.Length; localIndex++)
                      {
                        PupilInformation matchingStudent = students.Find(delegate (PupilInformation p)
                        {
                          return p.AdmissionNumber.Equals(studentIDs[localIndex].Text, StringComparison.OrdinalIgnoreCase);
                        });
                        if (matchingStudent == null)
                        {
                          studentIDs[localIndex].Text = "";
                        }
                        else
                        {
                          if (!String.IsNullOrEmpty(studentSurnames[localIndex].Text))
                          {
                            if (studentSurnames[localIndex].Text.Equals(matchingStudent.Surname, StringComparison.OrdinalIgnoreCase))
                            {
                              studentIDs[localIndex].Text = matchingStudent.PersonID.ToString();
                            }
                            else
                            {
                              studentIDs[localIndex].Text = "";
                            }
                          }
                          else
                          {
                            studentIDs[localIndex].Text = matchingStudent.PersonID.ToString();
                          }
                        }
                      }
                    }
                  }
                  catch
                  {
                    // demo mode has no SIMS to look the numbers up in
                    if (!demoMode) throw;
                  }
                }
                // When the first student barcode is not on page index 0, the first output file is
                // removed before matching. The loop then pairs the next output file with
                // studentIDs[0].
                if (studentIDs[0].PageIndex != 0)
                {
                  bitmapsAndTheirSortedPageIndices.RemoveAt(0);
                }
                // j indexes studentIDs and batchIDs in step with the output files. It rises by one
                // per file at the bottom of the loop and, in zoned mode, can rise by one more
                // before the match. Going past the end of either array throws
                // IndexOutOfRangeException into the enclosing catch, which fails the rest of the
                // job.
                int j = 0;
                // oldDocumentName stays fixed at the first batch's name, and renameRequired is
                // never reset. Once the batch changes, every later file is renamed from the first
                // name to the current batch's name.
                string oldDocumentName = documentName;
                bool renameRequired = false;
                foreach (ScanDocument.FileDetails ef in bitmapsAndTheirSortedPageIndices)
                {
                  string inputFile = ef.FullPath;
                  string currentInputFile = inputFile;
                  ScanDocument.Range range = ef.OriginalPageRange;
                  // Zoned mode only: the file stays with student j when its range starts at that
                  // barcode's page index plus 2, and otherwise j moves on first. With the barcode
                  // at page index 3, a file whose Lower is 5 keeps j, while a Lower of 6 advances
                  // it.
                  int nextStudentIDPageIndex = (studentIDs[j].PageIndex + 1);
                  if ((!useStickers) && (range.Lower != nextStudentIDPageIndex + 1))
                  {
                    j = (j + 1);
                  }
                  // A new batch ID reloads its settings. Credentials and the plugin login are
                  // redone only when the user name differs, so consecutive batches under one
                  // account reuse the current login.
                  if (!currentBatchID.Equals(batchIDs[j].Text))
                  {
                    currentBatchID = batchIDs[j].Text;
                    details = ServiceUtils.GetDetails(currentBatchID, connectionString);
                    string newUserName = details["UserName"].ToString();
                    if (!userName.Equals(newUserName, StringComparison.OrdinalIgnoreCase))
                    {
                      userName = newUserName;
                      if (!demoMode)
                      {
                        passWord = DRADANOR.Common.Utils.decrypt(details["Password"].ToString(), "<decryption-key>");
                        string[] userNameCreds = userName.Split(new char[] { '\\' });
                        if (userNameCreds.Length == 2)
                        {
                          new Impersonator(userNameCreds[1], userNameCreds[0], passWord);
                        }
                        chosenSystem.Instance.Initialize(userName, passWord, details["SIMSDBServer"], details["SIMSDBName"]);
                      }
                    }
                    summary = details["Summary"].ToString();
                    notes = details["Notes"].ToString();
                    documentStatus = details["DocumentStatus"].ToString();
                    documentType = details["DocumentType"].ToString();
                    documentName = details["DocumentName"].ToString();
                    personType = (SimsBridgeInterface.PersonType)int.Parse(details["PersonType"].ToString());
                    renameRequired = true;
                  }
                  if (renameRequired)
                  {
                    try
                    {
                      // Every occurrence of the first document name in the full path is replaced.
                      // With first name 'Report' and current name 'Letter', a path ending in
                      // Report_2.pdf becomes one ending in Letter_2.pdf. If the move fails, the
                      // error is logged and the file is uploaded under its old path.
                      string newFile = currentInputFile.Replace(oldDocumentName, documentName);
                      File.Move(currentInputFile, newFile);
                      inputFile = newFile;
                    }
                    catch (Exception ex)
                    {
                      ServiceUtils.ErrorLog("Renaming files for mixed batches (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                    }
                  }
                  // Files whose range is empty (Lower above Upper) are skipped without a Jobs row,
                  // but j still advances.
                  if (range.Lower <= range.Upper)
                  {
                    try
                    {
                      // A blanked or non-numeric ID throws here. The catch records this one file
                      // as Failed with person 0, and the loop continues with the next file.
                      int ID = int.Parse(studentIDs[j].Text);
                      string tableName = "PERSON";
                      int documentSet = -1;
                      if (demoMode)
                      {
                        // Demo uploads are moved into Demo Uploads under batch_person_time, where
                        // the time stops at tenths of a second. They are recorded in the
                        // DemoUploads table instead of going through the plugin.
                        string demoFileName = demoFolderPath + currentBatchID + "_" + ID.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                        File.Move(inputFile, demoFileName);
                        AddDocumentsDemoMode(ID.ToString(), summary, notes, documentType, documentStatus, userName, demoFileName, (int)personType, connectionString);
                      }
                      else
                      {
                        chosenSystem.Instance.AddDocuments(new int[] { ID }, personType, tableName, documentSet, documentType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.none, documentStatus, new string[] { inputFile });
                        // After the upload, the person's documents are read back so the new one
                        // reaches the index database. Failures there are only logged and do not
                        // change the Completed row written next.
                        IndexAddedDocument(chosenSystem, ID, personType, notes, summary, details["SIMSDBFriendlyName"]);
                      }
                      SaveJobInfo(newTimeString, currentBatchID, "Completed", "Job completed successfully", ID, connectionString);
                    }
                    catch (Exception ex)
                    {
                      ServiceUtils.ErrorLog("SIMS Upload failed (BarCodes) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                      SaveJobInfo(newTimeString, currentBatchID, "Failed", "SIMS Upload failed", 0, connectionString);
                    }
                  }
                  // j advances for every file, uploaded or skipped, to reach the next barcode.
                  j = (j + 1);
                }
              }
              catch (Exception ex)
              {
                // Any failure outside the per-file try lands here, such as login, lookup or
                // running past the end of the barcode arrays. It moves the original scans to
                // Failures and writes one Failed row with the current batch ID. Files already
                // uploaded stay uploaded.
                string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
                MoveToFailures(failureFilePath);
                ServiceUtils.ErrorLog("SIMS Login/Upload failed (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                SaveJobInfo(newTimeString, currentBatchID, "Failed", "SIMS Login/Upload failed", 0, connectionString);
              }
              try
              {
                // Cleanup runs whether or not the upload block failed. With ArchiveScans true, the
                // original scans move to ArchiveFolderScans\<time string>; otherwise they are
                // deleted. A parse failure or file error is logged and stops the remaining moves
                // or deletes.
                if (Boolean.Parse(DRADANOR.Common.Utils.GetParam("ArchiveScans", "", connectionString)))
                {
                  string archiveScansFolder = DRADANOR.Common.Utils.GetParam("ArchiveFolderScans", "", connectionString) + "\\" + newTimeString + "\\";
                  Directory.CreateDirectory(archiveScansFolder);
                  foreach (string file in this.imageFiles)
                  {
                    string name = Path.GetFileName(file);
                    File.Move(file, archiveScansFolder + name);
                  }
                }
                else
                {
                  foreach (string file in this.imageFiles)
                  {
                    File.Delete(file);
                  }
                }
              }
              catch (Exception ex)
              {
                ServiceUtils.ErrorLog("Error moving to archive / deleting scanned files (WorkerThreadClass) : " + ex.Message);
              }
              try
              {
                // Removes the per-job temp folder and everything in it; a missing folder is simply
                // skipped.
                string tempTopLevelFolderPath = executionFolder + "temp\\\\" + newTimeString + "\\";
                if (Directory.Exists(tempTopLevelFolderPath))
                {
                  Directory.Delete(tempTopLevelFolderPath, true);
                }
              }
              catch (Exception ex)
              {
                ServiceUtils.ErrorLog("Error deleting temp directory (WorkerThreadClass) : " + ex.Message);
              }
            }
            else
            {
              // CreatePDF produced no files, so the whole scan goes to Failures under the first
              // batch ID.
              string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
              MoveToFailures(failureFilePath);
              SaveJobInfo(newTimeString, currentBatchID, "Failed", "No outputfiles created", 0, connectionString);
              ServiceUtils.ErrorLog("No outputfiles created. BatchID - " + currentBatchID);
            }
          }
          else
          {
            // Neither barcode search found anything, so no batch is known and the Jobs row gets an
            // empty batch ID.
            string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
            MoveToFailures(failureFilePath);
            SaveJobInfo(newTimeString, "", "Failed", "No barcodes found", 0, connectionString);
            ServiceUtils.ErrorLog("No barcodes found");
          }
          // Returning here keeps the licensed path from falling into the not-licensed handling
          // below.
          return;
        }
        // Reached only when the licence check fails and DemoMode is false. The scans are kept in
        // Failures rather than deleted.
        string failurePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failurePath);
        ServiceUtils.ErrorLog("Product Not Licensed" + System.Environment.NewLine + newTimeString);
        SaveJobInfo(newTimeString, "", "Failed", "Product Not Licensed", 0, connectionString);
      }
      catch (Exception ex)
      {
        // Catches failures outside the inner handlers, such as configuration, licence, scanning,
        // sticker parsing or first GetDetails errors. It records one Failed row with an empty
        // batch ID.
        string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failureFilePath);
        ServiceUtils.ErrorLog("ThreadTask (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
        SaveJobInfo(newTimeString, "", "Failed", "Exception occured", 0, connectionString);
      }
    }

    /// <summary>
    /// Uploads scans that already carry batch and person in the file name, with no barcode reading.
    /// Names are split on '_' with empty parts dropped: 'B42_1234.pdf' is batch B42 for person
    /// 1234, and 'B42_multi.pdf' is filed once for every person GetPersonIDsForBatch returns for
    /// B42. Names with fewer than two parts are left for the archive or delete step. Each upload
    /// marks its DeviceTickets rows completed through MarkAsProcessed.
    /// </summary>
    public void ThreadTaskEmbedded()
    {
      string executionFolder = ServiceUtils.ReturnExecutionFolder();
      string newTimeString = System.DateTime.Now.ToString("ddMMyyHHmmssfff");
      string connectionString = "";
      // Collects batch/person pairs for the whole run and is never cleared. Each MarkAsProcessed
      // call therefore re-stamps every pair gathered so far with the time of that call.
      List<ProcessedTicket> processedTickets = new List<ProcessedTicket>();
      try
      {
        connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
        int productVariant = 0;
        int maxUsers = 0;
        bool licensedOK = DRADANOR.Common.Utils.CheckLicense(connectionString, out productVariant, out maxUsers);
        bool demoMode = Boolean.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "False", connectionString));
        if (licensedOK || demoMode)
        {
          Boolean isTrial = IsTrial(connectionString);
          // Empty until a batch is read, so the first batch with a non-empty user name triggers a
          // login. Later batches log in again only when the user name changes. The document
          // settings keep the values of the last batch whose details were found.
          string currentUserName = "";
          string currentPassword = "";
          string summary = "";
          string notes = "";
          string documentStatus = "";
          string documentType = "";
          string documentName = "";
          // This default person type applies only if no batch details have been loaded yet.
          SimsBridgeInterface.PersonType personType = SimsBridgeInterface.PersonType.Staff;
          // Watermarks the incoming PDFs in place before any upload; the returned list holds the
          // same paths.
          if (isTrial)
          {
            imageFiles = AddWatermarks(imageFiles);
          }
          string currentBatchID = "";
          // One try covers every file, so the first file that throws stops the rest. All scans
          // still in place then move to Failures.
          try
          {
            string demoFolderPath = executionFolder + "Demo Uploads\\\\";
            if (demoMode && (!Directory.Exists(demoFolderPath)))
            {
              Directory.CreateDirectory(demoFolderPath);
            }
            // The plugin is loaded once per run before the file loop, even in demo mode, where no
            // upload goes through it.
            GenericPluginServices services = new GenericPluginServices();
            services.FindPlugins(executionFolder + "\\DLLs\\", false);
            AvailablePlugin chosenSystem = services.AvailablePlugins.Find(executionFolder + "\\DLLs\\SimsBridge.dll");
            string lastBatch = "";
            foreach (string file in this.imageFiles)
            {
              // RemoveEmptyEntries makes 'B42__1234' read the same as 'B42_1234'. Only the first
              // two parts are used.
              string[] fileNameSplit = Path.GetFileNameWithoutExtension(file).Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
              if (fileNameSplit.Length >= 2)
              {
                if (fileNameSplit[1].Equals("multi", StringComparison.OrdinalIgnoreCase))
                {
                  currentBatchID = fileNameSplit[0];
                  Dictionary<string, string> details = ServiceUtils.GetDetails(currentBatchID, connectionString);
                  // One ticket per person in the batch. They are marked completed after every
                  // upload for this file has gone through.
                  List<int> personIDs = ServiceUtils.GetPersonIDsForBatch(currentBatchID, connectionString);
                  foreach (int personID in personIDs)
                  {
                    processedTickets.Add(new ProcessedTicket(currentBatchID, personID));
                  }
                  // An empty details dictionary keeps the previous login and document settings.
                  if (details.Count != 0)
                  {
                    string newUserName = details["UserName"].ToString();
                    if (!currentUserName.Equals(newUserName, StringComparison.OrdinalIgnoreCase))
                    {
                      currentUserName = newUserName;
                      if (!demoMode)
                      {
                        currentPassword = DRADANOR.Common.Utils.decrypt(details["Password"].ToString(), "<decryption-key>");
                        string[] userNameCreds = currentUserName.Split(new char[] { '\\' });
                        if (userNameCreds.Length == 2)
                        {
                          new Impersonator(userNameCreds[1], userNameCreds[0], currentPassword);
                        }
                        chosenSystem.Instance.Initialize(currentUserName, currentPassword, details["SIMSDBServer"], details["SIMSDBName"]);
                      }
                    }
                    summary = details["Summary"].ToString();
                    notes = details["Notes"].ToString();
                    documentStatus = details["DocumentStatus"].ToString();
                    documentType = details["DocumentType"].ToString();
                    documentName = details["DocumentName"].ToString();
                    personType = (SimsBridgeInterface.PersonType)int.Parse(details["PersonType"].ToString());
                  }
                  string tableName = "PERSON";
                  int documentSet = -1;
                  foreach (int personID in personIDs)
                  {
                    if (demoMode)
                    {
                      string demoFileName = demoFolderPath + currentBatchID + "_" + personID.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                      // Copied rather than moved, because the same scan is filed once per person;
                      // the source is deleted after the loop.
                      File.Copy(file, demoFileName);
                      AddDocumentsDemoMode(personID.ToString(), summary, notes, documentType, documentStatus, currentUserName, demoFileName, (int)personType, connectionString);
                    }
                    else
                    {
                      chosenSystem.Instance.AddDocuments(new int[] { personID }, personType, tableName, documentSet, documentType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.none, documentStatus, new string[] { file });
                      IndexAddedDocument(chosenSystem, personID, personType, notes, summary, details["SIMSDBFriendlyName"]);
                    }
                    // One Completed row is written per person, after that person's upload. An
                    // upload error skips the remaining people and goes to the catch below.
                    SaveJobInfo(newTimeString, currentBatchID, "Completed", "Job completed successfully", personID, connectionString);
                  }
                  try
                  {
                    // The multi-person scan is deleted once every person has it. A delete failure
                    // is ignored, and the cleanup step's File.Exists check then archives or
                    // deletes the file instead.
                    File.Delete(file);
                  }
                  catch { }
                  // Called once per multi file, after all of that file's uploads.
                  MarkAsProcessed(processedTickets, connectionString);
                }
                else
                {
                  currentBatchID = fileNameSplit[0];
                  // The second name part must be a whole number. 'B42_abc' throws FormatException
                  // here, which ends the loop through the catch below.
                  int personID = int.Parse(fileNameSplit[1]);
                  // When this file's batch matches the previous single-person file, it is only
                  // logged and left for cleanup. So one file per consecutive run of a batch is
                  // uploaded. Multi files do not update lastBatch.
                  if (!currentBatchID.Equals(lastBatch))
                  {
                    Dictionary<string, string> details = ServiceUtils.GetDetails(currentBatchID, connectionString);
                    // The ticket is recorded before the details are checked.
                    processedTickets.Add(new ProcessedTicket(currentBatchID, personID));
                    if (details.Count != 0)
                    {
                      string newUserName = details["UserName"].ToString();
                      if (!currentUserName.Equals(newUserName, StringComparison.OrdinalIgnoreCase))
                      {
                        currentUserName = newUserName;
                        if (!demoMode)
                        {
                          currentPassword = DRADANOR.Common.Utils.decrypt(details["Password"].ToString(), "<decryption-key>");
                          string[] userNameCreds = currentUserName.Split(new char[] { '\\' });
                          if (userNameCreds.Length == 2)
                          {
                            new Impersonator(userNameCreds[1], userNameCreds[0], currentPassword);
                          }
                          chosenSystem.Instance.Initialize(currentUserName, currentPassword, details["SIMSDBServer"], details["SIMSDBName"]);
                        }
                      }
                      summary = details["Summary"].ToString();
                      notes = details["Notes"].ToString();
                      documentStatus = details["DocumentStatus"].ToString();
                      documentType = details["DocumentType"].ToString();
                      documentName = details["DocumentName"].ToString();
                      personType = (SimsBridgeInterface.PersonType)int.Parse(details["PersonType"].ToString());
                    }
                    string tableName = "PERSON";
                    int documentSet = -1;
                    if (demoMode)
                    {
                      string demoFileName = demoFolderPath + currentBatchID + "_" + personID.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                      // Moved rather than copied because the scan has a single owner. The cleanup
                      // step's File.Exists check then skips it.
                      File.Move(file, demoFileName);
                      AddDocumentsDemoMode(personID.ToString(), summary, notes, documentType, documentStatus, currentUserName, demoFileName, (int)personType, connectionString);
                    }
                    else
                    {
                      chosenSystem.Instance.AddDocuments(new int[] { personID }, personType, tableName, documentSet, documentType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.none, documentStatus, new string[] { file });
                      IndexAddedDocument(chosenSystem, personID, personType, notes, summary, details["SIMSDBFriendlyName"]);
                    }
                    SaveJobInfo(newTimeString, currentBatchID, "Completed", "Job completed successfully", personID, connectionString);
                    // lastBatch is set only after a successful single-person upload.
                    lastBatch = currentBatchID;
                    MarkAsProcessed(processedTickets, connectionString);
                  }
                  else
                  {
                    ServiceUtils.ErrorLog("Invalid Batch ID : " + currentBatchID);
                  }
                }
              }
            }
          }
          catch (Exception ex)
          {
            // Any failure moves every scan still in place to Failures and writes one Failed row
            // under the batch being processed. Uploads and tickets already done are kept.
            string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
            MoveToFailures(failureFilePath);
            ServiceUtils.ErrorLog("SIMS Login/Upload failed (WorkerThreadClass - ThreadTaskEmbedded) : " + ex.Message);
            SaveJobInfo(newTimeString, currentBatchID, "Failed", "SIMS Login/Upload failed", 0, connectionString);
          }
          try
          {
            if (Boolean.Parse(DRADANOR.Common.Utils.GetParam("ArchiveScans", "", connectionString)))
            {
              string archiveScansFolder = DRADANOR.Common.Utils.GetParam("ArchiveFolderScans", "", connectionString) + "\\" + newTimeString + "\\";
              Directory.CreateDirectory(archiveScansFolder);
              // File.Exists skips scans already deleted, moved to demo uploads or moved to
              // Failures earlier in this run.
              foreach (string file in this.imageFiles)
              {
                if (File.Exists(file))
                {
                  string name = Path.GetFileName(file);
                  File.Move(file, archiveScansFolder + name);
                }
              }
            }
            else
            {
              foreach (string file in this.imageFiles)
              {
                if (File.Exists(file))
                {
                  File.Delete(file);
                }
              }
            }
          }
          catch (Exception ex)
          {
            ServiceUtils.ErrorLog("Error moving to archive / deleting scanned files (WorkerThreadClass - ThreadTaskEmbedded) : " + ex.Message);
          }
          try
          {
            string tempTopLevelFolderPath = executionFolder + "temp\\\\" + newTimeString + "\\";
            if (Directory.Exists(tempTopLevelFolderPath))
            {
              Directory.Delete(tempTopLevelFolderPath, true);
            }
          }
          catch (Exception ex)
          {
            ServiceUtils.ErrorLog("Error deleting temp directory (WorkerThreadClass - ThreadTaskEmbedded) : " + ex.Message);
          }
          return;
        }
        // Reached only when the licence check fails and DemoMode is false.
        string failurePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failurePath);
        ServiceUtils.ErrorLog("Product Not Licensed" + System.Environment.NewLine + newTimeString);
        SaveJobInfo(newTimeString, "", "Failed", "Product Not Licensed", 0, connectionString);
      }
      catch (Exception ex)
      {
        string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failureFilePath);
        ServiceUtils.ErrorLog("ThreadTaskEmbedded (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
        SaveJobInfo(newTimeString, "", "Failed", "Exception occurred", 0, connectionString);
      }
    }

    /// <summary>
    /// Handles a mail-merge batch. The batch ID is the second '_' part of the first file's name,
    /// and each sticker's text holds a student number and an optional surname, separated by the
    /// configured SplitCharacter. Unlike ThreadTask, every sticker number goes through the person
    /// lookup here. Each output PDF is paired with the sticker at the same position. All output
    /// uses the one batch's settings and login.
    /// </summary>
    public void ThreadTaskEmbeddedMailMerge()
    {
      string executionFolder = ServiceUtils.ReturnExecutionFolder();
      string newTimeString = System.DateTime.Now.ToString("ddMMyyHHmmssfff");
      string outFileName = newTimeString;
      string connectionString = "";
      try
      {
        connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
        int productVariant = 0;
        int maxUsers = 0;
        bool licensedOK = DRADANOR.Common.Utils.CheckLicense(connectionString, out productVariant, out maxUsers);
        bool demoMode = Boolean.Parse(DRADANOR.Common.Utils.GetParam("DemoMode", "False", connectionString));
        if (licensedOK || demoMode)
        {
          Boolean isTrial = IsTrial(connectionString);
          string demoFolderPath = executionFolder + "Demo Uploads\\\\";
          if (demoMode && (!Directory.Exists(demoFolderPath)))
          {
            Directory.CreateDirectory(demoFolderPath);
          }
          BarcodeZoneScan[] scanz = new BarcodeZoneScan[] { new BarcodeZoneScan("Sticker") };
          // The same temp base and time string as ThreadTask, so the same temp folder is removed
          // at cleanup.
          ScanDocument doc = new ScanDocument(this.imageFiles, executionFolder + "temp\\\\", newTimeString);
          System.Collections.ArrayList bitmapsAndTheirSortedPageIndices = null;
          ScanDocument.Barcode[] batchIDs = new ScanDocument.Barcode[] { };
          ScanDocument.Barcode[] studentIDs = new ScanDocument.Barcode[] { };
          ScanDocument.Barcode[] studentSurnames = new ScanDocument.Barcode[] { };
          bool foundBarcode = false;
          ScanDocument.SplitParameters splitParams = new ScanDocument.SplitParameters();
          // For 'scan_B42_001.pdf' the parts are scan, B42 and 001, and the batch is 'B42'. Only
          // the first file's name is read. A name with fewer than two parts throws here, and the
          // job fails through the outer catch.
          string firstFileName = Path.GetFileNameWithoutExtension(this.imageFiles[0]).Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1];
          // Only the whole-page sticker search is used here; there is no zoned first pass.
          ScanDocument.BarcodeSearchResults bcScanResults = doc.ScanForBarcodes(scanz);
          char splitCharacter = '-';
          // char.TryParse accepts exactly one character. A configured value such as '--' fails to
          // parse, and the separator falls back to '-'.
          if (!char.TryParse(ServiceUtils.GetValueFromConfig("SplitCharacter", "-"), out splitCharacter))
          {
            splitCharacter = '-';
          }
          if (bcScanResults.Count > 0)
          {
            ScanDocument.Barcode[] barcodes = bcScanResults.ReturnBarcodesByRegion("Sticker", StringComparison.OrdinalIgnoreCase);
            List<ScanDocument.Barcode> batchIDsList = new List<ScanDocument.Barcode>();
            List<ScanDocument.Barcode> studentIDsList = new List<ScanDocument.Barcode>();
            List<ScanDocument.Barcode> surnamesList = new List<ScanDocument.Barcode>();
            // For '1234-Smith-Jones' after '+' removal, the student number is '1234' and the
            // surname is everything after the first separator, 'Smith-Jones'. With no separator,
            // the surname is empty and only the number is checked. Every barcode gets the same
            // batch ID from the file name.
            foreach (ScanDocument.Barcode word in barcodes)
            {
              word.Text = word.Text.Replace("+", "");
              string[] bc = word.Text.Split(new char[] { splitCharacter });
              ScanDocument.Barcode batchID = new ScanDocument.Barcode(word.PageIndex, firstFileName, word.Type, word.RegionName);
              ScanDocument.Barcode studentID = new ScanDocument.Barcode(word.PageIndex, bc[0], word.Type, word.RegionName);
              ScanDocument.Barcode surname = new ScanDocument.Barcode(word.PageIndex, (bc.Length > 1) ? word.Text.Substring(word.Text.IndexOf(splitCharacter.ToString()) + 1) : "", word.Type, word.RegionName);
              batchIDsList.Add(batchID);
              studentIDsList.Add(studentID);
              surnamesList.Add(surname);
            }
            batchIDs = batchIDsList.ToArray();
            studentIDs = studentIDsList.ToArray();
            studentSurnames = surnamesList.ToArray();
            splitParams.BarcodeResults = bcScanResults;
            splitParams.AddBarcodeZoneParameter("Sticker", null);
            splitParams.DeleteSeparatorPages = false;
            foundBarcode = true;
          }
          if (foundBarcode)
          {
            // Settings come from the batch in the file name and apply to every output file. A
            // missing key throws into the outer catch.
            Dictionary<string, string> details = ServiceUtils.GetDetails(firstFileName, connectionString);
            string userName = details["UserName"].ToString();
            string passWord = DRADANOR.Common.Utils.decrypt(details["Password"].ToString(), "<decryption-key>");
            string summary = details["Summary"].ToString();
            string notes = details["Notes"].ToString();
            string documentStatus = details["DocumentStatus"].ToString();
            string documentType = details["DocumentType"].ToString();
            string documentName = details["DocumentName"].ToString();
            SimsBridgeInterface.PersonType personType = (SimsBridgeInterface.PersonType)int.Parse(details["PersonType"].ToString());
            string simsServer = details["SIMSDBServer"];
            string simsDB = details["SIMSDBName"];
            outFileName = documentName;
            bitmapsAndTheirSortedPageIndices = doc.CreatePDF(null, outFileName + ".pdf", false, OcrLanguage.English, splitParams);
            if (isTrial)
            {
              bitmapsAndTheirSortedPageIndices = AddWatermarks(bitmapsAndTheirSortedPageIndices);
            }
            if (bitmapsAndTheirSortedPageIndices.Count > 0)
            {
              try
              {
                GenericPluginServices services = new GenericPluginServices();
                services.FindPlugins(executionFolder + "\\DLLs\\", false);
                AvailablePlugin chosenSystem = services.AvailablePlugins.Find(executionFolder + "\\DLLs\\SimsBridge.dll");
                if (!demoMode)
                {
                  string[] userNameCreds = userName.Split(new char[] { '\\' });
                  if (userNameCreds.Length == 2)
                  {
                    new Impersonator(userNameCreds[1], userNameCreds[0], passWord);
                  }
                  chosenSystem.Instance.Initialize(userName, passWord, simsServer, simsDB);
                }
                try
                {
                  // A sticker number that is not found, or whose surname disagrees, is blanked
                  // here. That file is later recorded as Failed on its own.
                  if (personType == SimsBridgeInterface.PersonType.PreAdmission)
                  {
                    DataTable preAdmissions = chosenSystem.Instance.GetPreAdmissionStudents("", "", -1, -1, -1, "*", -1, false);
                    for (int localIndex = 0; localIndex < studentIDs.Length; localIndex++)
                    {
                      DataRow[] foundRows = preAdmissions.Select("[8]='" + studentIDs[localIndex].Text.Replace("'", "''") + "'");
                      if (foundRows.Length == 0)
                      {
                        studentIDs[localIndex].Text = "";
                      }
                      else
                      {
                        if (!String.IsNullOrEmpty(studentSurnames[localIndex].Text))
                        {
                          if (studentSurnames[localIndex].Text.Equals(foundRows[0]["1"].ToString(), StringComparison.OrdinalIgnoreCase))
                          {
                            studentIDs[localIndex].Text = foundRows[0]["0"].ToString();
                          }
                          else
                          {
                            studentIDs[localIndex].Text = "";
                          }
                        }
                        else
                        {
                          studentIDs[localIndex].Text = foundRows[0]["0"].ToString();
                        }
                      }
                    }
                  }
                  else
                  {
                    List<PupilInformation> students = chosenSystem.Instance.GetStudentList();
                    for (int localIndex = 0; localIndex < studentIDs.Length; localIndex++)
                    {
                      PupilInformation matchingStudent = students.Find(delegate (PupilInformation p)
                      {
                        return p.AdmissionNumber.Equals(studentIDs[localIndex].Text, StringComparison.OrdinalIgnoreCase);
                      });
                      if (matchingStudent == null)
                      {
                        studentIDs[localIndex].Text = "";
                      }
                      else
                      {
                        if (!String.IsNullOrEmpty(studentSurnames[localIndex].Text))
                        {
                          if (studentSurnames[localIndex].Text.Equals(matchingStudent.Surname, StringComparison.OrdinalIgnoreCase))
                          {
                            studentIDs[localIndex].Text = matchingStudent.PersonID.ToString();
                          }
                          else
                          {
                            studentIDs[localIndex].Text = "";
                          }
                        }
                        else
                        {
                          studentIDs[localIndex].Text = matchingStudent.PersonID.ToString();
                        }
                      }
                    }
                  }
                }
                catch
                {
                  // demo mode has no SIMS to look the numbers up in
                  if (!demoMode) throw;
                }
                // The same alignment as in ThreadTask: an output file ahead of the first sticker
                // page is dropped before pairing files with studentIDs.
                if (studentIDs[0].PageIndex != 0)
                {
                  bitmapsAndTheirSortedPageIndices.RemoveAt(0);
                }
                int j = 0;
                // There is no page-offset check and no batch switching here. j counts output
                // files, including empty-range ones, so file positions pair one-to-one with
                // sticker positions. More files than stickers throws into the catch below.
                foreach (ScanDocument.FileDetails ef in bitmapsAndTheirSortedPageIndices)
                {
                  string inputFile = ef.FullPath;
                  ScanDocument.Range range = ef.OriginalPageRange;
                  if (range.Lower <= range.Upper)
                  {
                    try
                    {
                      // A blanked or non-numeric ID fails only this file, with a Failed row for
                      // person 0.
                      int ID = int.Parse(studentIDs[j].Text);
                      string tableName = "PERSON";
                      int documentSet = -1;
                      if (demoMode)
                      {
                        // The demo file name uses the batch from the file name, then the person
                        // and a time down to tenths of a second.
                        string demoFileName = demoFolderPath + firstFileName + "_" + ID.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyHHmmssf") + ".pdf";
                        File.Move(inputFile, demoFileName);
                        AddDocumentsDemoMode(ID.ToString(), summary, notes, documentType, documentStatus, userName, demoFileName, (int)personType, connectionString);
                      }
                      else
                      {
                        chosenSystem.Instance.AddDocuments(new int[] { ID }, personType, tableName, documentSet, documentType, notes, summary, SimsBridgeInterface.SummaryAppendOptions.none, documentStatus, new string[] { inputFile });
                        IndexAddedDocument(chosenSystem, ID, personType, notes, summary, details["SIMSDBFriendlyName"]);
                      }
                      SaveJobInfo(newTimeString, firstFileName, "Completed", "Job completed successfully", ID, connectionString);
                    }
                    catch (Exception ex)
                    {
                      ServiceUtils.ErrorLog("SIMS Upload failed (EmbeddedBarCodes) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                      SaveJobInfo(newTimeString, firstFileName, "Failed", "SIMS Upload failed", 0, connectionString);
                    }
                  }
                  j += 1;
                }
              }
              catch (Exception ex)
              {
                // The message calls this a login failure, but any exception in this block lands
                // here. That includes the lookup rethrow outside demo mode and running past the
                // end of studentIDs.
                string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
                MoveToFailures(failureFilePath);
                ServiceUtils.ErrorLog("SIMS Login failed (EmbeddedBarCodes) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
                SaveJobInfo(newTimeString, firstFileName, "Failed", "SIMS Login failed", 0, connectionString);
              }
              try
              {
                // As in ThreadTask, scans are archived under the time string or deleted. A parse
                // or file error stops the remaining moves or deletes and is only logged.
                if (Boolean.Parse(DRADANOR.Common.Utils.GetParam("ArchiveScans", "", connectionString)))
                {
                  string archiveScansFolder = DRADANOR.Common.Utils.GetParam("ArchiveFolderScans", "", connectionString) + "\\" + newTimeString + "\\";
                  Directory.CreateDirectory(archiveScansFolder);
                  foreach (string file in this.imageFiles)
                  {
                    string name = Path.GetFileName(file);
                    File.Move(file, archiveScansFolder + name);
                  }
                }
                else
                {
                  foreach (string file in this.imageFiles)
                  {
                    File.Delete(file);
                  }
                }
              }
              catch (Exception ex)
              {
                ServiceUtils.ErrorLog("Error moving to archive / deleting scanned files (WorkerThreadClass) : " + ex.Message);
              }
              try
              {
                string tempTopLevelFolderPath = executionFolder + "temp\\\\" + newTimeString + "\\";
                if (Directory.Exists(tempTopLevelFolderPath))
                {
                  Directory.Delete(tempTopLevelFolderPath, true);
                }
              }
              catch (Exception ex)
              {
                ServiceUtils.ErrorLog("Error deleting temp directory (WorkerThreadClass) : " + ex.Message);
              }
            }
            else
            {
              // CreatePDF produced no files, so the scans go to Failures under the file-name
              // batch.
              string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
              MoveToFailures(failureFilePath);
              SaveJobInfo(newTimeString, firstFileName, "Failed", "No outputfiles created", 0, connectionString);
              ServiceUtils.ErrorLog("No outputfiles created. BatchID - " + firstFileName);
            }
          }
          else
          {
            // No sticker barcodes were found on any page.
            string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
            MoveToFailures(failureFilePath);
            SaveJobInfo(newTimeString, "", "Failed", "No barcodes found", 0, connectionString);
            ServiceUtils.ErrorLog("No barcodes found");
          }
          return;
        }
        string failurePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failurePath);
        ServiceUtils.ErrorLog("Product Not Licensed" + System.Environment.NewLine + newTimeString);
        SaveJobInfo(newTimeString, "", "Failed", "Product Not Licensed", 0, connectionString);
      }
      catch (Exception ex)
      {
        string failureFilePath = executionFolder + "Failures\\\\" + newTimeString + "\\";
        MoveToFailures(failureFilePath);
        ServiceUtils.ErrorLog("ThreadTaskEmbeddedMailMerge (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
        SaveJobInfo(newTimeString, "", "Failed", "Exception occured", 0, connectionString);
      }
    }

    #region
    private void MarkAsProcessed(List<ProcessedTicket> processedTickets, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand cmd = new SqlCommand("UPDATE    DeviceTickets SET Completed = @Completed  WHERE     (BatchID = @BatchID) AND (PersonID = @PersonID)", conn);
          cmd.Parameters.Add("@BatchID", System.Data.SqlDbType.NVarChar);
          cmd.Parameters.Add("@PersonID", System.Data.SqlDbType.NVarChar);
          cmd.Parameters.Add("@Completed", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
          foreach (ProcessedTicket ticket in processedTickets)
          {
            cmd.Parameters["@BatchID"].Value = ticket.BatchID;
            cmd.Parameters["@PersonID"].Value = ticket.PersonID.ToString();
            cmd.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("MarkAsProcessed (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Finds the document just added by reading back all of the person's documents and matching
    /// Note and Summary exactly, case-sensitive. Each match goes to the index database in its own
    /// call. Earlier documents with the same notes and summary match too and are sent again. Errors
    /// are only logged, so the caller's upload still counts as completed.
    /// </summary>
    private void IndexAddedDocument(AvailablePlugin plug, int studentID, SimsBridgeInterface.PersonType personType, string notes, string summary, string simsDbFriendlyName)
    {
      try
      {
        List<SimsDocument> docs = plug.Instance.GetSpecificUserDocs(studentID, personType);
        foreach (SimsDocument doc in docs)
        {
          if ((doc.Note == notes) && (doc.Summary == summary))
          {
            List<SimsDocument> toIndex = new List<SimsDocument> { };
            toIndex.Add(doc);
            AppCode.IndexingThreadClass.UpdateIndexDatabase(toIndex, simsDbFriendlyName);
          }
        }
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("IndexAddedDocument (WorkerThreadClass) : " + ex.Message);
      }
      return;
    }

    /// <summary>
    /// Reports trial mode from two Params rows, SIMSAuthCode and ServerAuthCode. The result is
    /// trial when either row is missing, when either value equals 'Trial' (ignoring case) in raw or
    /// decrypted form, or when any database error occurs.
    /// </summary>
    private bool IsTrial(string connectionString)
    {
      bool isTrial = false;
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          try
          {
            string SIMSquery = "SELECT Value FROM Params WHERE Name='SIMSAuthCode'";
            string ServerquQuery = "SELECT Value FROM Params WHERE Name='ServerAuthCode'";
            SqlCommand SIMSboxCommand = new SqlCommand(SIMSquery, conn);
            SqlCommand ServerboxCommand = new SqlCommand(ServerquQuery, conn);
            object SIMSvalue = SIMSboxCommand.ExecuteScalar();
            object boxValue = ServerboxCommand.ExecuteScalar();
            // ExecuteScalar returns null when the query finds no row, so a missing code counts as
            // trial.
            if ((SIMSvalue != null) && (boxValue != null))
            {
              try
              {
                string boxSIMSValue = DRADANOR.Common.Utils.decrypt(SIMSvalue.ToString(), "");
                string boxIValue = DRADANOR.Common.Utils.decrypt(boxValue.ToString(), "");
                // If either decrypt call throws, the empty catch skips this whole test, including
                // the raw-text checks, and the result stays false.
                if ((boxSIMSValue.Equals("Trial", StringComparison.OrdinalIgnoreCase)) || (boxIValue.Equals("Trial", StringComparison.OrdinalIgnoreCase)) || (SIMSvalue.ToString().Equals("Trial", StringComparison.OrdinalIgnoreCase)) || (boxValue.ToString().Equals("Trial", StringComparison.OrdinalIgnoreCase)))
                {
                  isTrial = true;
                }
              }
              catch { }
            }
            else
            {
              isTrial = true;
            }
          }
          catch (Exception ex)
          {
            isTrial = true;
            ServiceUtils.ErrorLog("Check Trial (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
          }
        }
      }
      catch (Exception ex)
      {
        isTrial = true;
        ServiceUtils.ErrorLog("Check Trial (WorkerThreadClass - outer try/catch) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
      }
      finally
      {
        conn.Close();
      }
      return isTrial;
    }

    /// <summary>
    /// Creates the failure folder and moves each scan that still exists into it under its own file
    /// name. The first error stops the loop and is logged with the name of the file being moved;
    /// later scans stay where they were. File.Move throws if a file of the same name is already in
    /// the folder.
    /// </summary>
    private void MoveToFailures(string failurePath)
    {
      string fileName = "";
      try
      {
        // CreateDirectory does nothing when the folder exists, so a second failure call for the
        // same job reuses it.
        Directory.CreateDirectory(failurePath);
        foreach (string file in this.imageFiles)
        {
          if (File.Exists(file))
          {
            fileName = Path.GetFileName(file);
            File.Move(file, failurePath + fileName);
          }
        }
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("MovoToFailures : " + fileName + System.Environment.NewLine + ex.Message);
      }
    }

    /// <summary>
    /// Inserts one Jobs row per job event. jobID is the run's time string, personID is 0 for
    /// failures not tied to a person, and ActionDate is taken at insert time. Errors are only
    /// logged, so a lost row does not stop the job.
    /// </summary>
    private void SaveJobInfo(string jobID, string batchID, string status, string comments, int personID, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand cmd = new SqlCommand("INSERT INTO Jobs(JobID,BatchID,ActionDate,Status,Comments,PersonID) VALUES(@JobID,@BatchID,@ActionDate,@Status,@Comments,@PersonID)", conn);
          cmd.Parameters.Add("@BatchID", System.Data.SqlDbType.NVarChar).Value = batchID;
          cmd.Parameters.Add("@JobID", System.Data.SqlDbType.NVarChar).Value = jobID;
          cmd.Parameters.Add("@Comments", System.Data.SqlDbType.NVarChar).Value = comments;
          cmd.Parameters.Add("@ActionDate", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
          cmd.Parameters.Add("@Status", System.Data.SqlDbType.NVarChar).Value = status;
          cmd.Parameters.Add("@PersonID", System.Data.SqlDbType.BigInt).Value = personID;
          cmd.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("SaveJobInfo (WorkerThreadClass) - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Watermarks each path and collects the returned paths, which equal the inputs because
    /// AddWaterMark rewrites files in place. Only an exception escaping AddWaterMark would end the
    /// loop early, returning just the paths handled so far.
    /// </summary>
    private System.Collections.Generic.List<string> AddWatermarks(System.Collections.Generic.List<string> files)
    {
      System.Collections.Generic.List<string> watermarkedFiles = new System.Collections.Generic.List<string>();
      try
      {
        foreach (string file in files)
        {
          string fileTargetPath = AddWaterMark(file);
          watermarkedFiles.Add(fileTargetPath);
        }
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("AddWatermarks (WorkerThreadClass) : " + ex.Message);
      }
      return watermarkedFiles;
    }

    /// <summary>
    /// The same as the list version but for CreatePDF output: each entry is rebuilt as a new
    /// FileDetails with its original page range. An entry that is not a FileDetails throws
    /// InvalidCastException in the foreach, and the returned list then holds only the entries
    /// before it.
    /// </summary>
    private System.Collections.ArrayList AddWatermarks(System.Collections.ArrayList files)
    {
      System.Collections.ArrayList watermarkedFiles = new System.Collections.ArrayList();
      try
      {
        foreach (ScanDocument.FileDetails file in files)
        {
          string fileTargetPath = AddWaterMark(file.FullPath);
          watermarkedFiles.Add(new ScanDocument.FileDetails(fileTargetPath, file.OriginalPageRange));
        }
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("AddWatermarks(ArrayList) (WorkerThreadClass) : " + ex.Message);
      }
      return watermarkedFiles;
    }
    
    /// <summary>
    /// Stamps 'TRIAL MODE' across every page and writes the result back over the original, so the
    /// returned path is the input path. The stamped copy is first written beside it, so 'scan.pdf'
    /// becomes 'scan_t.pdf'. Any error is logged, and the input path is returned in whatever state
    /// the file was left.
    /// </summary>
    private string AddWaterMark(string file)
    {
      string resultPath = file.Replace(".pdf", "_t.pdf");

      try
      {
        PdfReader preader = new PdfReader(file);
        using (FileStream pfs = new FileStream(resultPath, FileMode.OpenOrCreate))
        {
          PdfStamper pstamp = new PdfStamper(preader, pfs);

          // PDF pages are numbered from 1. Each page gets bold Helvetica at size 100, red at 0.9
          // fill opacity, centred (alignment 1) on the middle of the page and rotated 45 degrees.
          // The size is read with rotation, so the centre matches the page as displayed.
          for (int i = 1; i <= preader.NumberOfPages; i++)
          {
            iTextSharp.text.Rectangle prect = preader.GetPageSizeWithRotation(i);
            PdfContentByte overpcontent = pstamp.GetOverContent(i);
            overpcontent.SetFontAndSize(BaseFont.CreateFont("Helvetica-Bold", BaseFont.CP1252, false), 100);
            PdfGState OverGs = new PdfGState();
            OverGs.FillOpacity = 0.9f;
            overpcontent.SetGState(OverGs);
            overpcontent.SetColorFill(iTextSharp.text.BaseColor.Red);
            overpcontent.BeginText();
            overpcontent.ShowTextAligned(1, "TRIAL MODE", (prect.Width / 2), (prect.Height / 2), 45);
            overpcontent.EndText();
          }
          // Closing the stamper finishes writing the stamped PDF into the stream before the
          // original is replaced below.
          pstamp.Close();
          pfs.Close();
        }
        // A failed delete is ignored, but File.Move then throws because the name is still taken.
        // The outer catch logs that, and the unstamped original stays in place.
        try
        {
          File.Delete(file);
        }
        catch { }
        // Puts the stamped copy under the original name so callers keep using the same path.
        File.Move(resultPath, file);
      }
      catch (Exception ex)
      {
        ServiceUtils.ErrorLog("AddWatermark (WorkerThreadClass) : " + ex.Message + System.Environment.NewLine + ex.StackTrace);
      }
      return file;
    }
    
    /// <summary>
    /// Records a demo-mode upload in the DemoUploads table instead of calling the plugin. Document
    /// type and status codes are turned into display text first. Errors are only logged, so the
    /// caller still writes a Completed Jobs row.
    /// </summary>
    private void AddDocumentsDemoMode(string personID, string summary, string notes, string documentType, string documentStatus, string uploadedBy, string filePath, int personType, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand cmd = new SqlCommand("INSERT INTO DemoUploads(PersonID,Summary,Notes,DocumentType,DocumentStatus,UploadedOn,UploadedBy,FilePath,PersonType) " +
                                                             " VALUES(@PersonID,@Summary,@Notes,@DocumentType,@DocumentStatus,@UploadedOn,@UploadedBy,@FilePath,@PersonType)", conn);
          cmd.Parameters.Add("@PersonID", System.Data.SqlDbType.NVarChar).Value = personID;
          cmd.Parameters.Add("@Summary", System.Data.SqlDbType.NVarChar).Value = summary;
          cmd.Parameters.Add("@Notes", System.Data.SqlDbType.NVarChar).Value = notes;
          cmd.Parameters.Add("@DocumentType", System.Data.SqlDbType.NVarChar).Value = GetDemoDocType(documentType);
          cmd.Parameters.Add("@DocumentStatus", System.Data.SqlDbType.NVarChar).Value = GetDemoDocStatus(documentStatus); ;
          cmd.Parameters.Add("@UploadedOn", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
          cmd.Parameters.Add("@UploadedBy", System.Data.SqlDbType.NVarChar).Value = uploadedBy;
          cmd.Parameters.Add("@FilePath", System.Data.SqlDbType.NVarChar).Value = filePath;
          cmd.Parameters.Add("@PersonType", System.Data.SqlDbType.Int).Value = personType;
          cmd.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception e)
      {
        ServiceUtils.ErrorLog("AddDocumentsDemoMode (WorkerThreadClass) - " + e.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Maps a document type code to display text by exact, case-sensitive match. 'general' or
    /// 'EXAMS', like null and unknown codes, fall through to 'Not Specified'.
    /// </summary>
    private string GetDemoDocType(string docCategory)
    {
      string type = "Not Specified";
      try
      {
        switch (docCategory)
        {
          case "NOTSPEC":
            type = "Not Specified";
            break;
          case "GENERAL":
            type = "General Document";
            break;
          case "LETTER":
            type = "Letter";
            break;
          case "SENDOC":
            type = "SEN Document";
            break;
          case "SENFDESC":
            type = "SEN Full Description";
            break;
          case "SENRINV":
            type = "SEN Review Invitation";
            break;
          case "SENRRPT":
            type = "SEN Review Report";
            break;
          case "STUDMED":
            type = "Student Medical Note";
            break;
          case "PROF":
            type = "Profiles Document";
            break;
          case "EMAAPPEAL":
            type = "EMA Appeal Document";
            break;
          case "ASSESSMENT":
            type = "AM Individual Report";
            break;
          case "Exams":
            type = "Statement of Results";
            break;
          case "PEP":
            type = "Personal Education Plan";
            break;
          case "CLPDOC":
            // This text is stored with the characters '&amp;' exactly as written, not as a single
            // ampersand.
            type = "C&amp;LP Document";
            break;
          case "IMPAIRNOTE":
            type = "Staff Impairment Note";
            break;
          case "STFABSNOTE":
            type = "Staff Absence Note";
            break;
          case "EMPMEDNOTE":
            type = "Staff Medical Note";
            break;
          case "CONTRANOTE":
            type = "Staff Contract Note";
            break;
          case "ENQUIRY":
            type = "Enquiry Documents";
            break;
          case "COMMN":
            type = "Communication Documents";
            break;
          case "BULLETIN":
            type = "School Bulletin";
            break;
          case "SANOTE":
            type = "Staff Service Agreement Note";
            break;
          default:
            // do nothing because type will be returned at the end of the function
            break;
        }
        return type;
      }
      catch (Exception e)
      {
        ServiceUtils.ErrorLog("GetDemoDocType (WorkerThreadClass) - " + e.Message);
      }
      return type;
    }

    /// <summary>
    /// Maps the stored status '0', '1' or '2' to Public, Private or Confidential. Any other value,
    /// including null, gives Public.
    /// </summary>
    private string GetDemoDocStatus(string docStatus)
    {
      string status = "Public";
      try
      {
        switch (docStatus)
        {
          case "0":
            status = "Public";
            break;
          case "1":
            status = "Private";
            break;
          case "2":
            status = "Confidential";
            break;
          default:
            // do nothing because status will be returned at the end of the function
            break;
        }
        return status;
      }
      catch (Exception e)
      {
        ServiceUtils.ErrorLog("GetDemoDocStatus (WorkerThreadClass) - " + e.Message);
      }
      return status;
    }

    #endregion





  }
}
