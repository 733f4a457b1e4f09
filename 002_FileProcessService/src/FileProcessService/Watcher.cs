/*
 * Polls one folder for new scan files and hands each one to a background processing thread.
 * StartWatch loops while the service runs, lists the folder about every two seconds and skips
 * paths already recorded in processedFiles. PDFs go straight to a ProcessEmbeddedScans thread, and
 * other files go through ProcessFile on the scan thread. ProcessFile waits until a file can be
 * opened exclusively, then starts one WorkerThreadClass thread per TIFF. JPEGs are instead
 * collected under jpgLock into a batch, which a timer hands to a single worker. processedFiles is
 * shared with the PDF threads and guarded by locking on the list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using ScanToSimsServer;
using System.Configuration;
using System.Data.SqlClient;

namespace FileProcessService
{
    public class Watcher
    {
        public string subDirectory = "";
        /// <summary>
        /// Non-null only while a JPEG batch is pending; the first JPEG of a batch creates it and
        /// ProcessJpgFiles clears it once the batch is handed off.
        /// </summary>
        System.Timers.Timer processTimer;
        /// <summary>
        /// Guards processTimer and imageFilesJpg, because the timer's Elapsed handler runs on a
        /// different thread from the scan loop that adds JPEGs.
        /// </summary>
        private readonly object jpgLock = new object();
        public Watcher(string directory)
        {
            subDirectory = directory;
            processedFiles = new List<string>();
        }

        /// <summary>
        /// Holds the current JPEG batch and stays null until the first JPEG arrives. Each new batch
        /// gets a new list rather than a cleared one, so this class never changes a list after
        /// giving it to a worker.
        /// </summary>
        List<string> imageFilesJpg;
        /// <summary>
        /// Holds full paths as returned by Directory.GetFiles. A path is removed only if its file
        /// disappears while waiting for its lock. Files with unhandled extensions, or files that
        /// stayed locked past five minutes, are therefore never picked up again.
        /// </summary>
        List<string> processedFiles;//file names do not change so have to keep list of processed files

        /// <summary>
        /// Blocks the calling thread until FileProcessService.IsServiceRunning turns false. The
        /// inner loop wakes every 200 ms and scans only when at least two seconds have passed since
        /// the last scan ended, so a slow pass delays the next scan rather than overlapping it.
        /// </summary>
        public void StartWatch()
        {
            while (FileProcessService.IsServiceRunning == true)
            {
            try
            {
                // Starting two seconds in the past makes the first pass scan at once, including
                // after a restart from the catch block.
                var lastFileScan = DateTime.Now.AddSeconds(-2);
                while (FileProcessService.IsServiceRunning == true)
                {
                    TimeSpan ts = DateTime.Now - lastFileScan;
                    if (ts.TotalSeconds >= 2)
                    {
                        // The folder listing is taken once per pass, so files that arrive during a
                        // long pass wait for the next one.
                        foreach (string file in Directory.GetFiles(subDirectory).ToList().Except(processedFiles).ToList())
                        {
                            if (file.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                            {
                                // The path is recorded before the thread starts so the next scan
                                // cannot dispatch the same PDF twice.
                                lock (processedFiles)
                                {
                                    processedFiles.Add(file);
                                }
                                Thread processDocuments = new Thread(new ProcessEmbeddedScans(file).ThreadTask);
                                processDocuments.Start(processedFiles);
                                // Blocks the scan loop after each PDF: with the default "20" this
                                // is 20 × 1000 = 20000 ms, so three new PDFs in one pass hold up
                                // the rest of the folder for a minute. A non-numeric setting
                                // throws into the catch below after the thread has already
                                // started.
                                Thread.Sleep(Int32.Parse(ServiceUtils.GetValueFromConfig("PDFProcessDelay", "20"))*1000);
                            }
                            else
                            {
                                lock (processedFiles)
                                {
                                    processedFiles.Add(file);
                                }
                                // Runs on the scan thread, so a file that stays locked can hold up
                                // scanning for up to five minutes.
                                ProcessFile(file);
                            }
                        }

                        lastFileScan = DateTime.Now;
                    }

                    if (ts.TotalMinutes >= 30)
                    {
                        ServiceUtils.DebugLog(true,"Status Check - File watcher loop running for: "+ subDirectory);
                    }
                    Thread.Sleep(200);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the current pass. The outer loop waits and then scans
                // the folder again while the service is running.
                ServiceUtils.ErrorLog("Watcher.StartWatch : " + ex.Message);
                try
                {
                    ServiceUtils.ErrorLog("Watcher.StartWatch (INNER) : " + ServiceUtils.GetaAllMessages(ex));
                }
                catch
                {
                }
            }
            Thread.Sleep(2000);
            }
        }
       
        /// <summary>
        /// Waits for the file to become free, then routes it by extension, ignoring case; any other
        /// extension is ignored. Exceptions are logged and swallowed, and the path stays in
        /// processedFiles.
        /// </summary>
        void ProcessFile(string fullPath)
        {
            try
            {
                if (fullPath.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || fullPath.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileInfo = new FileInfo(fullPath);
                    var startTime = DateTime.Now;
                    // Polls every 500 ms. A deleted file also reports as locked, because
                    // FileNotFoundException is an IOException, so File.Exists is what tells
                    // deletion apart from a real lock. Removing the path lets a file with the same
                    // name be picked up if it reappears.
                    while (IsFileLocked(fileInfo))
                    {
                        if (!File.Exists(fullPath))
                        {//file no longer exists
                            lock (processedFiles)
                            {
                                processedFiles.Remove(fullPath);
                            }
                            ServiceUtils.DebugLog(true, "File not found (so stopping the process): " + fullPath);
                            return;
                        }
                        else if ((DateTime.Now - startTime).TotalMinutes > 5) //file locked for more then 5 mins
                        {
                            ServiceUtils.DebugLog(true, "File locked for more than 5 mins: " + fullPath);
                            // The path stays in processedFiles, so this file is not retried.
                            return;
                        }
                        Thread.Sleep(500);
                    }

                    lock (jpgLock)
                    {
                    // The first JPEG of a batch starts the countdown; later JPEGs only join the
                    // list and do not restart the timer. Example: with ScanPeriod 30, a.jpg
                    // arriving at 0 s and b.jpg at 10 s are both handed over together at 30 s.
                    if (processTimer == null)
                    {
                        string connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
                        // A non-numeric ScanPeriod makes Int32.Parse throw. The catch then logs
                        // it, no timer is created and this file is not added to any batch.
                        int timerSeconds = Int32.Parse(DRADANOR.Common.Utils.GetParam("ScanPeriod", "30",connectionString));
                        processTimer = new System.Timers.Timer(timerSeconds * 1000);
                        processTimer.Elapsed += new System.Timers.ElapsedEventHandler(ProcessJpgFiles);
                        processTimer.Start();
                        ServiceUtils.DebugLog(true, "Waiting for " + timerSeconds + " secs for all Jpegs");
                        imageFilesJpg = new List<string>();
                    }

                    // Contains keeps a path from entering the same batch twice.
                    if (!imageFilesJpg.Contains(fullPath))
                    {
                        imageFilesJpg.Add(fullPath);
                    }
                    }
                }
                else if (fullPath.EndsWith(".tif", StringComparison.OrdinalIgnoreCase) || fullPath.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileInfo = new FileInfo(fullPath);
                    var startTime = DateTime.Now;
                    while (IsFileLocked(fileInfo))
                    {
                        if (!File.Exists(fullPath))
                        {//file no longer exists
                            lock (processedFiles)
                            {
                                processedFiles.Remove(fullPath);
                            }
                            ServiceUtils.DebugLog(true, "File not found (so stopping the process): " + fullPath);
                            return;
                        }
                        else if ((DateTime.Now - startTime).TotalMinutes > 5)//file locked for more then 5 mins
                        {
                            ServiceUtils.DebugLog(true, "File locked for more than 5 mins: " + fullPath);
                            return;
                        }
                        Thread.Sleep(500);
                    }

                    WorkerThreadClass workerThreadClass = new WorkerThreadClass(new List<string>() { fullPath });
                    ThreadStart processDocuments;
                    // A case-sensitive "MailM_" prefix on the file name selects the mail-merge
                    // task.
                    if (new FileInfo(fullPath).Name.StartsWith("MailM_"))
                    {
                        processDocuments = new ThreadStart(workerThreadClass.ThreadTaskEmbeddedMailMerge);
                    }
                    else
                    {
                        processDocuments = new ThreadStart(workerThreadClass.ThreadTask);
                    }

                    Thread thr = new Thread(processDocuments);
                    thr.Start();
                    ServiceUtils.DebugLog(true, "Start processing: " + fullPath);
                }
                else if (fullPath.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileInfo = new FileInfo(fullPath);
                    var startTime = DateTime.Now;
                    while (IsFileLocked(fileInfo))
                    {
                        if (!File.Exists(fullPath))
                        {//file no longer exists
                            lock (processedFiles)
                            {
                                processedFiles.Remove(fullPath);
                            }
                            ServiceUtils.DebugLog(true, "File not found (so stopping the process): " + fullPath);
                            return;
                        }
                        else if ((DateTime.Now - startTime).TotalMinutes > 5)//file locked for more then 5 mins
                        {
                            ServiceUtils.DebugLog(true, "File locked for more than 5 mins: " + fullPath);
                            return;
                        }
                        Thread.Sleep(500);
                    }

                    string destinationFolder = ServiceUtils.ReturnExecutionFolder() + "temp\\\\";

                    if (!Directory.Exists(destinationFolder))
                    {
                        Directory.CreateDirectory(destinationFolder);
                    }

                    destinationFolder += fileInfo.Name;

                    fileInfo.MoveTo(destinationFolder);

                    Thread processDocuments =  new Thread(new WorkerThreadClass(new List<string>() { destinationFolder }).ThreadTaskEmbedded);
                    processDocuments.Start();
                    ServiceUtils.DebugLog(true, "Start processing: " + destinationFolder);

                    lock (processedFiles)
                    {
                        processedFiles.Remove(fullPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("Watcher.ProcessFile : " + ex.Message);
                try
                {
                    ServiceUtils.ErrorLog("Watcher.fileSystemWatcher_Created (INNER) : " + ServiceUtils.GetaAllMessages(ex));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles the timer's Elapsed event, which runs on a thread-pool thread rather than the
        /// scan thread.
        /// </summary>
        void ProcessJpgFiles(object sender, System.Timers.ElapsedEventArgs args)
        {
            try
            {
                lock (jpgLock)
                {
                // The sender check ignores an Elapsed event raised by a timer that is no longer
                // the current processTimer.
                if (sender == processTimer && imageFilesJpg.Count > 0)
                {
                    // All paths share one folder, so sorting by full path orders the batch by file
                    // name.
                    imageFilesJpg.Sort();

                    WorkerThreadClass workerThreadClass = new WorkerThreadClass(imageFilesJpg);
                    ThreadStart processDocuments;
                    // Only the first file after sorting decides the task for the whole batch.
                    if (new FileInfo(imageFilesJpg[0]).Name.StartsWith("MailM_"))
                    {
                        processDocuments = new ThreadStart(workerThreadClass.ThreadTaskEmbeddedMailMerge);
                    }
                    else
                    {
                        processDocuments = new ThreadStart(workerThreadClass.ThreadTask);
                    }

                    Thread thr = new Thread(processDocuments);
                    thr.Start();
                    ServiceUtils.DebugLog(true, "Start processing Jpegs: "+imageFilesJpg.Count+" files found");

                    // Stopping and nulling the timer inside the lock means the next JPEG starts a
                    // fresh batch with a new list.
                    processTimer.Stop();
                    processTimer = null;
                }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("Watcher.ProcessJpgFiles : " + ex.Message);
            }
        }

        /// <summary>
        /// Tries an exclusive read-write open; any IOException, such as a sharing violation or a
        /// missing file, counts as locked. Other exceptions, such as UnauthorizedAccessException on
        /// a read-only file, reach the caller. The stream is closed at once, so another process can
        /// lock the file again right after this returns false.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
    }

    /// <summary>
    /// Pairs a batch id with a person id and holds no logic.
    /// </summary>
    public class ProcessedTicket
    {
        public string BatchID;
        public int PersonID;

        public ProcessedTicket(string batchID, int personID)
        {
            BatchID = batchID;
            PersonID = personID;
        }
    }
}
