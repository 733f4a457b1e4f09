/*
 * Drives the web application over HTTP through a Site session: each test opens a fresh Site, signs
 * in through the login or admin login form, then asserts on the landing path and the page text.
 * SetParam rewrites a row of the Params table and hands back an undo action, which tests call in
 * finally so that settings such as DemoMode or the cover sheet folder are put back even when an
 * assertion fails. Tests in the Site collection don't run in parallel with each other.
 */
using System;
using System.IO;
using System.Net.Http;
using Xunit;

namespace ScanToSims.Tests
{
    // The login, menu, admin login, event log and file jobs, over HTTP against the site as site.sh hosts it.
    [Collection("Site")]
    public class WebSiteTests
    {
        /// <summary>
        /// Fetches the login page and passes it to Post, which submits Button1 with the user in
        /// tb7676 and the password in tb8877; the returned text is the page the session ends on.
        /// </summary>
        internal static string Login(Site site, string user, string password)
        {
            return site.Post(site.Get("Login.aspx"), "Button1", "tb7676", user, "tb8877", password);
        }

        /// <summary>
        /// Same form fields as Login, against AdminLogin.aspx; on success the session ends on
        /// General.aspx.
        /// </summary>
        static string AdminLogin(Site site, string user, string password)
        {
            return site.Post(site.Get("AdminLogin.aspx"), "Button1", "tb7676", user, "tb8877", password);
        }

        // Sets a Params row for the length of a test; returns what puts the old value back.
        internal static Action SetParam(string name, string value)
        {
            // The old value is read first; the undo inserts it again only when it was not null.
            object old = Site.Sql("SELECT Value FROM Params WHERE Name=@Name", "@Name", name);
            // Deleting before inserting leaves exactly one row whether or not the name existed
            // before.
            Site.Sql("DELETE FROM Params WHERE Name=@Name", "@Name", name);
            Site.Sql("INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'')", "@Name", name, "@Value", value);
            return () =>
            {
                Site.Sql("DELETE FROM Params WHERE Name=@Name", "@Name", name);
                if (old != null)
                    Site.Sql("INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'')", "@Name", name, "@Value", old);
            };
        }

        [Fact]
        public void W1_DemoLogin_LandsOnTheMenu_AndTheLicenceLinesSayNothingIsLicensed()
        {
            var site = new Site();
            string login = site.Get("Login.aspx");
            Assert.Contains("SIMS Connector Not Licensed", login);
            Assert.Contains("Document Management Server Assistant for SIMS Not Licensed", login);

            // Any password is accepted here because demo mode is on; the landing path shows the
            // post went on to the menu.
            string menu = Login(site, "teacher", "any");

            Assert.EndsWith("/Menu.aspx", site.Url.AbsolutePath);
            Assert.Contains("Demo Mode", menu);
            Assert.Contains("Logout teacher", menu);
        }

        [Fact]
        public void W1_LoginThatThrows_ShowsIncorrectUsernameOrPassword()
        {
            var site = new Site();
            Action restore = SetParam("DemoMode", "False"); // the SIMS plug-in refuses (or is missing)
            try
            {
                // With demo mode off the login throws, and the session must stay on Login.aspx
                // showing the alert.
                string page = Login(site, "nobody", "wrong");

                Assert.EndsWith("/Login.aspx", site.Url.AbsolutePath);
                Assert.Contains("radalert('Incorrect Username or Password", page);
            }
            finally { restore(); }
        }

        [Fact]
        public void W2_Menu_ShowsTheTilesThePluginsPermissionsGive()
        {
            var site = new Site();
            string menu = Login(site, "teacher", "any");

            // the demo plug-in may see every kind of document: each tile opens the first page of its list
            Assert.Matches("id=\"[^\"]*scanLink\" href=\"StudentsSelectionScreen.aspx\"", menu);
            Assert.Matches("id=\"[^\"]*searchLink\" href=\"StudentsSearchScreen.aspx\"", menu);
            Assert.Matches("id=\"[^\"]*importExportLink\" href=\"StudentsExportScreen.aspx\"", menu);
        }

        [Fact]
        public void W3_AdminLogin_TakesTheLocalAdministrator_AndRefusesAWrongPassword()
        {
            var site = new Site();
            // The wrong password is tried first on the same session, so the page must stay on
            // AdminLogin.aspx until the right credentials arrive.
            string refused = AdminLogin(site, "admin", "wrong");
            Assert.EndsWith("/AdminLogin.aspx", site.Url.AbsolutePath);
            Assert.Contains("radalert('Incorrect Username or Password", refused);

            AdminLogin(site, "admin", "admin");

            Assert.EndsWith("/General.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void W10_EventLogViewer_ListsTheEventsTheSiteWrote()
        {
            var site = new Site();
            // A random batch name makes the logged event unique to this run, so an older log entry
            // can't satisfy the match below.
            string batch = "missing" + Guid.NewGuid().ToString("N");
            site.Get("OpenFile.aspx?batch=" + batch); // no such cover sheet: logged
            AdminLogin(site, "admin", "admin");

            string viewer = site.Get("EventLogViewer.aspx");
            Assert.EndsWith("/EventLogViewer.aspx", site.Url.AbsolutePath);
            // The page only names the grid's data source; the rows come from the web service call
            // below.
            Assert.Contains("\"location\":\"SupplyGridData.asmx\",\"method\":\"GetEventLogs\"", viewer);

            // what the grid asks for in the browser
            string query = "{\"startRowIndex\":0,\"maximumRows\":50,\"sortExpression\":[],\"filterExpression\":[],\"customParams\":\"\"}";
            string rows = Site.Text(site.Send("SupplyGridData.asmx/GetEventLogs", query));
            // The message must name the missing file, the batch plus .pdf, after the
            // OpenFile_PageLoad prefix and within one JSON object, hence [^}]*.
            Assert.Matches("OpenFile_PageLoad - [^}]*" + batch + "\\.pdf", rows);
        }

        [Fact]
        public void W25_OpenFile_StreamsACoverSheetFromTheArchiveFolder_AndRefusesAPathOutsideIt()
        {
            var site = new Site();
            // A unique folder holds the sheets folder and, one level above it, private.pdf, the
            // file the escapes below aim at.
            string folder = Path.Combine(Path.GetTempPath(), "covers" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sheets"));
            File.WriteAllText(Path.Combine(folder, "sheets", "0101.pdf"), "%PDF-1.4 cover sheet\n%%EOF\n");
            File.WriteAllText(Path.Combine(folder, "private.pdf"), "%PDF-1.4 not a cover sheet\n%%EOF\n");
            Action restore = SetParam("ArchiveFolderCoverSheets", Path.Combine(folder, "sheets"));
            try
            {
                // Batch 0101 must resolve to sheets/0101.pdf in the configured folder.
                HttpResponseMessage pdf = site.Send("OpenFile.aspx?batch=0101");
                Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
                Assert.Equal("%PDF-1.4 cover sheet\n%%EOF\n", Site.Text(pdf)); // the file alone

                // Three escapes are tried: a dot-dot with a backslash encoded as %5C, a dot-dot
                // with a forward slash, and an absolute path to private; each must come back as
                // HTML without the private file's text.
                foreach (string outside in new[] { "..%5Cprivate", "../private", Uri.EscapeDataString(Path.Combine(folder, "private")) })
                {
                    HttpResponseMessage refused = site.Send("OpenFile.aspx?batch=" + outside);
                    Assert.Equal("text/html", refused.Content.Headers.ContentType.MediaType);
                    Assert.DoesNotContain("not a cover sheet", Site.Text(refused));
                }
            }
            finally
            {
                restore();
                // Deleted recursively after the row is restored, since the folder still holds both
                // files.
                Directory.Delete(folder, true);
            }
        }
    }
}
