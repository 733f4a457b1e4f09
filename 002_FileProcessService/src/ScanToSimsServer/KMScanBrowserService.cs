/*
 * Hosts an OpenAPI SDK scan browser server on a given port, accepts scan sessions and, when a
 * device reports a finished job, moves the scanned files out of an FTP drop folder.
 * StartScanBrowserServer wires three event handlers, starts the server and starts a timer that
 * restarts the server if it stops. On job completion a new thread waits for ".end" marker files in
 * the folder named after the device's MfpNode. For each marker it reads a target name from the
 * job's "_2.kmcf" control file, deletes the marker and control files, and moves the other job
 * files into a "Process" subfolder under that name. A static lock serializes these moves across
 * threads.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

using DRADANOR.Common;

using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using System.Xml;

namespace ScanToSimsServer
{
    public class KMScanBrowserService
    {
        /// <summary>
        /// Held in a field so the timer stays referenced for as long as the service runs.
        /// </summary>
        private Timer timerSTAServer = null;

        private ScanBrowserServer STABrowserServer = null;

        /// <summary>
        /// Static, so moves from every instance and every completion thread run one at a time.
        /// </summary>
        private static readonly object renameLock = new object();

        public KMScanBrowserService()
        {

        }

        /// <summary>
        /// Errors are logged rather than thrown, and if StartService throws, the restart timer is
        /// never created.
        /// </summary>
        public void StartScanBrowserServer(int port)
        {
            try
            {
                SDKServicePointManager.Log.LogLevel = SDKLogLevel.ERR;

                STABrowserServer = new ScanBrowserServer();

                STABrowserServer.SessionBegin += new SessionBeginEventHandler(OnSessionBegin);
                STABrowserServer.JobStartConfirm += new JobStartConfirmEventHandler(OnJobStartConfirm);
                STABrowserServer.JobStatusNotify += new JobStatusNotifyEventHandler(OnJobStatusNotify);

                STABrowserServer.Port = port;

                STABrowserServer.StartService();

                try
                {
                    // First check after one minute, then every two minutes; a timer failure is
                    // logged on its own so the already started server keeps running.
                    timerSTAServer = new Timer(TimerTickSTAServer, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(2));
                }
                catch (Exception ex)
                {
                    ServiceUtils.ErrorLog("KMScanBrowserService.Start (status check timer) : " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("KMScanBrowserService.Start - " + ex.Message);
            }
        }

        private void OnSessionBegin(object sender, SessionBeginEventArgs e)
        {
            try
            {
                // Echoes the request's session ID and accepts the session; a failed cast or
                // assignment falls to the catch, which rejects it with Result false.
                e.Response.SessionID = ((KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests.ScanDevRequest)e.Request).SessionID;
                ((KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests.ScanDevResponse)e.Response).Result = true;
            }
            catch (Exception ex)
            {
                ((KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests.ScanDevResponse)e.Response).Result = false;
                ServiceUtils.ErrorLog("KMScanBrowserService.OnSessionBegin - " + ex.Message);
            }
        }

        private void OnJobStartConfirm(object sender, JobStartConfirmEventArgs e)
        {
        }

        private void OnJobStatusNotify(object sender, JobStatusNotifyEventArgs e)
        {
            try
            {
                // Only complete and error statuses are acted on; other statuses are ignored.
                if (e.Report.Status == JobStatusType.JOBSTATUS_COMPLETE)
                {
                    // Runs on its own thread so the SDK callback returns at once while the file
                    // wait, up to about 150 seconds, goes on.
                    Thread renameThr = new Thread(RenameAndMoveFiles);
                    // Packed by position as job ID then MfpNode, which is how RenameAndMoveFiles
                    // unpacks them.
                    renameThr.Start(new object[] { e.Report.JobID, ((KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests.ScanDevReport)e.Report).MfpNode });
                }
                else if (e.Report.Status == JobStatusType.JOBSTATUS_ERROR)
                {
                    ServiceUtils.ErrorLog(string.Format("KMScanBrowserService.JobStatus : Scan Job Error (JobID={0})", e.Report.JobID));
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("KMScanBrowserService.OnJobStatusNotify: " + ex.Message);
            }
        }
        /// <summary>
        /// Returns the text of the first element named DMSAFILENAME, matched case-insensitively, or
        /// "" if the file is missing or unreadable or has no such element.
        /// </summary>
        private string GetScanFileName(string controlFile)
        {
            string filename = "";
            try
            {
                using (XmlTextReader reader = new XmlTextReader(new StringReader(File.ReadAllText(controlFile))))
                {
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.Name.Equals("DMSAFILENAME", StringComparison.OrdinalIgnoreCase))
                        {
                            filename = reader.ReadString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("KMScanBrowserService.GetScanFileName: " + ex.Message+Environment.NewLine+ex.StackTrace);
            }
            return filename;
        }
        private void RenameAndMoveFiles(object parameters)
        {
            try
            {
                object[] args = (object[])parameters;
                // Replaced later by each marker's base name, so every pending job in the folder is
                // handled, not only the reported one.
                string jobId = args[0].ToString();
                string folder = args[1].ToString();
                string ftpPath = ServiceUtils.GetValueFromConfig("FTPPath", @"C:\inetpub\ftpdmsa") + @"\" + folder + @"\";
                DirectoryInfo ftpUserDir = new DirectoryInfo(ftpPath);
                FileInfo[] files = ftpUserDir.GetFiles("*.end");

                int KMScanEndCtr = 0;
                // Polls once a second and gives up silently after 150 tries without moving
                // anything.
                while (files.Length == 0)
                {
                    files = ftpUserDir.GetFiles("*.end");
                    Thread.Sleep(1000);
                    if (++KMScanEndCtr == 150)
                    {
                        return;
                    }
                }

                lock (renameLock)
                {
                foreach (FileInfo file in files)
                {
                    // Another thread may have handled this job while this one waited on the lock.
                    if (!File.Exists(file.FullName))
                    {
                        continue;
                    }
                    // For example, "123.end" gives job "123" and control file "123_2.kmcf".
                    jobId = Path.GetFileNameWithoutExtension(file.Name);
                    //Send kmcf info as filename
                    string filename = GetScanFileName(ftpPath + jobId + "_2.kmcf");
                    DirectoryInfo ftpsubdir = new DirectoryInfo(ftpPath);
                    // The prefix match also catches other jobs such as "1234.pdf"; the check below
                    // filters them out.
                    FileInfo[] ftpsubfiles = ftpsubdir.GetFiles(jobId + "*");

                    if (!Directory.Exists(ftpPath + "Process"))
                    {
                        Directory.CreateDirectory(ftpPath + "Process");
                    }
                    string processDir = Path.GetFullPath(ftpPath + "Process").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    foreach (FileInfo x in ftpsubfiles)
                    {
                        // Skips a name whose character after the job ID is a letter or digit, so
                        // for job "123" "1234.pdf" is skipped but "123.pdf" and "123_1.pdf" are
                        // kept.
                        if (x.Name.Length > jobId.Length && char.IsLetterOrDigit(x.Name, jobId.Length))
                        {
                            continue;
                        }
                        if (x.Name.EndsWith(".end", StringComparison.OrdinalIgnoreCase) || x.Name.EndsWith("_1.kmcf", StringComparison.OrdinalIgnoreCase) || x.Name.EndsWith("_2.kmcf", StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(x.FullName);
                        }
                        else
                        {
                            // Every occurrence of the job ID in the name is replaced, so "123.pdf"
                            // with control name "Invoice" becomes Process\Invoice.pdf.
                            string targetPath = Path.GetFullPath(ftpPath + "Process" + @"\" + x.Name.Replace(jobId, filename));
                            // If the resolved path leaves the Process folder, for example through
                            // ".." in the control name, the original file name is used instead.
                            if (!targetPath.StartsWith(processDir, StringComparison.OrdinalIgnoreCase))
                            {
                                ServiceUtils.ErrorLog(string.Format("KMScanBrowserService.RenameAndMoveFiles : Invalid file name in control file (JobID={0})", jobId));
                                targetPath = processDir + x.Name;
                            }
                            // File.Move throws if the target already exists, and the outer catch
                            // then ends the whole pass, leaving the remaining files in place.
                            File.Move(x.FullName, targetPath);
                        }
                    }
                }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("KMScanBrowserService.RenameAndMoveFiles: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// The timer is created only after a successful start, so STABrowserServer is set whenever
        /// this runs.
        /// </summary>
        private void TimerTickSTAServer(object state)
        {
            try
            {
                if (!STABrowserServer.IsStarted)
                {
                    ServiceUtils.ErrorLog("KMScanBrowserService.TimerTickSTAServer : Starting STABrowserServer");
                    STABrowserServer.StartService();
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("KMScanBrowserService.TimerTickSTAServer : " + ex.Message);
            }
        }

    }
}
