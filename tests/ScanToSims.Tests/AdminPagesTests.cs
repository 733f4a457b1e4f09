/*
 * Tests the administrator's settings pages end to end over HTTP. Each test logs in as admin, posts
 * the page's forms or calls its page methods, and then checks the Params table, the other tables
 * and the written files directly. Rows that a test changes are captured first with KeepParams, and
 * test users are given unique names. The finally blocks put the settings back, so the tests in the
 * "Site" collection find the database as it was. W7 also runs a local SMTP sink on its own thread
 * to catch the test mail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DRADANOR.Common;
using Xunit;

namespace ScanToSims.Tests
{
    // The administrator's settings pages (W4-W9), over HTTP against the site as site.sh hosts it.
    [Collection("Site")]
    public class AdminPagesTests
    {
        const string Key = "ENCRYPTION_KEY_PLACEHOLDER"; // the key the pages encrypt with
        /// <summary>
        /// Resolves the "out" folder four levels above the test's run directory, which holds the
        /// built WebSite and, in W4, the Service folder.
        /// </summary>
        static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out"));
        static readonly string WebSite = Path.Combine(Out, "WebSite"); // also the host's current directory

        /// <summary>
        /// Logs in through the AdminLogin form with the fields tb7676 and tb8877. The EndsWith
        /// check stops a test at once if the login does not land on General.aspx. The same Site
        /// object is used for every later request of that test.
        /// </summary>
        static Site Admin()
        {
            var site = new Site();
            // Admin() always logs in with the password "admin", so W6 must put LocalAdminPassword
            // back before any later test logs in.
            site.Post(site.Get("AdminLogin.aspx"), "Button1", "tb7676", "admin", "tb8877", "admin");
            Assert.EndsWith("/General.aspx", site.Url.AbsolutePath);
            return site;
        }

        static string Param(string name)
        {
            return (string)Site.Sql("SELECT Value FROM Params WHERE Name=@Name", "@Name", name);
        }

        // Keeps the Params rows of these names; returns what puts them back as they were.
        internal static Action KeepParams(params string[] names)
        {
            // Reads each value once, at the start of the test. Passing the same name twice makes
            // ToDictionary throw.
            var old = names.ToDictionary(n => n, Param);
            return () =>
            {
                // Each row is deleted and then inserted again with its old value, so a row that
                // did not exist before (null value) ends up removed. The Description is written
                // back as an empty string.
                foreach (var p in old)
                {
                    Site.Sql("DELETE FROM Params WHERE Name=@Name", "@Name", p.Key);
                    if (p.Value != null)
                        Site.Sql("INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'')", "@Name", p.Key, "@Value", p.Value);
                }
            };
        }

        // A connect.ini listing two SIMS databases in the site's folder; returns what removes it.
        static Action ConnectIni()
        {
            string ini = Path.Combine(WebSite, "connect.ini");
            // Two databases, "Main School" and "Sixth Form", so W6 and W9 can pick one and then
            // move a row to the other. Any connect.ini already there is overwritten, and the
            // returned action only deletes the file.
            File.WriteAllText(ini, "[SIMSDatabases]\r\nFriendlyName0=Main School\r\nServer0=SIMS01\r\nDatabaseName0=SIMS\r\nFriendlyName1=Sixth Form\r\nServer1=SIMS02\r\nDatabaseName1=SIXTH\r\n");
            return () => File.Delete(ini);
        }

        // The argument of a grid's command link (Edit, Update, PerformInsert) for the row with this ID (insert row: null).
        static string Command(string html, string command, object id)
        {
            // Finds the grid's data-i index of the row whose HTML-encoded data-key is {"ID":id}.
            // For example, id 42 on the row with data-i="3" gives "Cmd$Update$3$"; the insert row
            // uses -1. If no row matches, the index is empty and the Contains check fails.
            string index = id == null ? "-1" : Regex.Match(html, "data-i=\"(\\d+)\" data-key=\"\\{&quot;ID&quot;:" + id + "\\}\"").Groups[1].Value;
            Assert.Contains("Cmd$" + command + "$" + index + "$", html);
            return "Cmd$" + command + "$" + index + "$";
        }

        [Fact]
        public void W4_General_SavesTheSettingsInParams_AndTakesAnUploadedConnectIni()
        {
            var site = Admin();
            string page = site.Get("General.aspx");
            // A unique folder under the temp path that does not exist yet, so ValidatePath can be
            // checked first as invalid and then, after the folder is made, as valid.
            string hot = Path.Combine(Path.GetTempPath(), "hot" + Guid.NewGuid().ToString("N"));
            string service = Path.Combine(Out, "Service"); // the service's folder beside the site
            // The Service folder is removed at the end only if this test created it.
            bool madeService = !Directory.Exists(service);
            Directory.CreateDirectory(service);
            string ini = "[SIMSDatabases]\r\nFriendlyName0=Main School\r\nServer0=SIMS01\r\nDatabaseName0=SIMS\r\n";
            string demo = Param("DemoMode");
            // Kept because the restoring post in finally sends the old form, and that cannot clear
            // a restart time that was saved.
            Action restoreTime = KeepParams("ServiceRestartHour", "ServiceRestartMinute"); // the page can't clear a restart time
            try
            {
                // Set before the save post so that connect.ini is sent along with it through the
                // AsyncUpload1 field.
                site.Upload = Tuple.Create("AsyncUpload1$file", "connect.ini", Encoding.ASCII.GetBytes(ini));
                string saved = site.Post(page, "btnSaveGeneral", "txtHotFolder", hot, "txtScanPeriod", "7", "txtIndexInterval", "5",
                    "timePicker", "03:30", "Mode", "rbModeBoth", "txtHighlightYears", "3");

                Assert.Contains("radalert('Settings Saved.", saved);
                Assert.DoesNotContain("Upload Failed", saved);
                Assert.Equal(hot, Param("HotFolder"));
                Assert.Equal("7", Param("ScanPeriod"));
                Assert.Equal("Both", Param("Mode"));
                // The timePicker value "03:30" is stored as hour 3 and minute 30.
                Assert.Equal("3", Param("ServiceRestartHour"));
                Assert.Equal("30", Param("ServiceRestartMinute"));
                Assert.Equal(demo, Param("DemoMode")); // left as it was
                // The uploaded connect.ini is written both to the site's folder and to the
                // service's folder.
                Assert.Equal(ini, File.ReadAllText(Path.Combine(WebSite, "connect.ini")));
                Assert.Equal(ini, File.ReadAllText(Path.Combine(service, "connect.ini")));
                Assert.Contains(">Main School</option>", site.Get("General.aspx")); // the test login's database list

                Assert.Contains("\"invalid\"", Site.Text(site.Send("General.aspx/ValidatePath", "{\"path\":\"" + hot + "\"}")));
                Directory.CreateDirectory(hot);
                Assert.Contains("\"valid\"", Site.Text(site.Send("General.aspx/ValidatePath", "{\"path\":\"" + hot + "\"}")));
            }
            finally
            {
                // page holds the form as it was loaded before the save, so posting it sends the
                // earlier values back.
                site.Post(page, "btnSaveGeneral"); // the settings as they were
                restoreTime();
                File.Delete(Path.Combine(WebSite, "connect.ini"));
                File.Delete(Path.Combine(service, "connect.ini"));
                if (madeService)
                    Directory.Delete(service);
                if (Directory.Exists(hot))
                    Directory.Delete(hot);
            }
        }

        [Fact]
        public void W5_License_RefusesACodeOrSerial_AndNothingBecomesLicensed()
        {
            var site = Admin();
            string[] names = { "ServerAuthCode", "ServerExpiryDate", "ServerExpiryPeriod", "ServerSerialNumber", "SIMSAuthCode", "SIMSExpiryDate", "SIMSExpiryPeriod", "SIMSSerialNumber" };
            // Joins all eight licence rows with "|", so a change to any one of them makes the
            // final comparison fail.
            Func<string> licence = () => string.Join("|", names.Select(Param));
            string before = licence();
            string page = site.Get("License.aspx");

            string code = site.Post(page, "btnAuthServer", "txtServerAuthCode", "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
            Assert.Contains("radalert('Authentication code is not valid.", code);
            // Posted from the page that the refused code returned, so that page's state carries on
            // into this request.
            string serial = site.Post(code, "btnValidateSIMS", "txtSimsSerial", "SIMS-SERIAL-0001");
            Assert.Contains("radalert('The licence server cannot be reached; the serial number was not activated.", serial);

            Assert.Equal(before, licence());
        }

        [Fact]
        public void W6_Account_SavesTheSimsUser_ChangesTheAdminPassword_AndEditsTheIndexingUsers()
        {
            var site = Admin();
            Action restore = KeepParams("SimsUser", "SimsPass", "LocalAdminPassword");
            Action removeIni = ConnectIni();
            string user = "idx" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                string page = site.Get("Account.aspx");
                page = site.Post(page, "simsSave", "tbSimsUser", "simsadmin", "tbSimsPass", "Sims#Pass1", "tbSimsPassConfirm", "Sims#Pass1");
                Assert.Contains("radalert('Sims User & Password changed successfully", page);
                Assert.Equal("simsadmin", Param("SimsUser"));
                // The password must not be stored as typed; it must decrypt with Key to the typed
                // value.
                Assert.NotEqual("Sims#Pass1", Param("SimsPass"));
                Assert.Equal("Sims#Pass1", Utils.decrypt(Param("SimsPass"), Key));

                page = site.Post(page, "btnSave", "txtCurrentPass", "admin", "txtNewPass", "Adm#Pass2", "txtConfirmNew", "Adm#Pass2");
                Assert.Contains("radalert('Password changed successfully", page);
                // A new Site with no session proves that the new password works for a fresh login.
                var other = new Site();
                other.Post(other.Get("AdminLogin.aspx"), "Button1", "tb7676", "admin", "tb8877", "Adm#Pass2");
                Assert.EndsWith("/General.aspx", other.Url.AbsolutePath);

                // a SIMS user for the indexer: Add new record, pick the database, fill the row, Insert
                page = site.Post(page, "gridDBs", "__EVENTARGUMENT", "Cmd$InitInsert$0$");
                page = site.Post(page, "cmbDBs", "cmbDBs", "Main School");
                page = site.Post(page, "gridDBs", "__EVENTARGUMENT", Command(page, "PerformInsert", null), "Edit2", user, "Edit3", "Idx#Pass1");
                object id = Site.Sql("SELECT ID FROM DBInfoForIndexing WHERE SIMSUsername=@U AND DBFriendlyName='Main School'", "@U", user);
                Assert.NotNull(id);
                Assert.Equal("Idx#Pass1", Utils.decrypt((string)Site.Sql("SELECT SIMSPassword FROM DBInfoForIndexing WHERE ID=@ID", "@ID", id), Key));
                // The grid shows the password only as ****.
                Assert.Contains("<td>" + user + "</td><td>****</td>", page);

                // Opening the row for editing, moving it to the other database and updating it
                // with a new password must change both columns of the same ID.
                page = site.Post(page, "gridDBs", "__EVENTARGUMENT", Command(page, "Edit", id));
                page = site.Post(page, "cmbDBs", "cmbDBs", "Sixth Form");
                site.Post(page, "gridDBs", "__EVENTARGUMENT", Command(page, "Update", id), "Edit3", "Idx#Pass2");
                Assert.Equal("Sixth Form", Site.Sql("SELECT DBFriendlyName FROM DBInfoForIndexing WHERE ID=@ID", "@ID", id));
                Assert.Equal("Idx#Pass2", Utils.decrypt((string)Site.Sql("SELECT SIMSPassword FROM DBInfoForIndexing WHERE ID=@ID", "@ID", id), Key));
            }
            finally
            {
                // Putting LocalAdminPassword back lets later tests log in again with "admin".
                restore();
                removeIni();
                Site.Sql("DELETE FROM DBInfoForIndexing WHERE SIMSUsername=@U", "@U", user);
            }
        }

        [Fact]
        public void W7_EmailSettings_AreSaved_AndTheTestMailReachesTheSmtpServer()
        {
            var site = Admin();
            Action restore = KeepParams("MailServer", "MailServerPort", "MailUser", "MailPassword", "MailServerUseSSL", "FromAddress", "AdditionalEmailText");
            // Port 0 lets the system choose a free loopback port, which is read back from
            // LocalEndpoint and saved as the mail port.
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            var received = new StringBuilder();
            var sink = new Thread(() => Sink(smtp, received));
            sink.Start();
            try
            {
                int port = ((IPEndPoint)smtp.LocalEndpoint).Port;
                // Stores a password first, so the save below, with no password typed, can be
                // checked to leave it unchanged.
                Utils.SetParam("MailPassword", "stored", Site.ConnectionString);
                string saved = site.Post(site.Get("EmailSettings.aspx"), "btnSave", "txtMailServer", "127.0.0.1", "txtMailPort", port.ToString(),
                    "txtMailUser", "", "cbMailSSL", null, "txtFromAddress", "scanner@school.example", "txtFreeText", "From the office");
                Assert.Contains("radalert('Email settings saved successfully", saved);
                Assert.Equal("127.0.0.1", Param("MailServer"));
                Assert.Equal(port.ToString(), Param("MailServerPort"));
                Assert.Equal("From the office", Param("AdditionalEmailText"));
                Assert.Equal("stored", Param("MailPassword")); // no password typed: the stored one stays

                // what the test window's Send button calls
                string answer = Site.Text(site.Send("EmailSettings.aspx/TestEmailSettings", "{\"DestEmailAddress\":\"office@school.example\"}"));
                Assert.Contains("Message sent successfully", answer);
                // The sink returns after QUIT, so Join succeeds only if the whole SMTP exchange
                // ended within 30 seconds.
                Assert.True(sink.Join(TimeSpan.FromSeconds(30)));
                Assert.Contains("MAIL FROM:<scanner@school.example>", received.ToString());
                Assert.Contains("RCPT TO:<office@school.example>", received.ToString());
                Assert.Contains("Subject: DRADANOR for SIMS Test Email", received.ToString());
            }
            finally
            {
                // Stopping the listener ends a sink that is still waiting in AcceptTcpClient; the
                // sink catches the resulting exception.
                smtp.Stop();
                restore();
            }
        }

        // Takes one mail over SMTP and keeps what the client sent.
        internal static void Sink(TcpListener listener, StringBuilder received)
        {
            try
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.ASCII))
                using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    // SMTP clients wait for the 220 greeting before they send anything.
                    writer.WriteLine("220 sink");
                    bool data = false;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // The builder is shared with the test thread, which reads it after Join.
                        lock (received)
                            received.AppendLine(line);
                        // Inside DATA, each line is message text that only needs to be kept. A
                        // lone "." ends the message, as in SMTP, and gets 250.
                        if (data)
                        {
                            if (line == ".")
                            {
                                data = false;
                                writer.WriteLine("250 queued");
                            }
                            continue;
                        }
                        // The command is the first four characters, upper-cased. For example,
                        // "MAIL FROM:<a@b>" gives "MAIL" and the reply 250 ok. A line shorter than
                        // four characters is compared whole.
                        string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
                        if (verb == "DATA")
                        {
                            data = true;
                            writer.WriteLine("354 go on");
                        }
                        else if (verb == "QUIT")
                        {
                            // Leaving the loop closes the connection and ends the thread, which is
                            // what the test's Join waits for.
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 ok");
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { } // stopped before a client came
        }

        [Fact]
        public void W8_DeviceSetup_SavesEachManufacturersSettings()
        {
            var site = Admin();
            // Each manufacturer's name, used as the prefix of its Params rows, paired with the
            // value that selects it in cmbManufacturers.
            var manufacturers = new Dictionary<string, string> { { "Brother", "1" }, { "Sharp", "2" }, { "KM", "3" }, { "Develop", "4" }, { "Kodak", "5" }, { "Oki", "6" }, { "HP", "7" } };
            // Eight settings for each of the seven manufacturers, plus its Enable...Rotation flag,
            // gives 63 Params rows kept.
            Action restore = KeepParams(manufacturers.Keys.SelectMany(m => new[] { "Path", "Server", "Folder", "FTP", "UserName", "Password", "ColourMode", "Resolution" }
                .Select(s => m + s).Concat(new[] { "Enable" + m + "Rotation" })).ToArray());
            try
            {
                string page = site.Get("EmbeddedSettings.aspx");
                foreach (var m in manufacturers)
                {
                    // Choosing a manufacturer posts back, and the returned page shows only that
                    // manufacturer's rows and resolutions.
                    page = site.Post(page, "cmbManufacturers", "cmbManufacturers", m.Value);
                    // Takes the last value listed in the cmbResolutions select, so the saved
                    // resolution is one that the page offers for this manufacturer.
                    string resolution = Regex.Matches(Regex.Match(page, "<select[^>]*cmbResolutions.*?</select>", RegexOptions.Singleline).Value, "value=\"(\\d+)\"")
                        .Cast<Match>().Last().Groups[1].Value;
                    var fields = new List<string> { "cmbColourMode", "2", "cmbResolutions", resolution };
                    var shown = new[] { new[] { "txtPath", m.Key == "Brother" ? @"\\fileserver\scans" : "/srv/scans/" + m.Key }, new[] { "txtServer", "ftp/" + m.Key },
                        new[] { "txtEmbedUsername", "scan" + m.Key }, new[] { "txtEmbedPassword", "Pw" + m.Key }, new[] { "chkSharpRotate", "on" } };
                    // A field is sent only when its input's name, ending in "$" plus the field
                    // name, appears in the page. Hidden rows are left out of the post.
                    foreach (string[] f in shown)
                        if (page.Contains("$" + f[0] + "\"")) // the rows this manufacturer shows
                            fields.AddRange(f);
                    page = site.Post(page, "btnSave", fields.ToArray());
                    Assert.Contains("radalert('Settings Saved", page);
                    Assert.Equal("2", Param(m.Key + "ColourMode"));
                    Assert.Equal(resolution, Param(m.Key + "Resolution"));
                }
                // Brother's UNC path \\fileserver\scans is stored split into its server and its
                // folder.
                Assert.Equal("fileserver", Param("BrotherServer"));
                Assert.Equal("scans", Param("BrotherFolder"));
                Assert.Equal("PwBrother", Utils.decrypt(Param("BrotherPassword"), Key));
                Assert.Equal("/srv/scans/Sharp", Param("SharpPath"));
                Assert.Equal("scanHP", Param("HPUserName"));
                Assert.Equal("ftp/KM", Param("KMFTP"));
                Assert.Equal("ftp/Develop", Param("DevelopFTP"));
                Assert.Equal("ftp/Kodak", Param("KodakFTP"));
                // chkSharpRotate was shown and checked for Sharp and for KM, so both flags are
                // saved as "True".
                Assert.Equal("True", Param("EnableSharpRotation"));
                Assert.Equal("True", Param("EnableKMRotation"));
                // Delete All Batches: the page's button calls its page method, which marks every batch deleted
                Assert.Contains("PageMethods.DeleteAllBatches", page);
                string batchId = Guid.NewGuid().ToString("N");
                // A fresh batch row with a unique BatchID, so the page method's effect on it can
                // be checked.
                Site.Sql("INSERT INTO Batches(BatchID,UserName,PersonType,ActionDate,Mode) VALUES(@BatchID,'admin',1,@Now,0)", "@BatchID", batchId, "@Now", DateTime.Now);
                Assert.Contains("\"d\":true", Site.Text(site.Send("EmbeddedSettings.aspx/DeleteAllBatches", "{}")));
                Assert.Equal(true, Site.Sql("SELECT IsDeleted FROM Batches WHERE BatchID=@BatchID", "@BatchID", batchId));
            }
            finally { restore(); }
        }

        [Fact]
        public void W9_SecuritySettings_SavesThePinAndMode_AndEditsTheUsers()
        {
            var site = Admin();
            Action removeIni = ConnectIni();
            string user = "pin" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string page = site.Get("SecuritySettings.aspx");
            try
            {
                // A PIN of two characters falls below the 4-8 limit and is refused.
                string refused = site.Post(page, "btnSave", "cbEnableSecurity", "on", "PINMode", "rbPINSystem", "txtPIN", "12");
                Assert.Contains("radalert('PIN has to contain 4-8 characters", refused);

                string saved = site.Post(page, "btnSave", "cbEnableSecurity", "on", "PINMode", "rbPINUser", "txtPIN", "4321");
                Assert.Contains("radalert('Settings Saved", saved);
                Assert.Equal("True", Param("EnableDeviceSecurity"));
                // The rbPINUser choice is stored as mode "2", and GetPINLoginType then reports
                // "User".
                Assert.Equal("2", Param("DeviceSecurityPINMode"));
                Assert.Equal("4321", Utils.decrypt(Param("DeviceSecurityPIN"), Key));
                Assert.Contains("PageMethods.GetPINLoginType", site.Get("SecuritySettings.aspx"));
                Assert.Contains("\"d\":\"User\"", Site.Text(site.Send("SecuritySettings.aspx/GetPINLoginType", "{}")));

                // a user with a PIN of their own: Add new record, pick the database, fill the row, Insert
                string grid = site.Post(saved, "gridUsers", "__EVENTARGUMENT", "Cmd$InitInsert$0$");
                grid = site.Post(grid, "cmbDBs", "cmbDBs", "Main School");
                grid = site.Post(grid, "gridUsers", "__EVENTARGUMENT", Command(grid, "PerformInsert", null), "Edit1", user, "Edit3", "5678");
                // The lookup matches PINCode against "5678" as stored, so the PIN in this table is
                // compared as plain text.
                object id = Site.Sql("SELECT ID FROM Users WHERE UserName=@U AND SIMSDBFriendlyName='Main School' AND PINCode='5678'", "@U", user);
                Assert.NotNull(id);
                Assert.Contains("<td>" + user + "</td>", grid);

                // The same edit, move and update steps as W6, checked on the PIN and the database
                // name of the same ID.
                grid = site.Post(grid, "gridUsers", "__EVENTARGUMENT", Command(grid, "Edit", id));
                grid = site.Post(grid, "cmbDBs", "cmbDBs", "Sixth Form");
                site.Post(grid, "gridUsers", "__EVENTARGUMENT", Command(grid, "Update", id), "Edit3", "8765");
                Assert.Equal("8765", Site.Sql("SELECT PINCode FROM Users WHERE ID=@ID", "@ID", id));
                Assert.Equal("Sixth Form", Site.Sql("SELECT SIMSDBFriendlyName FROM Users WHERE ID=@ID", "@ID", id));
            }
            finally
            {
                // Posts the form as it was first loaded, before the saves.
                site.Post(page, "btnSave"); // the settings as they were
                removeIni();
                Site.Sql("DELETE FROM Users WHERE UserName=@U", "@U", user);
            }
        }
    }
}
