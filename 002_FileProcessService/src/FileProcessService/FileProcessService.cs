/*
 * Runs as a Windows service whose start-up work is pushed onto a background thread, so OnStart
 * returns at once. That thread waits until SQL Server answers, reads its settings through
 * connectionString, refreshes config files, and signs into a plugin. It then starts folder-watcher
 * threads, file watchers, an FTP site, a scan server, and two timers. connectionString is written
 * by the start-up thread before any of these start and is read by all of them afterwards.
 * Scheduled and triggered restarts are done by launching a separate shell that stops and starts
 * the service, and OnStop only turns off the watchers and timers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.InteropServices;
using FileProcessService.AppCode;
using System.Linq;
using System.Configuration;
using GenericPluginMasterInterfaceNamespace;
using DRADANOR.Common;
using ScanToSimsServer;

namespace FileProcessService
{
    public partial class FileProcessService : ServiceBase
    {
        private List<string> imageFilesJpg;

        // SERVICE METHODS ONLY////////////////////////////////////////////////////////////////////////////////////////////////////////

        private string connectionString;
        /// <summary>
        /// Watches the execution folder for connect.ini. It is created in the constructor, so
        /// OnStop has an object to dispose even if start-up failed before setting its path.
        /// </summary>
        private FileSystemWatcher connectFileWatcher;
        private FileSystemWatcher versionUpdateFileWatcher;
        /// <summary>
        /// Static, so it is shared by every instance. It is set to true by the start-up thread
        /// after the config step, even if that step failed, and set back to false in OnStop.
        /// </summary>
        public static bool IsServiceRunning;
        private Thread startupThread;
        /// <summary>
        /// Stays null if start-up never reaches its creation. OnStop disposes it inside a try block
        /// for that reason.
        /// </summary>
        private System.Threading.Timer timerLicenseCheck;
        private System.Threading.Timer timer;

        public FileProcessService()
        {
            InitializeComponent();

            imageFilesJpg = new List<string>();
            connectFileWatcher = new FileSystemWatcher();
            versionUpdateFileWatcher = new FileSystemWatcher();
        }

        protected override void OnStart(string[] args)
        {
            // A background thread does not keep the process alive. The SQL wait loop inside it can
            // run without limit without holding up the service control manager's start request.
            startupThread = new Thread(new ThreadStart(this.StartupThread));
            startupThread.Name = "Startup Thread";
            startupThread.IsBackground = true;
            startupThread.Start();
        }

        private void StartupThread()
        {
            try
            {
                // If the named connection string is missing, the indexer returns null and reading
                // .ConnectionString throws. The outer catch logs that, and nothing else in
                // start-up runs.
                connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;

                //Doesn't matter if this fails - process should get through on 2nd attempt or unused source will have been created
                try
                {
                    // Each call sits in one try block, so if the first source already exists and
                    // throws, the second is not attempted on this run.
                    EventLog.CreateEventSource("DRADANOR for SIMS Process Service", "Application");
                    EventLog.CreateEventSource("Document Management Server Assistant for SIMS", "Application");
                }
                catch
                { }

                bool sqlOpen = false;
                DateTime NotifyTimer = DateTime.Now;
                SqlConnection con = new SqlConnection(connectionString);
                using (con)
                {
                    // Retries the open once a minute for as long as it takes. The break leaves the
                    // loop as soon as Open succeeds, so the sleep runs only after a failure.
                    while (!sqlOpen)
                    {
                        try
                        {
                            con.Open();
                            sqlOpen = true;
                            break;
                        }
                        catch
                        {
                            Thread.Sleep(60000);
                        }

                        
                        // Logs at most once per 15 minutes during the outage. For example, with a
                        // failure every 60 s, the 15th failed attempt brings the elapsed time to
                        // 15 minutes, logs, and resets the clock.
                        if ((int)(DateTime.Now - NotifyTimer).TotalMinutes >= 15)
                        {
                            ServiceUtils.DebugLog(true, "Unable to access SQL Server");

                            NotifyTimer = DateTime.Now;
                        }
                    }

                    //Check if trial is running
                    ServiceUtils.ActivateTrial(connectionString);

                    string executionPath = ServiceUtils.ReturnExecutionFolder();
                    // Stays empty when DemoMode is true, and the version watcher further down is
                    // then given this empty path.
                    string SIMSDir = "";

                    //Update config files
                    try
                    {
                        // bool.Parse throws on anything other than True or False in any case. That
                        // jumps to the catch below and skips the whole config and sign-in block.
                        if (!bool.Parse(Utils.GetParam("DemoMode", "False", connectionString)))
                        {
                            SIMSDir = Utils.GetParam("SIMSPath", "", connectionString);
                            if (String.IsNullOrEmpty(SIMSDir))
                            {
                                //If SIMS path not set, try and work it out
                                SIMSDir = ServiceUtils.TryToGuessSIMSPath(connectionString);
                            }

                            // The config files are updated before connect.ini is copied into the
                            // runtime directory, which is where the runtime then finds it.
                            ServiceUtils.UpdateSIMSVersionWinService(SIMSDir, executionPath);
                            ServiceUtils.UpdateSIMSVersionIIS(SIMSDir, executionPath);

                            string RuntimeDir = RuntimeEnvironment.GetRuntimeDirectory();
                            File.Copy(executionPath + "connect.ini", Path.Combine(RuntimeDir, "connect.ini"), true);

                            try
                            {
                                //Logon to SIMS
                                string UserPass = Utils.decrypt(Utils.GetParam("SimsPass", null, connectionString), "ENCRYPTION_KEY_PLACEHOLDER");
                                // Any failure here, from decrypting the password through loading
                                // the bridge plugin, is swallowed with no log entry. Start-up then
                                // goes on without a sign-in.
                                string UserName = Utils.GetParam("SimsUser", null, connectionString);

                                GenericPluginServices PluginManager = new GenericPluginServices();
                                PluginManager.FindPlugins(executionPath + "\\DLLs\\", false);
                                PluginManager.AvailablePlugins.Find(executionPath + "\\DLLs\\SimsBridge.dll").Instance.Initialize(UserName, UserPass, null, null);
                            }
                            catch
                            { }
                        }
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (Update config files) : " + ex.Message);
                    }

                    //Inform monitor thread that process has started
                    IsServiceRunning = true;

                    //Monitor hot folder
                    try
                    {
                        // Runs on its own thread because MonitorHotFolder may loop indefinitely,
                        // waiting for the hot folder to appear.
                        Thread MonitorHotFolder = new Thread(this.MonitorHotFolder);
                        MonitorHotFolder.IsBackground = true;
                        MonitorHotFolder.Start();
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (MonitorHotFolder thread) : " + ex.Message);
                    }

                    //Watch for SIMS version being changed
                    try
                    {
                        connectFileWatcher.Path = executionPath;
                        connectFileWatcher.Filter = "connect.ini";
                        // Both Created and Changed go to the same handler, so either a new or an
                        // edited connect.ini is copied into the runtime directory.
                        connectFileWatcher.Created += new FileSystemEventHandler(connectFileWatcher_Created);
                        connectFileWatcher.Changed += new FileSystemEventHandler(connectFileWatcher_Created);
                        connectFileWatcher.EnableRaisingEvents = true;
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (conect.ini File Watcher) : " + ex.Message);
                    }

                    //Index update and scheduled restart timer
                    try
                    {
                        // Fires once right away and then every 50 s. Because 50 s is less than a
                        // minute, every clock minute gets at least one tick, which TimerTick needs
                        // because it matches exact hour and minute values.
                        timer = new System.Threading.Timer(this.TimerTick, null, TimeSpan.Zero, TimeSpan.FromSeconds(50));
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (Setting index update timer) : " + ex.Message);
                    }

                    //Watch for SIMS version being changed
                    try
                    {
                        // Uses the path worked out in the config step, so a change to the SIMSPath
                        // parameter only takes effect after a restart.
                        versionUpdateFileWatcher.Path = SIMSDir;
                        versionUpdateFileWatcher.Filter = "LoginProcesses.dll";
                        versionUpdateFileWatcher.Changed += new FileSystemEventHandler(versionUpdateFileWatcher_Changed);
                        versionUpdateFileWatcher.EnableRaisingEvents = true;
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (SIMS Version update File Watcher) : " + ex.Message);
                    }


                    //Start up FTP Service
                    string VDir = ServiceUtils.GetValueFromConfig("FTPPath", @"C:\inetpub\ftpdmsa");

                    // The site is created only when no site of that name exists. A changed FTPPort
                    // or FTPPath setting is not applied to an existing site.
                    try
                    {
                        if (FtpSite.Exists("DMSAFTP") == false)
                        {
                            //Create the site
                            string port = ServiceUtils.GetValueFromConfig("FTPPort", "2714");
                            if (Directory.Exists(VDir) == false)
                                Directory.CreateDirectory(VDir);
                            ServiceUtils.GrantAccessToEveryone(VDir);
                            FtpSite.Create(port, VDir);
                        }
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (Create FTP site) : " + ex.Message);
                    }

                    try
                    {
                        String SubDirKM = VDir + "\\KM\\Process";
                        String SubDirDevelop = VDir + "\\Develop\\Process";

                        String SubDirKodak = VDir + "\\Kodak";
                        String SubDirOki = VDir + "\\Oki";

                        //Monitor KM FTP Folder
                        if (!System.IO.Directory.Exists(SubDirKM))
                            System.IO.Directory.CreateDirectory(SubDirKM);
                        // These threads do not set IsBackground, so unlike the start-up and
                        // hot-folder threads they are foreground threads. Each watches one of the
                        // four FTP subfolders, and each folder is created first if it is missing.
                        Thread thrWatch = new Thread(new Watcher(SubDirKM).StartWatch);
                        thrWatch.Start();

                        //Monitor Konica Develop FTP Folder
                        if (!System.IO.Directory.Exists(SubDirDevelop))
                            System.IO.Directory.CreateDirectory(SubDirDevelop);
                        Thread thrWatch1 = new Thread(new Watcher(SubDirDevelop).StartWatch);
                        thrWatch1.Start();

                        //Monitor Kodak FTP Folder
                        if (!System.IO.Directory.Exists(SubDirKodak))
                            System.IO.Directory.CreateDirectory(SubDirKodak);
                        Thread thrWatch2 = new Thread(new Watcher(SubDirKodak).StartWatch);
                        thrWatch2.Start();

                        //Monitor Oki FTP Folder
                        if (!System.IO.Directory.Exists(SubDirOki))
                            System.IO.Directory.CreateDirectory(SubDirOki);
                        Thread thrWatch3 = new Thread(new Watcher(SubDirOki).StartWatch);
                        thrWatch3.Start();
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (FTP Watcher) : " + ex.Message);
                    }

                    //Start KM Server
                    try
                    {
                        // Int32.Parse throws on a non-numeric KMPort, so the server is not started
                        // and only this step is logged.
                        int KMPort = Int32.Parse(ServiceUtils.GetValueFromConfig("KMPort", "51111"));

                        KMScanBrowserService SBSrv = new KMScanBrowserService();
                        SBSrv.StartScanBrowserServer(KMPort);
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (Start KM Server) : " + ex.Message);
                    }

                    //DMSALICENSE
                    //Check license every day
                    try
                    {
                        // Runs a first check immediately and then every 24 hours from service
                        // start, not at a fixed time of day.
                        timerLicenseCheck = new System.Threading.Timer(this.TimerTickLicenseCheck, null, TimeSpan.Zero, TimeSpan.FromDays(1));
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (Setting license check timer) : " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try blocks, such as the connection-string
                // lookup, and start-up stops at that point.
                ServiceUtils.ErrorLog("Service_OnStart : " + ex.Message);
            }
        }

        private void MonitorHotFolder()
        {
            try
            {
                bool Success = false;

                DateTime NotifyTimer = DateTime.Now;

                while (!Success)
                {
                    try
                    {
                        // HotFolder is read again on each attempt, so fixing the setting takes
                        // effect within a minute. Only the subfolders are watched, each on its own
                        // thread, not the hot folder itself.
                        foreach (string directory in Directory.GetDirectories(Utils.GetParam("HotFolder", "", connectionString)))
                        {
                            try
                            {
                                Thread thrWatch = new Thread(new Watcher(directory).StartWatch);
                                thrWatch.Start();

                                ServiceUtils.DebugLog(true, "Monitoring: " + directory);
                                // One started watcher is enough for success. A hot folder with no
                                // subfolders leaves Success false and the loop keeps retrying
                                // every minute.
                                Success = true;
                            }
                            catch (Exception ex)
                            {
                                ServiceUtils.ErrorLog("Service_OnStart (Start File Watch) : " + ex.Message);
                            }
                        }

                        if (Success)
                            break;
                    }
                    catch (Exception ex)
                    {
                        ServiceUtils.ErrorLog("Service_OnStart (MonitorHotFolder) : " + ex.Message);
                    }

                    // Reached only when no watcher started, because success breaks out of the loop
                    // first.
                    Thread.Sleep(60000);

                    // Same 15-minute throttle as the SQL wait loop, so a missing hot folder is
                    // reported about four times an hour.
                    TimeSpan span = (DateTime.Now - NotifyTimer);
                    if ((int)span.TotalMinutes >= 15)
                    {
                        ServiceUtils.DebugLog(true, "Unable to monitor hot folder");

                        NotifyTimer = DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("Service_OnStart (MonitorHotFolder 2) : " + ex.Message);
            }
        }

        private void TimerTick(System.Object state)
        {
            try
            {
                // Hour and minute are read as separate calls to DateTime.Now, so a tick landing
                // exactly on an hour change can pair the old minute with the new hour.
                int iMin = DateTime.Now.Minute;
                int iHour = DateTime.Now.Hour;

                // we need to let the indexing classes know whether or not to do
                //  the full update or the differential update on the last docs

                if (!AppCode.IndexingThreadClass.IsUpdating)
                {
                    // The default of 2 gives differential updates at minute 10 of every even hour
                    // (00:10, 02:10 through 22:10). A value of 0 turns them off, because of the
                    // iIndexInterval > 0 test.
                    int iIndexInterval = Int32.Parse(Utils.GetParam("IndexingInterval", "2", connectionString));
                    if (iHour == 23 && iMin == 50)
                    {
                        ServiceUtils.DebugLog(true, DateTime.Now.ToShortTimeString() + ": Performing Full Database Update");

                        // The false argument starts the full update and true, below, starts the
                        // differential one. Both are skipped while IndexingThreadClass.IsUpdating
                        // is set, so updates do not overlap.
                        Thread thrDBUpdate9 = new Thread(new global::FileProcessService.AppCode.IndexingThreadClass(false).StartUpdate);
                        thrDBUpdate9.Start();
                    }
                    else if (iIndexInterval > 0 && iHour % iIndexInterval == 0 && iMin == 10)
                    {
                        ServiceUtils.DebugLog(true, DateTime.Now.ToShortTimeString() + ": Performing Database Update");

                        Thread thrDBUpdate7 = new Thread(new global::FileProcessService.AppCode.IndexingThreadClass(true).StartUpdate);
                        thrDBUpdate7.Start();
                    }
                }

                int iServiceRestartHour = Int32.Parse(Utils.GetParam("ServiceRestartHour", "5", connectionString));
                int iServiceRestartMin = Int32.Parse(Utils.GetParam("ServiceRestartMinute", "0", connectionString));

                // A restart happens at 05:00 whatever the settings say, and also at the configured
                // hour and minute. With the default 5 and 0 the two times coincide.
                if ((iHour == 5 && iMin == 0) || (iHour == iServiceRestartHour && iMin == iServiceRestartMin))
                {
                    // The guard stops a second restart in the same minute. For example, a tick at
                    // 05:00:05 restarts and records the time; a tick at 05:00:55 sees 05:05:05 is
                    // still later than now and skips. DateTime.MinValue as the default lets the
                    // first restart through. The value is written and parsed with the current
                    // culture's format.
                    if (DateTime.Parse(Utils.GetParam("LastServiceRestart", DateTime.MinValue.ToString(), connectionString)).AddMinutes(5) < DateTime.Now)
                    {
                        // Stored before RestartService is called, because the restart stops this
                        // process.
                        Utils.SetParam("LastServiceRestart", DateTime.Now.ToString(), connectionString);

                        RestartService();

                        //Clear up folders
                        if (iHour == 5)
                        {
                            // Runs for any restart whose hour is 5, including a configured time
                            // such as 05:30, and not for restarts at other hours.
                            ServiceUtils.ClearTempFolders(ServiceUtils.ReturnExecutionFolder());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("Indexing-TimerTick : " + ex.Message);
            }
        }

        protected override void OnStop()
        {
            // Only the two file watchers and two timers are shut down here. Watcher threads, the
            // FTP site and the scan server are left running.
            IsServiceRunning = false;

            //Tidy up
            try
            {
                // Events are turned off before Dispose so that no handler starts during teardown.
                // Each resource has its own try block, so a null or failing one does not stop the
                // others.
                connectFileWatcher.EnableRaisingEvents = false;
                connectFileWatcher.Dispose();
            }
            catch
            { }

            try
            {
                this.timer.Dispose();
            }
            catch
            { }

            try
            {
                versionUpdateFileWatcher.EnableRaisingEvents = false;
                versionUpdateFileWatcher.Dispose();
            }
            catch
            { }

            try
            {
                this.timerLicenseCheck.Dispose();
            }
            catch
            { }
        }

        private void connectFileWatcher_Created(object source, FileSystemEventArgs e)
        {
            try
            {
                //Copy updated connect.ini file to runtime dir
                string RuntimeDir = RuntimeEnvironment.GetRuntimeDirectory();
                // Overwrites the runtime copy each time. A copy that fails, for example while the
                // file is still locked by its writer, is ignored, and the next Changed event will
                // try again.
                File.Copy(e.FullPath, Path.Combine(RuntimeDir, "connect.ini"), true);
            }
            catch (Exception)
            { }
        }

        private void versionUpdateFileWatcher_Changed(object source, FileSystemEventArgs e)
        {
            try
            {
                // Turned off first because a single file replacement can raise several Changed
                // events. The restart that follows builds a new watcher in the new process.
                versionUpdateFileWatcher.EnableRaisingEvents = false;

                string executionPath = ServiceUtils.ReturnExecutionFolder();

                //Update config files
                string SIMSDir = Utils.GetParam("SIMSPath", "", connectionString);
                if (String.IsNullOrEmpty(SIMSDir))
                {
                    //If SIMS path not set, try and work it out
                    SIMSDir = ServiceUtils.TryToGuessSIMSPath(connectionString);
                }

                ServiceUtils.UpdateSIMSVersionWinService(SIMSDir, executionPath);
                ServiceUtils.UpdateSIMSVersionIIS(SIMSDir, executionPath);

                // Waits one second between rewriting the config files and launching the restart.
                Thread.Sleep(1000);

                RestartService();
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("versionUpdateFileWatcher_Changed : " + ex.Message);
            }
        }

        private void RestartService()
        {
            try
            {
                // With & the shell runs net start whether or not net stop succeeded. Because the
                // shell is a separate process, it lives on after this service stops and can start
                // it again.
                string command = "/C net stop \"DRADANOR for SIMS Process Service\" & net start \"DRADANOR for SIMS Process Service\"";
                // Process.Start returns as soon as the shell is launched, so callers carry on
                // while the stop is still in progress.
                System.Diagnostics.Process.Start("Cmd.exe", command);
            }
            catch (Exception ex)
            {
                ServiceUtils.ErrorLog("RestartService : " + ex.Message);
            }
        }

        //DMSALICENSE
        private void TimerTickLicenseCheck(System.Object state)
        {
            // Each expiry notice is sent only once, tracked by its own flag parameter. A failed
            // send leaves the flag unset, so the next daily check retries it.
            try
            {
                int DRADANORDaysRemaining, SIMSDaysRemaning;

                // Fills both remaining-day counts from one call. Each count is compared with the
                // threshold on its own below.
                Utils.CheckLicense(connectionString, out DRADANORDaysRemaining, out SIMSDaysRemaning);

                //first check if we are less than thirty days from expiry and if we've sent the notifcation out already
                if (DRADANORDaysRemaining < 31 && !bool.Parse(Utils.GetParam("DRADANORLicenseNotificationSent", "False", connectionString)))
                {
                    string mailServerIP = Utils.GetParam("MailServer", "", connectionString);
                    int mailServerPort = Int32.Parse(Utils.GetParam("MailServerPort", "25", connectionString));
                    string mailUserName = Utils.GetParam("MailUser", "", connectionString);
                    string mailPassword = Utils.decrypt(Utils.GetParam("MailPassword", "", connectionString), "ENCRYPTION_KEY_PLACEHOLDER");
                    bool bUseTls = bool.Parse(Utils.GetParam("MailServerUseSSL", "False", connectionString));
                    string senderAddress = Utils.GetParam("FromAddress", "", connectionString);
                    // Splits the notification list on semicolons and drops empty entries. For
                    // example, "a;;b;" gives two recipients, a and b. An empty setting gives an
                    // empty list.
                    List<string> bccAdresses = new List<string>(Utils.GetParam("NotificationEmail", "", connectionString).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

                    string additionalText = Utils.GetParam("AdditionalEmailText", "", connectionString);
                    string subject = "License Expiry Notification - " + additionalText;
                    string body = "DRADANOR Server license will expire in 30 days." + Environment.NewLine + Environment.NewLine + additionalText + Environment.NewLine;
                    string exception;

                    // Passes the recipients in the bcc list argument and an empty string after
                    // them. The error text comes back through the out parameter and is logged if
                    // the send fails.
                    if (Utils.SendEmailSMTP(bUseTls, mailServerIP, mailServerPort, mailUserName, mailPassword, subject, 
                        body, senderAddress, bccAdresses, "", out exception))
                    {
                        //Notification email sent successfully
                        Utils.SetParam("DRADANORLicenseNotificationSent", "True", connectionString);
                    }
                    else
                    {
                        //If notification failed, leave the notification flag unset so we can retry at the next check
                        ServiceUtils.ErrorLog(exception);
                    }
                }


                // Any exception in the DRADANOR block, such as a non-boolean flag or a non-numeric
                // MailServerPort, jumps to the catch below and skips this SIMS check until the
                // next day.
                if (SIMSDaysRemaning < 31 && !bool.Parse(Utils.GetParam("SIMSLicenseNotificationSent", "False", connectionString)))
                {
                    // Reads every mail setting again instead of reusing those from the block
                    // above, so this block also runs on its own when only the SIMS license is
                    // close to expiry.
                    string mailServerIP = Utils.GetParam("MailServer", "", connectionString);
                    int mailServerPort = Int32.Parse(Utils.GetParam("MailServerPort", "25", connectionString));
                    string mailUserName = Utils.GetParam("MailUser", "", connectionString);
                    string mailPassword = Utils.decrypt(Utils.GetParam("MailPassword", "", connectionString), "ENCRYPTION_KEY_PLACEHOLDER");
                    bool bUseTls = bool.Parse(Utils.GetParam("MailServerUseSSL", "False", connectionString));
                    string senderAddress = Utils.GetParam("FromAddress", "", connectionString);
                    List<string> bccAdresses = new List<string>(Utils.GetParam("NotificationEmail", "", connectionString).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));

                    string additionalText = Utils.GetParam("AdditionalEmailText", "", connectionString);
                    string subject = "License Expiry Notification - " + additionalText;
                    string body = "SIMS Server license will expire in 30 days." + Environment.NewLine + Environment.NewLine + additionalText + Environment.NewLine;
                    string exception;

                    // On success it sets the SIMS flag, which is separate from the DRADANOR flag,
                    // so each notice is sent once on its own schedule.
                    if (Utils.SendEmailSMTP(bUseTls, mailServerIP, mailServerPort, mailUserName, mailPassword, subject,
                        body, senderAddress, bccAdresses, "", out exception))
                    {
                        //Notification email sent successfully
                        Utils.SetParam("SIMSLicenseNotificationSent", "True", connectionString);
                    }
                    else
                    {
                        //If notification failed, leave the notification flag unset so we can retry at the next check
                        ServiceUtils.ErrorLog(exception);
                    }
                }
            }
            catch (Exception ex)
            {
                // One catch covers both blocks, and the message is logged with this method's name
                // in front.
                ServiceUtils.ErrorLog("TimerTickLicenseCheck : " + ex.Message);
            }
        }
    }
}
