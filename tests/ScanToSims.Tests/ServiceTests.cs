using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using DRADANOR.Common;
using Xunit;

namespace ScanToSims.Tests
{
    // The service's jobs through its own methods, as OnStart and its timers call them: S1 start-up, S6 Konica
    // Minolta scan-browser server, S7 licence check, S8 FTP site set-up, S9 connect.ini copy and timed restart.
    // Each run has an application domain that reads the service's FileProcessService.exe.config, as mono-service
    // gives it one; the FTP folder and the KM port are moved to a temp folder and a free port, the database is the tests'.
    [Collection("Site")]
    public class ServiceTests
    {
        static readonly string ConnectionString = Site.ConnectionString;
        const string Source = "DRADANOR for SIMS Process Service";

        // Lives in the service's domain.
        public class ServiceDomain : MarshalByRefObject
        {
            readonly global::FileProcessService.FileProcessService service = new global::FileProcessService.FileProcessService();

            public void Call(string method, params object[] args)
            {
                typeof(global::FileProcessService.FileProcessService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
            }

            public bool WaitForStartUp(int milliseconds)
            {
                var thread = (Thread)typeof(global::FileProcessService.FileProcessService).GetField("startupThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
                return thread.Join(milliseconds);
            }

            // Stops the service's own tick; Mono does not wait for one already under way, which may still take the restart.
            public void StopTimer()
            {
                ((System.Threading.Timer)typeof(global::FileProcessService.FileProcessService).GetField("timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service)).Dispose();
            }

            public bool IsServiceRunning { get { return global::FileProcessService.FileProcessService.IsServiceRunning; } }

            public bool FtpSiteExists { get { return global::FileProcessService.FtpSite.Exists("DMSAFTP"); } }

            public void ConnectIniChanged(string folder)
            {
                Call("connectFileWatcher_Created", null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "connect.ini"));
            }
        }

        sealed class Service : IDisposable
        {
            readonly AppDomain domain;
            public readonly ServiceDomain Run;
            public readonly string Ftp;
            public readonly string Port;

            public Service(string folder, string connectionString = null)
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                XDocument config = XDocument.Load(Path.Combine(bin, "FileProcessService.exe.config"));
                Ftp = Path.Combine(folder, "ftp");
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                listener.Stop();
                foreach (XElement add in config.Descendants("add"))
                {
                    if ((string)add.Attribute("key") == "FTPPath") add.SetAttributeValue("value", Ftp);
                    if ((string)add.Attribute("key") == "KMPort") add.SetAttributeValue("value", Port);
                    if ((string)add.Attribute("name") == "ScanToSIMSConnectionString") add.SetAttributeValue("connectionString", connectionString ?? ConnectionString);
                }
                string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".config");
                config.Save(file);
                domain = AppDomain.CreateDomain("FileProcessService", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = file });
                Run = (ServiceDomain)domain.CreateInstanceAndUnwrap(typeof(ServiceDomain).Assembly.FullName, typeof(ServiceDomain).FullName);
                Run.Call("OnStart", new object[] { new string[0] });
            }

            public void Dispose()
            {
                Run.Call("OnStop");
                AppDomain.Unload(domain);
            }
        }

        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "service" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string[] ErrorsSince(DateTime since)
        {
            return new EventLog("Application").Entries.Cast<EventLogEntry>()
                .Where(e => e.Source == Source && e.TimeGenerated >= since).Select(e => e.Message).ToArray();
        }

        static string[] LicenceParams()
        {
            return new[] { "ServerAuthCode", "ServerExpiryDate", "ServerExpiryPeriod", "SIMSAuthCode", "SIMSExpiryDate", "SIMSExpiryPeriod" }
                .Select(name => Utils.GetParam(name, "(none)", ConnectionString)).ToArray();
        }

        [Fact]
        public void S1_StartUp_WaitsForTheDatabase_ThenActivatesTrialAndRuns()
        {
            string folder = NewFolder();
            string[] licence = LicenceParams();

            // Nothing answers on port 1: the start-up thread keeps trying and nothing after the wait runs.
            using (var waiting = new Service(folder, "Data Source=127.0.0.1,1;Initial Catalog=BRAVENOR_ScanToSIMS;User ID=sa;Password=x;Connect Timeout=1;"))
            {
                Assert.False(waiting.Run.WaitForStartUp(3000));
                Assert.False(waiting.Run.IsServiceRunning);
                Assert.False(Directory.Exists(waiting.Ftp));
            }

            using (var service = new Service(folder))
            {
                Assert.True(service.Run.WaitForStartUp(60000));
                Assert.True(service.Run.IsServiceRunning);
            }
            // ActivateTrial found no first-run value and changed no licence value.
            Assert.Equal(licence, LicenceParams());
        }

        [Fact]
        public void S6_KMDevice_BeginsASession_AndItsCompletedJobIsRenamedIntoProcess()
        {
            using (var service = new Service(NewFolder()))
            using (var device = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + service.Port + "/") })
            {
                Assert.True(service.Run.WaitForStartUp(60000));
                Assert.Equal("SessionID=S1&Result=True", device.GetStringAsync("SessionBegin?SessionID=S1").Result);

                // The device has sent the scan and its control files by FTP to FTPPath\KM.
                string km = Path.Combine(service.Ftp, "KM"), name = "B1_1001_" + Guid.NewGuid().ToString("N");
                File.WriteAllText(Path.Combine(km, "7.pdf"), "%PDF-1.4");
                File.WriteAllText(Path.Combine(km, "7_1.kmcf"), "<ControlFile/>");
                File.WriteAllText(Path.Combine(km, "7_2.kmcf"), "<ControlFile><DMSAFILENAME>" + name + "</DMSAFILENAME></ControlFile>");
                File.WriteAllText(Path.Combine(km, "7.end"), "");
                Assert.Equal("OK", device.GetStringAsync("JobStatusNotify?JobID=7&Status=JOBSTATUS_COMPLETE&MfpNode=KM").Result);

                // The control files are deleted and the scan, renamed, is taken from KM\Process by its watcher.
                Assert.True(SpinWait.SpinUntil(() => Directory.GetFileSystemEntries(km).Length == 1 && EventLog.Exists("DRADANOR for SIMS Debug Log")
                    && new EventLog("DRADANOR for SIMS Debug Log").Entries.Cast<EventLogEntry>()
                    .Any(e => e.Message.StartsWith("Start processing: ") && e.Message.EndsWith("\\" + name + ".pdf")), 10000));
            }
        }

        [Fact]
        public void S7_LicenceCheck_WithNoLicence_MailsEachWarningOnce()
        {
            Action restore = AdminPagesTests.KeepParams("MailServer", "MailServerPort", "MailUser", "FromAddress", "NotificationEmail",
                "DRADANORLicenseNotificationSent", "SIMSLicenseNotificationSent");
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            var received = new StringBuilder();
            var sink = new Thread(() => { AdminPagesTests.Sink(smtp, received); AdminPagesTests.Sink(smtp, received); });
            sink.Start();
            try
            {
                Utils.SetParam("MailServer", "127.0.0.1", ConnectionString);
                Utils.SetParam("MailServerPort", ((IPEndPoint)smtp.LocalEndpoint).Port.ToString(), ConnectionString);
                Utils.SetParam("MailUser", "", ConnectionString);
                Utils.SetParam("FromAddress", "scanner@school.example", ConnectionString);
                Utils.SetParam("NotificationEmail", "office@school.example;head@school.example", ConnectionString);
                Site.Sql("DELETE FROM Params WHERE Name LIKE '%LicenseNotificationSent'");

                // No licence: CheckLicense answers not licensed with 0 days left, so the check at start-up
                // sends the server's and then the SIMS warning, and sets each one's sent flag.
                using (var service = new Service(NewFolder()))
                {
                    Assert.True(sink.Join(60000));
                    smtp.Stop();
                    Assert.True(SpinWait.SpinUntil(() => Utils.GetParam("DRADANORLicenseNotificationSent", "", ConnectionString) == "True"
                        && Utils.GetParam("SIMSLicenseNotificationSent", "", ConnectionString) == "True", 10000));

                    // The next day's check sends nothing (no failed send is logged with the sink gone).
                    DateTime since = DateTime.Now.AddSeconds(-1);
                    service.Run.Call("TimerTickLicenseCheck", new object[] { null });
                    Assert.DoesNotContain(ErrorsSince(since), m => m.StartsWith("Email send failure"));
                }
                string mails = received.ToString();
                Assert.Equal(2, Regex.Matches(mails, "RCPT TO:<head@school.example>").Count);
                Assert.Contains("DRADANOR Server license will expire in 30 days.", mails);
                Assert.Contains("SIMS Server license will expire in 30 days.", mails);
            }
            finally
            {
                smtp.Stop();
                restore();
            }
        }

        [Fact]
        public void S8_FtpSiteSetUp_CreatesTheDeviceFoldersAndWatchesEach()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.config"));
            string[] folders = { "\\KM\\Process", "\\Develop\\Process", "\\Kodak", "\\Oki" };
            DateTime since = DateTime.Now.AddSeconds(-1);

            using (var service = new Service(NewFolder()))
            {
                Assert.True(service.Run.WaitForStartUp(60000));
                Assert.True(service.Run.FtpSiteExists);
                foreach (string sub in folders)
                    Assert.True(Directory.Exists(service.Ftp + sub), sub);

                // Each folder's watcher polls it: a folder taken away is reported by its watcher (the
                // message names the path as the runtime resolved it).
                foreach (string sub in folders)
                    Directory.Delete(service.Ftp + sub);
                Assert.True(SpinWait.SpinUntil(() => folders.All(sub => ErrorsSince(since).Any(m => m.StartsWith("Watcher.StartWatch") && m.Contains(Path.GetFullPath(service.Ftp + sub)))), 10000));
            }
        }

        [Fact]
        public void S9_ConnectIniIsCopied_AndTheTimedRestartReachesRestartService()
        {
            string folder = NewFolder();
            string[] names = { "ServiceRestartHour", "ServiceRestartMinute", "LastServiceRestart" };
            string[] saved = names.Select(name => Utils.GetParam(name, null, ConnectionString)).ToArray();
            string copy = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "connect.ini");
            try
            {
                using (var service = new Service(folder))
                {
                    Assert.True(service.Run.WaitForStartUp(60000));

                    // The connect.ini watcher's handler copies the changed file to the runtime folder.
                    File.WriteAllText(Path.Combine(folder, "connect.ini"), "[SIMSDatabases]\r\nFriendlyName0=" + Guid.NewGuid() + "\r\n");
                    service.Run.ConnectIniChanged(folder);
                    Assert.Equal(File.ReadAllText(Path.Combine(folder, "connect.ini")), File.ReadAllText(copy));

                    // The restart time is this minute and the last restart long ago: the tick (the test's, or the service's own if one is still under way) stamps
                    // LastServiceRestart and calls RestartService, whose "cmd /C net stop/start" has no cmd here.
                    service.Run.StopTimer();
                    if (DateTime.Now.Second > 50)
                        Thread.Sleep((61 - DateTime.Now.Second) * 1000);
                    DateTime since = DateTime.Now.AddSeconds(-1);
                    Utils.SetParam("ServiceRestartHour", since.AddSeconds(1).Hour.ToString(), ConnectionString);
                    Utils.SetParam("ServiceRestartMinute", since.AddSeconds(1).Minute.ToString(), ConnectionString);
                    Utils.SetParam("LastServiceRestart", DateTime.MinValue.ToString(), ConnectionString);
                    service.Run.Call("TimerTick", new object[] { null });

                    Assert.True(SpinWait.SpinUntil(() => ErrorsSince(since).Any(m => m.StartsWith("RestartService : ")), 10000), string.Join("; ", ErrorsSince(since)));
                    Assert.True(DateTime.Parse(Utils.GetParam("LastServiceRestart", "", ConnectionString)) >= since.AddSeconds(-1));
                }
            }
            finally
            {
                File.Delete(copy);
                for (int i = 0; i < names.Length; i++)
                {
                    if (saved[i] != null)
                        Utils.SetParam(names[i], saved[i], ConnectionString);
                    else
                        Site.Sql("DELETE FROM Params WHERE Name = @Name", "@Name", names[i]);
                }
            }
        }
    }
}
