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
        static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out"));

        static void SetParam(string name, string value)
        {
            Site.Sql("UPDATE Params SET Value=@Value WHERE Name=@Name IF @@ROWCOUNT=0 INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'')", "@Name", name, "@Value", value);
        }

        // Device security with the PIN 4321, as SecuritySettings saves it; an embedded-mode batch of two pupils, as the
        // selection screens save it (SaveBatchInfo, SaveDeviceTickets). Drives the panel at Embedded/<maker>/SelectAndScan.aspx:
        // a wrong PIN, the right one, the batch, a scan of each ticket (with scanQuery added). Returns the batch ID.
        static string ScanBatch(Site site, string maker, string scanQuery = "")
        {
            SetParam("EnableDeviceSecurity", "True");
            SetParam("DeviceSecurityPIN", Utils.encrypt("4321", "ENCRYPTION_KEY_PLACEHOLDER"));
            SetParam("DeviceSecurityPINMode", "1");
            string batch = DateTime.Now.ToString("ddMMyyHHmmssf");
            Site.Sql("INSERT INTO Batches(BatchID,UserName,Password,Summary,Notes,DocumentType,DocumentStatus,DocumentName,PersonType,ActionDate,DoubleSided,MultipleDocsPerPerson,SameDocumentToAll,Mode,IsPrivate,SIMSDBServer,SIMSDBName,SIMSDBFriendlyName)"
                + " VALUES(@BatchID,'demo','',@Summary,'','1','1','Report',3,@ActionDate,0,0,0,0,0,'','','DMSASIMSDBDefault')",
                "@BatchID", batch, "@Summary", "Reports " + batch, "@ActionDate", DateTime.Now);
            foreach (var p in new[] { new[] { "1001", "Adams, Amy" }, new[] { "1002", "Brown, Ben" } })
                Site.Sql("INSERT INTO DeviceTickets(BatchID,PersonID,Name,RegGroup,YearGroup,Forename,Surname,IntakeGroup,ApplicationStatus) VALUES(@BatchID,@PersonID,@Name,'7A','Year 7','','','','')",
                    "@BatchID", batch, "@PersonID", p[0], "@Name", p[1]);

            string page = "Embedded/" + maker + "/SelectAndScan.aspx";
            Func<string, string> login = pin => Site.Text(site.Client.PostAsync(page, new FormUrlEncodedContent(new Dictionary<string, string> { { "txtPIN", pin } })).Result);
            Assert.Contains("PIN", Site.Text(site.Send(page)));
            Assert.Contains("Invalid PIN Code", login("9999"));
            Assert.Contains("Reports " + batch, login("4321"));
            Assert.Contains("Adams, Amy", Site.Text(site.Send(page + "?Action=BatchSelected&Batch=" + batch)));
            Assert.Contains("Brown, Ben", Site.Text(site.Send(page + "?Action=Scan&Ticket=0" + scanQuery)));
            Site.Text(site.Send(page + "?Action=Scan&Ticket=1" + scanQuery));
            return batch;
        }

        // The lines of the device stand-in's record that name this batch.
        static string[] Device(string file, string batch)
        {
            return File.ReadAllLines(Path.Combine(Out, "WebSite/App_Data/Devices", file)).Where(l => l.Contains(batch + "_")).ToArray();
        }

        // Registers the panel app on the device through Embedded/<maker>/Install.aspx, finds it listed, deletes it.
        static void Install(Site site, string maker, string name)
        {
            string html = site.Post(site.Get("Embedded/" + maker + "/Install.aspx"), "btnRegister", "txtIpAddress", "127.0.0.1", "txtPassword", "12345678",
                "txtURL", Site.Root + "Embedded/" + maker + "/SelectAndScan.aspx");
            Assert.Contains(">" + name + "</option>", html);
            Assert.Contains("URL=" + Site.Root + "Embedded/" + maker, File.ReadAllText(Path.Combine(Out, "WebSite/App_Data/Devices", (maker == "HP" ? "HP" : "KM") + " 127.0.0.1.txt")));
            Assert.DoesNotContain(">" + name + "</option>", site.Post(html, "btnDelete"));
        }

        [Fact]
        public void D1_KonicaMinolta_LogsInWithThePin_AndSendsEachTicketsScanToTheDevice()
        {
            var site = new Site();
            site.Client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (KM OpenAPI Browser; AppleWebKit) (OAP=12345)");
            SetParam("KMFTP", "127.0.0.1");
            string batch = ScanBatch(site, "KM");
            string[] jobs = Device("KM 127.0.0.1.txt", batch);
            Assert.Equal(2, jobs.Length);
            Assert.Contains("StartScanJob SessionID=12345 FtpAddress=127.0.0.1 FtpPort=2714 FtpFolder=KM", jobs[0]);
            Assert.Contains("DMSAFILENAME=" + batch + "_1001_", jobs[0]);
            Assert.Contains("DMSAFILENAME=" + batch + "_1002_", jobs[1]);
            Install(site, "KM", "DRADANOR");
        }
    }
}
