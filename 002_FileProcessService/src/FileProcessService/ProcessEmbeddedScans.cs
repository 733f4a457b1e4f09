using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using ScanToSimsServer;

namespace FileProcessService
{
    /// <summary>
    /// To process files found with embedded scans (XMP) in the metadata.
    /// These are files that have been processed before and copied back to the same watch folders
    /// and it needs to be processed again as it has processed script that is different
    /// and exists before
    /// </summary>
    public class ProcessEmbeddedScans
    {
        // to store the file name
        private string fullPath = "";

        /// <summary>
        /// The path is the file's location in the watch folder; it is also the key removed from the
        /// shared in-progress list.
        /// </summary>
        public ProcessEmbeddedScans(string path)
        {
            fullPath = path;
        }

        /// <summary>
        /// This thread task id to _move file out to temp folder for processing.
        /// This is the _only way it can work.... see explanation below
        /// </summary>
        public void ThreadTask(Object proFiles)
        {
            // The argument must be a List<string>. This cast is outside the try, so a wrong type
            // escapes the thread.
            List<string> pFile = (List<string>)proFiles;
            try
            {
                FileInfo file = new FileInfo(fullPath);
                DateTime started = DateTime.Now;
                // The file is checked every 500 ms for up to 5 minutes, which is about 600 checks,
                // while another process still holds it.
                while (Watcher.IsFileLocked(file))
                {
                    // if the file does not exists anymore,
                    // do not finish the rest of the tasks below
                    if (!System.IO.File.Exists(fullPath))
                    {
                        // Remove the file from the list of being processed
                        lock(pFile)
                        {
                            // Every exit removes the path under the list lock, so a later watcher
                            // event can pick the file up again.
                            pFile.Remove(fullPath);
                        }

                        ServiceUtils.DebugLog(true, "File not found (so stopping the process): " + fullPath);
                        return;
                    }

                    // no finishing in (du) time.. do not hold the thread for long
                    if ((DateTime.Now - started).TotalMinutes > 5) // or some large value that makes sense -- in this case five Minutes
                    {
                        ServiceUtils.DebugLog(true, "File locked for more than 5 mins: " + fullPath);
                        lock (pFile)
                        {
                            pFile.Remove(fullPath);
                        }
                        return;
                    }

                    Thread.Sleep(500);
                }
                
                // You have to move the file out to a temp folder, that's the only way it can work..
                // else it can't do rename etc
                string tempPath = ServiceUtils.ReturnExecutionFolder() + "temp\\\\";
                if (!System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                tempPath += file.Name;

                // A file with the same name left in the temp folder makes the move fail; the catch
                // below then clears the path from the list.
                file.MoveTo(tempPath);

                List<string> fileTemp = new List<string>();
                fileTemp.Add(tempPath);

                // Remove the file from the list of being processed
                lock (pFile)
                {
                    // The original path is released before processing starts, because the file is
                    // no longer in the watch folder.
                    pFile.Remove(fullPath);
                }

                // At this stage, everything is changed, the file is in temp folder
                // and start processing with name changed.
                ServiceUtils.DebugLog(true, "Start processing: " + tempPath);
                WorkerThreadClass w = new WorkerThreadClass(fileTemp);
                w.ThreadTaskEmbedded();
            }
            catch (System.Exception e)
            {
                ServiceUtils.ErrorLog("ProcessEmbeddedScans.ThreadTask : " + e.Message);
                lock (pFile)
                {
                    pFile.Remove(fullPath);
                }
                // Logging the full message chain must not throw out of the thread, so any error
                // here is swallowed.
                try
                {
                    ServiceUtils.ErrorLog("ProcessEmbeddedScans.ThreadTask (INNER) : " + ServiceUtils.GetaAllMessages(e));
                }
                catch { }
            }
        }

    }
}
