/*
 * Drives each printer panel's SelectAndScan page through the site's HTTP client, as the device's
 * browser would, and then checks the job lines the site wrote to the per-device record files under
 * out/WebSite/App_Data/Devices. Each test first writes the Params rows its panel reads. It then
 * calls ScanBatch, which seeds a fresh batch with two tickets and walks through PIN login, batch
 * choice and two scans. Device then keeps only the record lines that carry that batch ID. Params
 * rows are never restored, so a setting written by one test is still there for later tests in the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using DRADANOR.Common;
using Xunit;

namespace ScanToSims.Tests
{
    /// <summary>
    /// The printer panels (D1-D6) as the device's browser drives them, against the device stand-ins: the device
    /// address is the panel's own (127.0.0.1), and what the stand-in was sent is in out/WebSite/App_Data/Devices.
    /// </summary>
    [Collection("Site")]
    public class PanelTests
    {
        /// <summary>
        /// Four levels up from the test binary's base directory is the repository's out folder;
        /// every record-file path below is built from it.
        /// </summary>
        static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out"));

        static void SetParam(string name, string value)
        {
            // An upsert: @@ROWCOUNT is 0 only when the UPDATE matched no row of that Name, and
            // only then is a row inserted (with an empty Description), so repeated calls still
            // leave one row.
            Site.Sql("UPDATE Params SET Value=@Value WHERE Name=@Name IF @@ROWCOUNT=0 INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'')", "@Name", name, "@Value", value);
        }

        // Device security with the PIN 4321, as SecuritySettings saves it; an embedded-mode batch of two pupils (double-sided unless asked),
        // as the selection screens save it (SaveBatchInfo, SaveDeviceTickets). Drives the panel at <folder>/SelectAndScan.aspx:
        // a wrong PIN, the right one, the batch, a pupil's ticket, a scan of each ticket (with scanQuery added). Returns the batch ID.
        static string ScanBatch(Site site, string folder, string scanQuery = "", bool doubleSided = true)
        {
            SetParam("EnableDeviceSecurity", "True");
            // The PIN is stored as Utils.encrypt's output for 4321, not as the digits, so the
            // login page has to decrypt it before comparing.
            SetParam("DeviceSecurityPIN", Utils.encrypt("4321", "ENCRYPTION_KEY_PLACEHOLDER"));
            SetParam("DeviceSecurityPINMode", "1");
            // The format gives 13 digits down to tenths of a second, so two calls inside the same
            // tenth would produce the same BatchID.
            string batch = DateTime.Now.ToString("ddMMyyHHmmssf");
            // DoubleSided is bound from the parameter; the Duplex=True and IsDoubleSided=True
            // checks and D5's ADFDuplex/Platen checks depend on this column.
            Site.Sql("INSERT INTO Batches(BatchID,UserName,Password,Summary,Notes,DocumentType,DocumentStatus,DocumentName,PersonType,ActionDate,DoubleSided,MultipleDocsPerPerson,SameDocumentToAll,Mode,IsPrivate,SIMSDBServer,SIMSDBName,SIMSDBFriendlyName)"
                + " VALUES(@BatchID,'demo','',@Summary,'','1','1','Report',3,@ActionDate,@DoubleSided,0,0,0,0,'','','DMSASIMSDBDefault')",
                "@BatchID", batch, "@Summary", "Reports " + batch, "@ActionDate", DateTime.Now, "@DoubleSided", doubleSided);
            // The tickets are inserted 1001 then 1002; Ticket=0 and Ticket=1 below index them in
            // that order, which is why the tests expect jobs[0] to name 1001 and jobs[1] to name
            // 1002.
            foreach (var p in new[] { new[] { "1001", "Adams, Amy" }, new[] { "1002", "Brown, Ben" } })
                Site.Sql("INSERT INTO DeviceTickets(BatchID,PersonID,Name,RegGroup,YearGroup,Forename,Surname,IntakeGroup,ApplicationStatus) VALUES(@BatchID,@PersonID,@Name,'7A','Year 7','','','','')",
                    "@BatchID", batch, "@PersonID", p[0], "@Name", p[1]);

            string page = folder + "/SelectAndScan.aspx";
            // login posts only txtPIN to the same page and blocks on .Result, returning the page
            // text.
            Func<string, string> login = pin => Site.Text(site.Client.PostAsync(page, new FormUrlEncodedContent(new Dictionary<string, string> { { "txtPIN", pin } })).Result);
            // The first request, made without a PIN, must show the prompt; then a wrong PIN must
            // be refused before the right one lists the batch by its Summary.
            Assert.Contains("PIN", Site.Text(site.Send(page)));
            Assert.Contains("Invalid", login("9999"));
            Assert.Contains("Reports " + batch, login("4321"));
            // (?s) lets the dot cross line breaks, so the pupil's name and the "Registration
            // Group" heading may sit on different lines as long as the name comes first.
            Assert.Matches("(?s)Adams, Amy.*Registration Group", Site.Text(site.Send(page + "?Action=BatchSelected&Batch=" + batch)));
            // The response to the scan of ticket 0 already names the next pupil; the second scan's
            // page is not checked and is sent only so the device record gets a second job.
            Assert.Contains("Brown, Ben", Site.Text(site.Send(page + "?Action=Scan&Ticket=0" + scanQuery)));
            Site.Text(site.Send(page + "?Action=Scan&Ticket=1" + scanQuery));
            return batch;
        }

        // The lines of the device stand-in's record that name this batch.
        static string[] Device(string file, string batch)
        {
            // Matching on the batch followed by "_" keeps only file names such as
            // <batch>_1001_..., skipping lines other batches left in the same file.
            return File.ReadAllLines(Path.Combine(Out, "WebSite/App_Data/Devices", file)).Where(l => l.Contains(batch + "_")).ToArray();
        }

        // Registers the panel app on the device through Embedded/<maker>/Install.aspx, finds it listed, deletes it.
        static void Install(Site site, string maker, string name)
        {
            // Posts the form returned by Get, pressing btnRegister with the loopback device
            // address and the panel's SelectAndScan URL under Site.Root.
            string html = site.Post(site.Get("Embedded/" + maker + "/Install.aspx"), "btnRegister", "txtIpAddress", "127.0.0.1", "txtPassword", "12345678",
                "txtURL", Site.Root + "Embedded/" + maker + "/SelectAndScan.aspx");
            // Splitting on ">name</option>" yields one more piece than there are matches, so two
            // pieces means the name is listed once; the exact text also stops a longer option name
            // from counting.
            Func<string, int> listed = h => h.Split(new[] { ">" + name + "</option>" }, StringSplitOptions.None).Length - 1;
            int registered = listed(html);
            Assert.True(registered > 0);
            // Only the maker "HP" has its own record file; every other maker, Develop included,
            // writes to the "KM" file.
            Assert.Contains("=" + Site.Root + "Embedded/" + maker, File.ReadAllText(Path.Combine(Out, "WebSite/App_Data/Devices", (maker == "HP" ? "HP" : "KM") + " 127.0.0.1.txt")));
            // Delete must remove exactly one listing.
            Assert.Equal(registered - 1, listed(site.Post(html, "btnDelete")));
        }

        [Fact]
        public void D1_KonicaMinolta_LogsInWithThePin_AndSendsEachTicketsScanToTheDevice()
        {
            var site = new Site();
            // The session token after OAP= in the User-Agent comes back in the device commands as
            // SessionID=PA55.
            site.Client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (KM OpenAPI Browser; AppleWebKit) (OAP=PA55)");
            SetParam("KMFTP", "127.0.0.1");
            string batch = ScanBatch(site, "Embedded/KM");
            string[] jobs = Device("KM 127.0.0.1.txt", batch);
            Assert.Equal(2, jobs.Length);
            // StartKeyControl names no batch, so it is searched for in the whole file rather than
            // in jobs.
            Assert.Contains("StartKeyControl SessionID=PA55 Enable=True", File.ReadAllText(Path.Combine(Out, "WebSite/App_Data/Devices/KM 127.0.0.1.txt")));
            // Duplex=True follows from ScanBatch's default doubleSided; the FTP address is the
            // KMFTP param set above.
            Assert.Contains("StartScanJob SessionID=PA55 FtpAddress=127.0.0.1 FtpPort=2714 FtpFolder=KM FileType=PDF Duplex=True", jobs[0]);
            Assert.Contains("DMSAFILENAME=" + batch + "_1001_", jobs[0]);
            Assert.Contains("DMSAFILENAME=" + batch + "_1002_", jobs[1]);
            Install(site, "KM", "DRADANOR");
        }

        [Fact]
        public void D2_Develop_LogsInWithThePin_AndSendsEachTicketsScanToTheDevice()
        {
            var site = new Site();
            site.Client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (KM OpenAPI Browser; AppleWebKit) (OAP=OPA7)");
            SetParam("DevelopFTP", "127.0.0.1");
            string batch = ScanBatch(site, "Embedded/Develop");
            // Develop jobs land in the same "KM" record file as D1's.
            string[] jobs = Device("KM 127.0.0.1.txt", batch);
            Assert.Contains("StartKeyControl SessionID=OPA7 Enable=True", File.ReadAllText(Path.Combine(Out, "WebSite/App_Data/Devices/KM 127.0.0.1.txt")));
            Assert.Contains("SessionID=OPA7 FtpAddress=127.0.0.1 FtpPort=2714 FtpFolder=Develop", jobs[0]);
            Assert.Contains("DMSAFILENAME=" + batch + "_1002_", jobs[1]);
            Install(site, "Develop", "DRADANOR");
        }

        [Fact]
        public void D3_HP_LogsInWithThePin_AndStartsEachTicketsScanOnTheDevice()
        {
            var site = new Site();
            // This panel takes its session from the OXPd.UIContextId header instead of the
            // User-Agent, and echoes it as UIContextId=ctx-1.
            site.Client.DefaultRequestHeaders.Add("OXPd.UIContextId", "ctx-1");
            SetParam("HPPath", "srv/scans/HP");
            SetParam("HPColourMode", "1");
            string batch = ScanBatch(site, "Embedded/HP");
            string[] jobs = Device("HP 127.0.0.1.txt", batch);
            Assert.Contains("StartScanJob UIContextId=ctx-1 destination=file:///srv/scans/HP", jobs[0]);
            Assert.Contains("scanFileNameBase=" + batch + "_1002_", jobs[1]);
            // HPColourMode 1 must show as colorMode=BlackAndWhite.
            Assert.Contains("colorMode=BlackAndWhite", jobs[1]);
            Install(site, "HP", "DRADANOR for SIMS");
        }

        [Fact]
        public void D4_Kodak_InstallPageAddsTheDeviceToTheList_AndThePanelSendsEachTicketsScanToIt()
        {
            var site = new Site();
            // Page methods are called as Install.aspx/<Method> with a JSON body; ip is the JSON
            // pair that GetDevices must list.
            string ip = "\"IpAddress\":\"127.0.0.1\"", page = "Embedded/Kodak/Install.aspx/";
            SetParam("KodakFTP", "127.0.0.1");
            SetParam("KodakColourMode", "2");
            SetParam("KodakResolution", "300");
            Assert.Contains("PageMethods", site.Get("Embedded/Kodak/Install.aspx"));
            // the device's web service on port 80 of the panel's own address, which the panel page calls
            using (Process device = Process.Start(new ProcessStartInfo("mono", Path.Combine(Out, "../stubs/Kodak/bin/Release/KodakDevice.exe")) { UseShellExecute = false }))
            {
                try
                {
                    // Gives the device process two seconds to start before the page calls it.
                    System.Threading.Thread.Sleep(2000);
                    string json = "\"deviceIP\":\"127.0.0.1\",\"deviceURL\":\"" + Site.Root + "\",\"deviceLocation\":\"Office\"";
                    Assert.Contains("Settings applied.", Site.Text(site.Send(page + "Update", "{" + json + "}")));
                    Assert.Contains(ip, Site.Text(site.Send(page + "GetDevices", "{}")));
                    // Delete takes the same fields as Update plus sleepTime.
                    Assert.Contains("Device deleted.", Site.Text(site.Send(page + "Delete", "{" + json + ",\"sleepTime\":\"60\"}")));
                    Assert.DoesNotContain(ip, Site.Text(site.Send(page + "GetDevices", "{}")));
                    string batch = ScanBatch(site, "Embedded/Kodak");
                    string[] jobs = Device("Kodak 127.0.0.1.txt", batch);
                    Assert.Contains("Scan Filename=" + batch + "_1001_", jobs[0]);
                    // KodakColourMode 2 must come out as ColorMode=Colour and KodakResolution 300
                    // as Resolution=300.
                    Assert.Contains("FtpAddress=127.0.0.1&FtpPort=2714&FileFormat=PDF&IsDoubleSided=True&ColorMode=Colour&Resolution=300&VirtualDirectory=Kodak", jobs[1]);
                }
                finally
                {
                    // Kill runs in finally so that a failed assertion does not leave the device
                    // process running.
                    device.Kill();
                }
            }
            // The record file is read only after the device process has ended.
            Assert.Contains("SaveConfig DeviceLocation=Office", File.ReadAllText(Path.Combine(Out, "WebSite/App_Data/Devices/Kodak 127.0.0.1.txt")));
        }

        [Fact]
        public void D5_Oki_LogsInWithThePin_AndPullsEachTicketsScanFromTheDevice()
        {
            var site = new Site();
            site.Client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (OKI MFP; AppleWebKit)");
            Directory.CreateDirectory("/inetpub/ftpdmsa/Oki"); // the page's scan folder, the service's FTPPath\Oki
            SetParam("OkiColourMode", "1");
            SetParam("OkiResolution", "200");
            // The scan query passed below carries the same AutoFeed parameter that this script
            // sends.
            Assert.Contains("&AutoFeed=", site.Get("Embedded/Oki/Utils/script.js"));
            string batch = ScanBatch(site, "Embedded/Oki", "&Batch=0&AutoFeed=false"); // as the page's scan() sends it
            // This panel leaves its scans as PDF files rather than job lines; the ? in 100?
            // matches both 1001 and 1002.
            string[] scans = Directory.GetFiles("/inetpub/ftpdmsa/Oki", batch + "_100?_*.pdf");
            Array.ForEach(scans, File.Delete); // not left for the service tests' runs
            Assert.Equal(2, scans.Length);
            // The last line is the newest scan request: the double-sided batch gives ADFDuplex,
            // and the params give Monochrome at 200.
            Assert.Contains("InputSource=ADFDuplex Color=Monochrome Resolution=200", File.ReadAllLines(Path.Combine(Out, "WebSite/App_Data/Devices/Oki 127.0.0.1.txt")).Last());
            // single-sided, with the feeder button off: the glass
            var glass = new Site();
            // ScanBatch expects the PIN prompt on its first request, so a fresh Site without a
            // logged-in session is used.
            glass.Client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (OKI MFP; AppleWebKit)");
            batch = ScanBatch(glass, "Embedded/Oki", "&Batch=0&AutoFeed=false", false);
            Array.ForEach(Directory.GetFiles("/inetpub/ftpdmsa/Oki", batch + "_*"), File.Delete);
            Assert.Contains("InputSource=Platen", File.ReadAllLines(Path.Combine(Out, "WebSite/App_Data/Devices/Oki 127.0.0.1.txt")).Last());
        }

        [Fact]
        public void D6_Sharp_LogsInWithThePin_AndRunsEachTicketsScanJobOnTheDevice()
        {
            var site = new Site();
            // With no header, the session comes from the UISessionId query parameter appended to
            // each scan.
            SetParam("SharpPath", "/srv/scans/Sharp");
            string batch = ScanBatch(site, "SharpEmbedded", "&UISessionId=osa-1"); // the address Device Setup shows
            string[] jobs = Device("Sharp 127.0.0.1.txt", batch);
            // Each job names its ticket in delivery-info/file-name, sent over SMB to the SharpPath
            // folder.
            Assert.Contains("ExecuteJob UISessionId=osa-1 delivery-info/transfer-protocol=SMB delivery-info/file-name=" + batch + "_1001_", jobs[0]);
            Assert.Contains("smb-destination/dest-path=/srv/scans/Sharp", jobs[1]);
        }
    }
}
