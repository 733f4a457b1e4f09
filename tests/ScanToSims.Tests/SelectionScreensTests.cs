/*
 * Tests the selection screens by posting their forms the way the page script does and by calling
 * SupplyGridData.asmx the way the grid does, then reading the Batches, DeviceTickets, DemoUploads
 * and ActionLog rows that result. Each test instance has its own Site logged in as demo and a
 * temporary folder set as ArchiveFolderCoverSheets. Dispose puts the previous param back through
 * the Action that WebSiteTests.SetParam returned, then deletes the folder. Rows made by a test are
 * found again through a per-instance GUID written as the Summary.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using SimsBridgeInterface;
using Xunit;

namespace ScanToSims.Tests
{
    // The selection screens (W11-W15) and their grid data (W26) in demo mode, posted as their script posts them:
    // the selected rows as JSON in the hidden field, lblMode saying what OK makes.
    [Collection("Site")]
    public class SelectionScreensTests : IDisposable
    {
        readonly Site site = new Site();
        /// <summary>
        /// A new folder per test instance, so cover sheets archived by one test never mix with
        /// another's.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "covers" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Written as txtSummary, this lets each test's queries find only the batches and uploads
        /// it made itself.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Undoes the ArchiveFolderCoverSheets change; it is set in the constructor and must be
        /// called before the folder is deleted.
        /// </summary>
        readonly Action restore;

        public SelectionScreensTests()
        {
            // The folder must exist before the param points at it and before any cover sheet is
            // made.
            Directory.CreateDirectory(folder);
            restore = WebSiteTests.SetParam("ArchiveFolderCoverSheets", folder);
            WebSiteTests.Login(site, "demo", "x");
        }

        public void Dispose()
        {
            // Restores the param first, then removes the folder and everything in it.
            restore();
            Directory.Delete(folder, true);
        }

        // What the grid asks SupplyGridData.asmx for in the browser.
        internal static string Grid(Site site, string method, string sort = "", string filter = "", string custom = "")
        {
            // Asks for the first 20 rows from index 0; sort and filter are single JSON objects
            // placed inside the array brackets, and custom is put between quotes as it stands.
            return Site.Text(site.Send("SupplyGridData.asmx/" + method, "{\"startRowIndex\":0,\"maximumRows\":20,\"sortExpression\":[" + sort +
                "],\"filterExpression\":[" + filter + "],\"customParams\":\"" + custom + "\"}"));
        }

        // The cover sheet the page shows (OpenFile.aspx in its popup) is a PDF.
        string OpenedPdf(string html)
        {
            // Takes the digits after OpenFile.aspx?batch= in the page's popup script.
            string batch = Regex.Match(html, "OpenFile.aspx\\?batch=(\\d+)").Groups[1].Value;
            // Fetching the file must return text starting with the %PDF header.
            Assert.StartsWith("%PDF", Site.Text(site.Send("OpenFile.aspx?batch=" + batch)));
            return batch;
        }

        /// <summary>
        /// Pupils 103 and 104, with the fields the grid's script posts for each selected row.
        /// </summary>
        const string TwoStudents = "[{\"StudentID\":\"103\",\"SurName\":\"Brown\",\"ForeName\":\"Harry\",\"FullName\":\"Brown, Harry\",\"RegistrationGroup\":\"8A\",\"YearGroup\":\"Year 8\"}," +
            "{\"StudentID\":\"104\",\"SurName\":\"Taylor\",\"ForeName\":\"Isla\",\"FullName\":\"Taylor, Isla\",\"RegistrationGroup\":\"8B\",\"YearGroup\":\"Year 8\"}]";

        [Fact]
        public void W11_Students_FilteredAndSorted_GiveTicketsAndCoverSheets_AndAnEmptySelectionMakesNoBatch()
        {
            // logged out, the page is only the redirect to the login page
            using (var stranger = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Site.Root) })
                Assert.DoesNotContain("__VIEWSTATE", stranger.GetAsync("StudentsSelectionScreen.aspx").Result.Content.ReadAsStringAsync().Result);
            string html = site.Get("StudentsSelectionScreen.aspx");
            // The page must tell its grid to call GetStudents.
            Assert.Contains("\"method\":\"GetStudents\"", html);
            // customParams holds semicolon-separated choices, here the year group and two Any
            // values.
            string rows = Grid(site, "GetStudents", filter: "{\"FieldName\":\"FullName\",\"FieldValue\":\"T\"}", custom: "Year 8;Any;Any"); // year 8, name starting T
            Assert.Contains("\"Count\":1", rows);
            Assert.Contains("Taylor, Isla", rows);
            rows = Grid(site, "GetStudents", sort: "{\"FieldName\":\"[1]\",\"SortOrder\":2}");
            // Wilson ahead of Brown is reverse alphabetical order for SortOrder 2 on column [1].
            Assert.True(rows.IndexOf("Wilson") < rows.IndexOf("Brown"));

            // Embedded mode must make a Mode 0 batch with one DeviceTickets row per selected
            // pupil.
            html = site.Post(html, "btnOk", "lblSelectedStudents", TwoStudents, "lblMode", "Embedded", "txtSummary", tag);
            Assert.Contains("Tickets Generated", html);
            string batch = (string)Site.Sql("SELECT BatchID FROM Batches WHERE Summary=@s AND Mode=0", "@s", tag);
            Assert.Equal(2, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM DeviceTickets WHERE BatchID=@b", "@b", batch)));

            // CoverSheet mode makes a second batch with the same Summary; it is found through its
            // OpenFile link and must have Mode 1.
            html = site.Post(html, "btnOk", "lblSelectedStudents", TwoStudents, "lblMode", "CoverSheet", "txtSummary", tag);
            Assert.Equal(1, Site.Sql("SELECT Mode FROM Batches WHERE BatchID=@b", "@b", OpenedPdf(html)));

            // Counts all batches, so an empty "[]" selection must add none at all.
            object batches = Site.Sql("SELECT COUNT(*) FROM Batches");
            site.Post(html, "btnOk", "lblSelectedStudents", "[]", "lblMode", "Embedded");
            Assert.Equal(batches, Site.Sql("SELECT COUNT(*) FROM Batches"));
        }

        [Fact]
        public void W11_Students_AdvancedFilters_ListThePluginsFilteredPupils_UntilCleared()
        {
            // The post back uses the button name as the page spells it, and opens the plug-in's
            // filter fields.
            string html = site.Post(site.Get("StudentsSelectionScreen.aspx"), "hdnbtnRelaodFilters"); // the panel opened: the plug-in's fields
            Assert.Contains("\"Count\":6", Grid(site, "GetStudents"));
            html = site.Post(html, "btnApplyFilters");
            Assert.Contains("Filter();", html);
            Assert.Contains("\"Count\":0", Grid(site, "GetStudents")); // the demo plug-in's filtered list is empty
            site.Post(html, "btnClearFilters");
            Assert.Contains("\"Count\":6", Grid(site, "GetStudents"));
        }

        [Fact]
        public void W12_Applications_MailMergeGivesABatchCode_WithoutASelection()
        {
            string html = site.Get("PreAdmissionSelectionScreen.aspx");
            Assert.Contains("\"Count\":0", Grid(site, "GetPreAdmissionStudents", custom: "-2;-1;-1;*;-1")); // the demo school has no applicants
            html = site.Post(html, "btnOk", "lblSelectedStudents", "[]", "lblMode", "MailMerge", "txtSummary", tag);
            // The batch code is the digits passed to DisplayCodeandCopy; the Summary check proves
            // it names the batch this test made.
            string code = Regex.Match(html, "DisplayCodeandCopy\\('Batch Code generated for mail merge: ','(\\d+)'\\)").Groups[1].Value;
            Assert.Equal(tag, Site.Sql("SELECT Summary FROM Batches WHERE BatchID=@b", "@b", code));
        }

        // The grid's row, as the page's script posts it back, makes a ticket with the applicant's status.
        [Fact]
        public void W12_OverSims_ApplicantsTicket_CarriesTheApplicationStatus()
        {
            SimsBridgeTests.OnSimsSite(sims =>
            {
                string html = sims.Get("PreAdmissionSelectionScreen.aspx");
                string rows = Grid(sims, "GetPreAdmissionStudents", custom: "-2;-1;-1;*;-1");
                // [^{}] keeps the match inside a single flat row object, the one whose SurName is
                // Nash.
                string ruby = Regex.Match(rows, "\\{[^{}]*\"SurName\":\"Nash\"[^{}]*\\}").Value;
                sims.Post(html, "btnOk", "lblSelectedStudents", "[" + ruby + "]", "lblMode", "Embedded", "txtSummary", tag);
                Assert.Equal("Applied", Site.Sql("SELECT ApplicationStatus FROM DeviceTickets INNER JOIN Batches ON Batches.BatchID=DeviceTickets.BatchID WHERE Summary=@s", "@s", tag));
            });
        }

        [Fact]
        public void W13_Staff_MultipleCoverSheets_OneBatchPerSheet_InOnePdf()
        {
            string html = site.Get("StaffSelectionScreen.aspx");
            // customParams "2" is the status passed to GetStaff.
            Assert.Contains("Hall", Grid(site, "GetStaff", custom: "2")); // a status chosen: GetStaff(2)
            string covers = "[{\"PersonID\":\"201\",\"SurName\":\"Green\",\"ForeName\":\"Helen\",\"Covers\":[" +
                "{\"DocType\":\"Letter\",\"DocStatus\":\"Public\",\"Summary\":\"" + tag + "\",\"Notes\":\"\"}," +
                "{\"DocType\":\"General Document\",\"DocStatus\":\"Private\",\"Summary\":\"" + tag + "\",\"Notes\":\"\"}]}]";
            // One person with two covers, posted with Button1, must give one PDF.
            OpenedPdf(site.Post(html, "Button1", "lblMultipleCoversheets", covers));
            // Ascending and descending ID pick out the first and the second cover's batch: Letter
            // is stored as LETTER and Private as status 1.
            Assert.Equal("LETTER", Site.Sql("SELECT DocumentType FROM Batches WHERE Summary=@s ORDER BY ID", "@s", tag));
            Assert.Equal("1", Site.Sql("SELECT DocumentStatus FROM Batches WHERE Summary=@s ORDER BY ID DESC", "@s", tag));
        }

        [Fact]
        public void W14_Contacts_Stickers()
        {
            string html = site.Get("ContactsSelectionScreen.aspx");
            // The filter gives the first letter of the SurName.
            Assert.Contains("Jones", Grid(site, "GetContacts", filter: "{\"FieldName\":\"SurName\",\"FieldValue\":\"J\"}"));
            html = site.Post(html, "btnOk", "lblSelectedPeople", "[{\"PersonID\":\"302\",\"SurName\":\"Jones\",\"ForeName\":\"Sarah\",\"Title\":\"Mrs\"}]",
                "lblMode", "CoverSheet", "cbStickers", "on", "txtSummary", tag);
            Assert.Equal(tag, Site.Sql("SELECT Summary FROM Batches WHERE BatchID=@b", "@b", OpenedPdf(html)));
        }

        [Fact]
        public void W15_Agents_DirectUpload_GoesToDemoUploads_AndTheActionLog()
        {
            string html = site.Get("AgentsSelectionScreen.aspx");
            Assert.Contains("Patel", Grid(site, "GetAgents"));
            // Upload holds the form field, file name and bytes that the next Post sends as a file
            // part.
            site.Upload = Tuple.Create("AsyncUpload1$file", "letter.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 letter\n%%EOF\n"));
            html = site.Post(html, "btnOkUpload", "lblSelectedPeople", "[{\"PersonID\":\"402\",\"SurName\":\"Patel\",\"ForeName\":\"Ravi\",\"Title\":\"Dr\"}]", "txtSummary", tag);
            Assert.Contains("File(s) uploaded to selected agent(s)", html);
            string path = (string)Site.Sql("SELECT FilePath FROM DemoUploads WHERE Summary=@s AND PersonID='402'", "@s", tag);
            Assert.Contains("Demo Uploads", path);
            Assert.Equal("Letter", Site.Sql("SELECT DocumentType FROM DemoUploads WHERE Summary=@s", "@s", tag)); // the type's name, from its code
            // The stored path may use backslashes and repeated separators; it is normalised to
            // single forward slashes before reading.
            Assert.Equal("%PDF-1.4 letter\n%%EOF\n", File.ReadAllText(Regex.Replace(path.Replace('\\', '/'), "/+", "/")));
            Assert.Equal("letter.pdf", Site.Sql("SELECT DocumentName FROM ActionLog WHERE Summary=@s AND PersonID=402", "@s", tag));
        }

        // The comparison names the pages put in their drop-downs and branch on, and the plug-in's members they stand for.
        [Theory]
        [InlineData("EqualTo", FilterComparison.Equals)]
        [InlineData("NotEqualTo", FilterComparison.NotEquals)]
        [InlineData("AfterDate", FilterComparison.After)]
        [InlineData("GreaterThan", FilterComparison.After)]
        [InlineData("BeforeDate", FilterComparison.Before)]
        [InlineData("LessThan", FilterComparison.Before)]
        [InlineData("BetweenDate", FilterComparison.Between)]
        public void FilterComparison_PageNamesAreThePluginsComparisons(string name, FilterComparison member)
        {
            // Enum.Parse throws for a name with no member, which fails that case; GreaterThan and
            // LessThan share members with AfterDate and BeforeDate.
            Assert.Equal(member, (FilterComparison)Enum.Parse(typeof(FilterComparison), name));
        }
    }
}
