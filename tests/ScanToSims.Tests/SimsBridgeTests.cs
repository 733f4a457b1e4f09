/*
 * Builds a private site folder holding copies of three files from the built web site's Dlls
 * folder, loads the SIMS plug-in from it through the plug-in host, and drives it directly or
 * through the site's pages. Plug-in tests share one lazily signed-in bridge, so what one test
 * files on a pupil can still be there for a later test that uses the same bridge. Scan files each
 * go in a fresh temp folder. The site tests go through OnSimsSite, which writes connect.ini if it
 * is missing, turns DemoMode off, signs in, runs the test's job and then undoes both in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GenericPluginMasterInterfaceNamespace;
using SimsBridgeInterface;
using Xunit;

namespace ScanToSims.Tests
{
    // The SIMS plug-in (P2) as the site loads it, Dlls\SimsBridge.dll through the plug-in host, over the SIMS
    // stand-in's school (stubs/SIMS/SIMSSchool.txt); one test per job of its callers. The Dlls folder that
    // build.sh lays out is copied to a temp site, so the documents filed here stay out of the site's.
    // The last test signs in on the site itself outside demo mode.
    [Collection("Site")]
    public class SimsBridgeTests
    {
        /// <summary>
        /// Static, so the copy is made once, before any test of this class runs, and every Load
        /// reads the same folder.
        /// </summary>
        static readonly string Folder = MakeSite();
        /// <summary>
        /// Only the first test to read Value signs in; later tests reuse that bridge and whatever
        /// it holds. The Initialize test loads its own bridge so that its failed sign-ins leave
        /// this one alone.
        /// </summary>
        static readonly Lazy<ISimsBridgeInterface> LoggedIn = new Lazy<ISimsBridgeInterface>(() =>
        {
            ISimsBridgeInterface bridge = Load();
            bridge.Initialize("simsuser", "simspass", "SIMS01", "SIMS");
            return bridge;
        });

        static string MakeSite()
        {
            string site = Path.Combine(Path.GetTempPath(), "simssite" + Guid.NewGuid().ToString("N"));
            // Four levels up from the test binaries to the built web site, resolved to a full
            // path.
            string dlls = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/WebSite/Dlls"));
            Directory.CreateDirectory(Path.Combine(site, "Dlls"));
            // The site folder has a new GUID name, so File.Copy never meets an existing target.
            foreach (string file in new[] { "SimsBridge.dll", "SIMS.dll", "SIMSSchool.txt" })
                File.Copy(Path.Combine(dlls, file), Path.Combine(site, "Dlls", file));
            return site;
        }

        static ISimsBridgeInterface Load()
        {
            GenericPluginServices services = new GenericPluginServices();
            services.FindPlugins(Folder + "\\Dlls\\", true);
            // The key is built the same way as the folder passed to FindPlugins, backslashes
            // included, so the two strings match.
            return services.AvailablePlugins.Find(Folder + "\\Dlls\\SimsBridge.dll").Instance;
        }

        static string Scan(string name, string text)
        {
            // Each scan gets its own new folder, so tests can reuse a file name; that name comes
            // back as the document's AttachmentName.
            string path = Path.Combine(ServiceTests.NewFolder(), name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Initialize_LogsInOnlyWithTheSchoolsUserPasswordAndDatabase()
        {
            ISimsBridgeInterface bridge = Load();

            // A wrong password and a wrong database name each throw, and each message is checked
            // by substring only.
            Assert.Contains("incorrect user name or password", Assert.ThrowsAny<Exception>(() => bridge.Initialize("simsuser", "wrong", "SIMS01", "SIMS")).Message);
            Assert.Contains("Cannot open SIMS database", Assert.ThrowsAny<Exception>(() => bridge.Initialize("simsuser", "simspass", "SIMS01", "OTHER")).Message);
            bridge.Initialize("simsuser", "simspass", "SIMS01", "SIMS");
            Assert.Equal("4001", bridge.ReturnSchoolNumber());
            Assert.Equal("999", bridge.ReturnLeaNumber());
        }

        [Fact]
        public void SelectionScreens_GetSetupDataAndPeople()
        {
            ISimsBridgeInterface bridge = LoggedIn.Value;

            SimsSetupData setup = bridge.ReturnSetupData();
            Assert.Equal("Letter", setup.DocumentTypes["LET"]);
            Assert.Equal("Confidential", setup.DocumentStatuses["CON"]);
            Assert.Equal("RED", setup.HouseGroups["Red House"].ShortDescription);
            // Column "1" holds the surname; the five Current pupils come back in this order.
            Assert.Equal(new[] { "Adams", "Baker", "Clarke", "Davies", "Evans" }, bridge.GetPupils("Current").Rows.Cast<DataRow>().Select(r => r["1"]));
            Assert.Equal(new object[] { "102", "Baker", "Millie", "001102", "7 Ash", "Year 7", "Blue House" }, bridge.GetPupils("On Roll").Rows[1].ItemArray);
            Assert.Equal("Foster", bridge.GetPupils("Leavers").Rows.Cast<DataRow>().Single()["1"]);
            Assert.Equal(3, bridge.GetStaff().Rows.Count);
            Assert.Equal("King", bridge.GetStaff(8).Rows.Cast<DataRow>().Single()["1"]); // staff, all leavers
            Assert.Equal(2, bridge.GetContacts().Rows.Count);
            Assert.Equal("Dr", bridge.GetAgents().Rows[0]["3"]);
            Assert.Equal("Year 8", bridge.GetPupilInformation(103).YearGroup);
            Assert.Equal("Offered", bridge.ReturnPreAdmissionFilters().ApplicationStatuses[2]);
            DataRow applicant = bridge.GetPreAdmissionStudents("", "", -1, -1, 2, "*", -1, true).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Owen", "602", "A801200000602" }, new[] { applicant["1"], applicant["8"], applicant["9"] });
        }

        [Fact]
        public void Documents_AreFiledListedOpenedAndDeleted()
        {
            ISimsBridgeInterface bridge = LoggedIn.Value;
            string scan = Scan("letter.pdf", "%PDF-1.4 scan");

            // The same scan file is filed twice: on pupil 104 and on pre-admission applicant 502.
            bridge.AddDocuments(new[] { 104 }, PersonType.Pupil, "PERSON", -1, "LET", "from the office", "Letter home", SummaryAppendOptions.None, "PUB", new[] { scan });
            bridge.AddDocuments(new[] { 502 }, PersonType.PreAdmission, "PERSON", -1, "REP", "", "", SummaryAppendOptions.None, "PUB", new[] { scan });

            // The document was filed with PersonType.Pupil but is read back with
            // PersonType.Student; Single needs exactly one document on person 104, and the
            // deletions at the end clear it again.
            SimsDocument doc = bridge.GetSpecificUserDocs(104, PersonType.Student).Single();
            Assert.Equal(new object[] { "Letter home", "from the office", "LET", "PUB", "letter.pdf", 201, "Davies, Isla", "Current,On Roll,Ever On Roll" },
                new object[] { doc.Summary, doc.Note, doc.DocumentType, doc.DocumentStatus, doc.AttachmentName, doc.CreatedByID, doc.Person.Name, doc.Person.Status });
            Assert.Contains(bridge.GetStudentDocumentsSummary(), d => d.ID == doc.ID);
            SimsDocument application = bridge.GetApplicationsDocuments().Single(d => d.Person.ApplicationID == 502);
            Assert.Equal("Owen, Jacob", application.Person.Name);

            // A trailing separator is added because the name returned by OpenDocument is joined
            // straight onto the folder.
            string folder = ServiceTests.NewFolder() + Path.DirectorySeparatorChar;
            string name;
            Assert.True(bridge.OpenDocument(104, doc.ID, folder, PersonType.Student, out name));
            Assert.Equal("%PDF-1.4 scan", File.ReadAllText(folder + name));

            bridge.DeleteDocuments(doc.ID, 104, PersonType.Student);
            bridge.DeleteDocuments(application.ID, 502, PersonType.Application);
            Assert.Empty(bridge.GetSpecificUserDocs(104, 3));
            Assert.Empty(bridge.GetSpecificUserDocs(502, PersonType.Application));
        }

        [Fact]
        public void Export_LeavesOutConfidentialAndMedicalDocumentsUnlessAsked()
        {
            ISimsBridgeInterface bridge = LoggedIn.Value;
            // Type MED and status CON. This document is not deleted, so it stays on pupil 101 for
            // the life of the shared bridge.
            bridge.AddDocuments(new[] { 101 }, PersonType.Student, "PERSON", -1, "MED", "", "Asthma plan", SummaryAppendOptions.None, "CON", new[] { Scan("plan.pdf", "plan") });
            string folder = ServiceTests.NewFolder();
            List<SimsDocument> exported;

            // With IncludeSummary alone the confidential medical plan is left out; the second call
            // adds both flags, so the plan is listed and plan.pdf is written to the same folder.
            bridge.ExtractAllStudentDocsWithInfo(101, folder, DocumentExportFlags.IncludeSummary, false, out exported);
            Assert.DoesNotContain(exported, d => d.Summary == "Asthma plan");
            bridge.ExtractAllStudentDocsWithInfo(101, folder, DocumentExportFlags.IncludeSummary | DocumentExportFlags.Confidential | DocumentExportFlags.MedicalEducation, false, out exported);
            Assert.Contains(exported, d => d.Summary == "Asthma plan");
            Assert.True(File.Exists(Path.Combine(folder, "plan.pdf")));
        }

        [Fact]
        public void StudentList_LooksUpImportedPupilsAndAppliesAdvancedFilters()
        {
            ISimsBridgeInterface bridge = LoggedIn.Value;

            Assert.Equal(6, bridge.GetStudentList().Count);
            var pupils = new List<PupilInformation> { new PupilInformation { UPN = "A801200000103", Surname = "Clarke", Forename = "Noah", Gender = "Male", DateOfBirth = new DateTime(2011, 11, 2) } };
            // Passed by ref; the lookup sets PersonID on the list's entries, here 103 for the UPN
            // given.
            bridge.LookupPupilIDs(ref pupils);
            Assert.Equal(103, pupils[0].PersonID);

            // Called first, to fetch the filter values that ReturnAdvancedFilters then returns.
            bridge.GetAdvancedfilterValues();
            SortedDictionary<string, AdvancedFilter> filters = bridge.ReturnAdvancedFilters();
            Assert.Equal(new[] { "English", "Polish", "Welsh" }, filters["HomeLanguage"].PossibleValues.Keys.OrderBy(k => k));
            // The Ethnicity value is read from the filter's own PossibleValues map, looked up by
            // its display name, while HomeLanguage is passed as plain text.
            var white = new SelectedFilter { Name = "Ethnicity", Value = filters["Ethnicity"].PossibleValues["White British"], Comparison = FilterComparison.Equals };
            var english = new SelectedFilter { Name = "HomeLanguage", Value = "English", Comparison = FilterComparison.Equals };
            var ids = new List<int> { 101, 102, 103, 104 };
            // With the last argument true only pupils matching both filters are kept (101 and
            // 103); with false, 104 is kept as well.
            Assert.Equal(new[] { 101, 103 }, bridge.GetFilteredStudentList(ids, new List<SelectedFilter> { white, english }, true).Select(p => p.PersonID));
            Assert.Equal(new[] { 101, 103, 104 }, bridge.GetFilteredStudentList(ids, new List<SelectedFilter> { white, english }, false).Select(p => p.PersonID));
        }

        // A connect.ini naming the stand-in's SIMS database in the program folder given, unless one is there; returns what removes the one made.
        internal static Action ConnectIni(string folder)
        {
            string ini = Path.Combine(folder, "connect.ini");
            // An existing connect.ini is left as it is and the returned action does nothing, so a
            // file that was already there is never deleted.
            if (File.Exists(ini))
                return () => { };
            // Server0 and DatabaseName0 carry the same server and database names that the plug-in
            // tests pass to Initialize.
            File.WriteAllText(ini, "[SIMSDatabases]\r\nFriendlyName0=Main School\r\nServer0=SIMS01\r\nDatabaseName0=SIMS\r\n");
            return () => File.Delete(ini);
        }

        // Signs in on the site outside demo mode as the school's SIMS user (connect.ini beside the site), then runs the job.
        internal static void OnSimsSite(Action<Site> job)
        {
            Action removeIni = ConnectIni(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/WebSite")));
            // The current DemoMode value is captured before the update so that restore can put it
            // back.
            Action restore = AdminPagesTests.KeepParams("DemoMode");
            Site.Sql("UPDATE Params SET Value='False' WHERE Name='DemoMode'");
            try
            {
                var site = new Site();
                // Posts the login form with the school's SIMS user and password in its two text
                // boxes.
                site.Post(site.Get("Login.aspx"), "Button1", "tb7676", "simsuser", "tb8877", "simspass");
                // A successful sign-in ends on Menu.aspx; any other page fails the test before the
                // job runs.
                Assert.EndsWith("/Menu.aspx", site.Url.AbsolutePath);
                job(site);
            }
            finally
            {
                // In the finally block, so a failing job still gets DemoMode back and has its
                // connect.ini removed.
                restore();
                removeIni();
            }
        }

        [Fact]
        public void W1_SimsLogin_LandsOnTheMenu_AndTheStudentsGridListsTheSchoolsPupils()
        {
            OnSimsSite(site =>
            {
                string grid = SelectionScreensTests.Grid(site, "GetStudents");
                Assert.Contains("\"Count\":5", grid);
                Assert.Contains("\"SurName\":\"Baker\",\"ForeName\":\"Millie\",\"AdmissionNumber\":\"001102\",\"RegistrationGroup\":\"7 Ash\"", grid);
                // a second user at the same address, listing the leavers, leaves the first one's list as it was
                var other = new Site();
                // A separate Site, so a second session signs in at the same address.
                other.Post(other.Get("Login.aspx"), "Button1", "tb7676", "simsuser", "tb8877", "simspass");
                // Only this session asks for Leavers; the next line checks that the first session
                // still lists its five pupils.
                Assert.Contains("\"Count\":1", SelectionScreensTests.Grid(other, "GetStudents", custom: "Status:Leavers"));
                Assert.Contains("\"Count\":5", SelectionScreensTests.Grid(site, "GetStudents"));
            });
        }

        // The plug-in's advanced filter (White British) with the page's year filter, and tickets for the pupils listed.
        [Fact]
        public void W11_SimsAdvancedFilter_WithTheYearFilter_ListsPupilsForTickets()
        {
            OnSimsSite(site =>
            {
                // Posts the hidden button that loads the plug-in's advanced filters onto the page.
                string html = site.Post(site.Get("StudentsSelectionScreen.aspx"), "hdnbtnRelaodFilters");
                // Two chained posts: one picks Ethnicity as the field, then one picks option value
                // 31 from that field's values list.
                html = site.Post(site.Post(html, "ddlField1", "ddlField1", "Ethnicity"), "ddlField1Values", "ddlField1Values", "31");
                html = site.Post(html, "btnApplyFilters");
                // The custom argument carries the page's year filter, with the other two parts set
                // to Any.
                string grid = SelectionScreensTests.Grid(site, "GetStudents", custom: "Year 8;Any;Any");
                Assert.Contains("\"Count\":3", grid); // Clarke, Davies, Evans (not the 4 White British pupils)
                // The non-greedy match stops at the first ']', so it takes the whole Data array
                // only while the row data itself holds no ']'.
                string tag = Guid.NewGuid().ToString("N"), rows = System.Text.RegularExpressions.Regex.Match(grid, "\"Data\":(\\[.*?\\])").Groups[1].Value;
                // Submits the listed rows as the selected students, with a unique summary so that
                // the count below finds only this run's batch.
                site.Post(html, "btnOk", "lblSelectedStudents", rows, "lblMode", "Embedded", "txtSummary", tag);
                // Expects one ticket per listed pupil, each with reg group 8 Beech and year group
                // Year 8.
                Assert.Equal(3, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM DeviceTickets t JOIN Batches b ON b.BatchID=t.BatchID WHERE b.Summary=@s AND t.RegGroup='8 Beech' AND t.YearGroup='Year 8'", "@s", tag)));
            });
        }
    }
}
