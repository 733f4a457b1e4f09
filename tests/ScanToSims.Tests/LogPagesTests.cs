/*
 * Exercises the batch manager and the log pages over HTTP as a logged-in user. Each test writes
 * rows straight into the log and batch tables under a user name made fresh for the test instance,
 * logs in, and checks that the page names its grid method. It then posts JSON built by Grid, Sort
 * and Filter to SupplyGridData.asmx and matches the returned text, mostly with regexes that also
 * fix the order of rows. CleanUp removes everything keyed by that user in each test's finally
 * block.
 */
using System;
using Xunit;

namespace ScanToSims.Tests
{
    // The batch manager and the log pages (W21-W24) with their grid data (W26), over HTTP: a demo-mode user's rows as the
    // selection pages, the service and the search/import pages write them; the grids' calls as the browser sends them.
    [Collection("Site")]
    public class LogPagesTests
    {
        const string Db = "DMSASIMSDBDefault"; // the demo login's database name
        /// <summary>
        /// xUnit builds a new class instance for each test, so site and user belong to one test.
        /// </summary>
        readonly Site site = new Site();
        /// <summary>
        /// "u" plus 12 hex digits. Stored BatchIDs start with it, so CleanUp can find tickets and
        /// jobs with LIKE.
        /// </summary>
        readonly string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Logs in as this test's user, then fetches the page so its markup can be checked for the
        /// grid's method name.
        /// </summary>
        string Login(string page)
        {
            site.Post(site.Get("Login.aspx"), "Button1", "tb7676", user, "tb8877", "any");
            return site.Get(page);
        }

        /// <summary>
        /// Builds the body the grid posts: paging by startRowIndex and maximumRows, and sort and
        /// filter as arrays of the objects Sort and Filter return, empty by default. Values are
        /// concatenated as they are, so callers pass text without quotes or backslashes. For
        /// example, Grid("GetJobLogs", Sort("Status", 1), "", 1, 1) asks for one row starting at
        /// index 1.
        /// </summary>
        string Grid(string method, string sort = "", string filter = "", int start = 0, int max = 20)
        {
            return Site.Text(site.Send("SupplyGridData.asmx/" + method, "{\"startRowIndex\":" + start + ",\"maximumRows\":" + max +
                ",\"sortExpression\":[" + sort + "],\"filterExpression\":[" + filter + "],\"customParams\":\"\"}"));
        }

        /// <summary>
        /// SortOrder goes through as the number given: 1 is ascending in the tests below, and 2
        /// puts "contract" before "consent".
        /// </summary>
        static string Sort(string field, int order) { return "{\"FieldName\":\"" + field + "\",\"SortOrder\":" + order + "}"; }

        static string Filter(string field, string value) { return "{\"FieldName\":\"" + field + "\",\"FieldValue\":\"" + value + "\",\"FilterFunction\":\"Contains\"}"; }

        // A batch as SaveBatchInfo writes it; returns its ID (the key the batch manager sends back).
        string Batch(string batchId, int mode, string summary, string notes)
        {
            // Stores BatchID as user plus the short key (for "T", the user name followed by T),
            // with PersonType 3 and the demo database name.
            Site.Sql("INSERT INTO Batches(BatchID,UserName,Password,Summary,Notes,DocumentType,DocumentStatus,DocumentName,PersonType,ActionDate,DoubleSided,MultipleDocsPerPerson,SameDocumentToAll,Mode,IsPrivate,SIMSDBServer,SIMSDBName,SIMSDBFriendlyName)" +
                " VALUES(@BatchID,@UserName,'',@Summary,@Notes,'Report','Final','',3,@Now,0,0,0,@Mode,0,'','',@Db)",
                "@BatchID", user + batchId, "@UserName", user, "@Summary", summary, "@Notes", notes, "@Now", DateTime.Now, "@Mode", mode, "@Db", Db);
            // The row's ID is what the grid returns as BatchID and what UpdateBatch and
            // DeleteBatches are sent.
            return Site.Sql("SELECT ID FROM Batches WHERE BatchID=@BatchID", "@BatchID", user + batchId).ToString();
        }

        void Ticket(string batchId, string personId, string name)
        {
            Site.Sql("INSERT INTO DeviceTickets(BatchID,PersonID,Name,RegGroup,YearGroup,Forename,Surname,IntakeGroup,ApplicationStatus) VALUES(@BatchID,@PersonID,@Name,'7A','Year 7','','','','')",
                "@BatchID", user + batchId, "@PersonID", personId, "@Name", name);
        }

        void Job(string batchId, string status, int personId)
        {
            Site.Sql("INSERT INTO Jobs(JobID,BatchID,ActionDate,Status,Comments,PersonID) VALUES(@JobID,@BatchID,@Now,@Status,'',@PersonID)",
                "@JobID", DateTime.Now.Ticks.ToString(), "@BatchID", user + batchId, "@Now", DateTime.Now, "@Status", status, "@PersonID", personId);
        }

        void CleanUp()
        {
            // Tickets and jobs carry no user name column here, so they are found by the BatchID
            // prefix.
            foreach (string table in new[] { "DeviceTickets", "Jobs" })
                Site.Sql("DELETE FROM " + table + " WHERE BatchID LIKE @User", "@User", user + "%");
            // Details are removed through their parent runs' IDs before the loop below clears
            // ImportExports itself.
            Site.Sql("DELETE FROM ImportExportDetails WHERE ImportExportID IN (SELECT ID FROM ImportExports WHERE UserName=@User)", "@User", user);
            foreach (string table in new[] { "Batches", "ActionLog", "SearchHistory", "ImportExports", "Users" })
                Site.Sql("DELETE FROM " + table + " WHERE UserName=@User", "@User", user);
        }

        [Fact]
        public void W21_BatchManager_ListsThePendingBatches_EditsDeletesAndMarksCompleted()
        {
            try
            {
                // Three pending batches in modes 0, 1 and 4. Their summaries sort as Consent,
                // Letters, Reports.
                string tickets = Batch("T", 0, "Reports", "Year 7"), cover = Batch("C", 1, "Consent", "Trip"), barcode = Batch("B", 4, "Letters", "");
                // Batch F gets a completed job below, which keeps it out of the pending list.
                Batch("F", 1, "Filed", ""); // a cover-sheet batch the service has filed
                Ticket("T", "1001", "Adams, Amy");
                Job("F", "Completed", 1001);
                Assert.Contains("\"method\":\"GetBatches\"", Login("BatchManager.aspx"));

                string rows = Grid("GetBatches", Sort("Summary", 1));
                // Sorted by Summary ascending. BatchID is the row ID from Batch, while
                // BarcodeBatchID carries the stored key, user plus "B".
                Assert.Matches("\"BatchID\":\"" + cover + "\".*\"Summary\":\"Consent\".*\"Mode\":\"Cover Sheet\".*\"Summary\":\"Letters\".*\"BarcodeBatchID\":\"" + user + "B\".*\"Summary\":\"Reports\"", rows);
                Assert.DoesNotContain("Filed", rows);

                // Edit, then Delete and Mark as Completed (both hide the batch), as the context menu's script calls them
                site.Send("BatchManager.aspx/UpdateBatch", "{\"batchID\":\"" + cover + "\",\"summary\":\"Consent (signed)\",\"notes\":\"Trip in May\"}");
                // Both IDs go in one comma-separated string.
                site.Send("BatchManager.aspx/DeleteBatches", "{\"batches\":\"" + tickets + "," + barcode + "\"}");

                // Filtering Notes on "May" can only match the edited notes.
                rows = Grid("GetBatches", "", Filter("Notes", "May"));
                Assert.Contains("\"Summary\":\"Consent (signed)\"", rows);
                Assert.Contains("\"Count\":1", rows);
                // The unfiltered count is also 1, so both deleted batches and the filed one are
                // gone from the list.
                Assert.Contains("\"Count\":1", Grid("GetBatches"));
            }
            finally { CleanUp(); }
        }

        [Fact]
        public void W22_JobLogs_ListTheJobsOfTheUsersBatches_PagedAndSorted()
        {
            try
            {
                Batch("T", 0, "Reports", "Year 7");
                Ticket("T", "1001", "Adams, Amy");
                Job("T", "Error", 1001);
                Job("T", "Completed", 1001);
                Assert.Contains("\"method\":\"GetJobLogs\"", Login("JobLogs.aspx"));

                // Status ascending puts Completed before Error, so start 1 with size 1 returns
                // just the Error job. Count still reports both jobs.
                string second = Grid("GetJobLogs", Sort("Status", 1), "", 1, 1);

                Assert.Contains("\"Count\":2", second);
                Assert.Matches("\"JobStatus\":\"Error\"", second);
                Assert.DoesNotContain("Completed", second);
                // Mode 0 is shown as Embedded and PersonType 3 as Student, with the name taken
                // from the ticket.
                Assert.Matches("\"Mode\":\"Embedded\".*\"PersonType\":\"Student\".*\"PersonName\":\"Adams, Amy\"", second);
            }
            finally { CleanUp(); }
        }

        [Fact]
        public void W23_ActionLog_ListsTheDeletedDocuments_AndTheSearchHistory()
        {
            try
            {
                foreach (int actionType in new[] { 1, 2 }) // a deletion and a direct upload, as LogActions writes them
                    Site.Sql("INSERT INTO ActionLog(ActionType,PersonID,PersonName,PersonType,DocumentType,DocumentStatus,Summary,Notes,DocumentName,ActionDate,UserName,SIMSDBFriendlyName)" +
                        " VALUES(@Type,1001,'Adams, Amy',3,'Report','Final','Old report','',@Name,@Now,@User,@Db)",
                        "@Type", actionType, "@Name", "doc" + actionType + ".pdf", "@Now", DateTime.Now, "@User", user, "@Db", Db);
                foreach (string text in new[] { "consent", "contract", "report" })
                    Site.Sql("INSERT INTO SearchHistory(ActionDate,UserName,SearchText,PersonType,SIMSDBFriendlyName) VALUES(@Now,@User,@Text,2,@Db)",
                        "@Now", DateTime.Now, "@User", user, "@Text", text, "@Db", Db);
                string page = Login("DeleteActionLog.aspx");
                Assert.Contains("\"method\":\"GetDeleteActionLog\"", page);
                Assert.Contains("\"method\":\"GetSearchHistory\"", page);

                string deleted = Grid("GetDeleteActionLog");
                // Only the ActionType 1 row counts as a deletion. The \b keeps "Count":1 from
                // matching a longer number such as 10.
                Assert.Matches("\"Count\":1\\b", deleted);
                Assert.Matches("\"PersonName\":\"Adams, Amy\".*\"DocumentName\":\"doc1.pdf\".*\"PersonTypeDescription\":\"Student\".*\"Action\":\"Deleted\"", deleted);

                // Filtering on "con" keeps consent and contract and drops report. Sort order 2
                // puts contract first, and PersonType 2 is shown as Staff.
                string searches = Grid("GetSearchHistory", Sort("SearchText", 2), Filter("SearchText", "con"));
                Assert.Matches("\"SearchText\":\"contract\".*\"PersonTypeDescription\":\"Staff\".*\"SearchText\":\"consent\"", searches);
                Assert.Contains("\"Count\":2", searches);
            }
            finally { CleanUp(); }
        }

        [Fact]
        public void W24_ImportExportLog_ListsEachDocumentOfTheRuns_WithThePersonsName()
        {
            // The tick count modulo 10^9 gives a person_id below one billion for this run.
            long person = DateTime.Now.Ticks % 1000000000;
            try
            {
                Site.Sql("INSERT INTO People(person_id,person_name,student_status,ApplicationID,ApplicationStatus,SIMSDBFriendlyName) VALUES(@ID,'Adams, Amy','',0,'',@Db)", "@ID", person, "@Db", Db);
                // Two runs: type 0 whose detail has a null Result, and type 2 whose detail reads
                // "No match".
                foreach (var run in new[] { Tuple.Create(0, "OK", "report.pdf", (string)null), Tuple.Create(2, "OK", "scan.pdf", "No match") })
                {
                    // as LogResult and LogResultDetail / LogBulkImportDetail write them
                    object id = Site.Sql("INSERT INTO ImportExports(ImportExport,FileName,ExternalLEAEstab,ProcessDate,PupilsProcessed,FilesProcessed,Result,UserName,SIMSDBFriendlyName)" +
                        " VALUES(@Type,'file','',@Now,1,1,@Result,@User,@Db);SELECT SCOPE_IDENTITY();", "@Type", run.Item1, "@Now", DateTime.Now, "@Result", run.Item2, "@User", user, "@Db", Db);
                    // A null Result is written as DBNull; the grid is expected to show it as
                    // Successful.
                    Site.Sql("INSERT INTO ImportExportDetails(ImportExportID,PersonID,DocumentName,DocumentType,DocumentStatus,DocumentID,Result) VALUES(@ID,@Person,@Name,'Report','Final',1,@Result)",
                        "@ID", Convert.ToInt32(id), "@Person", person, "@Name", run.Item3, "@Result", (object)run.Item4 ?? DBNull.Value);
                }
                Assert.Contains("\"method\":\"GetImportExportLog\"", Login("ImportExportLog.aspx"));

                // Type ascending puts the Export run (0) before the Bulk Import run (2).
                string rows = Grid("GetImportExportLog", Sort("Type", 1));

                Assert.Matches("\"TypeDescription\":\"Export\".*\"PersonName\":\"Adams, Amy\".*\"DocumentName\":\"report.pdf\".*\"Result\":\"Successful\"" +
                    ".*\"TypeDescription\":\"Bulk Import\".*\"DocumentName\":\"scan.pdf\".*\"Result\":\"No match\"", rows);
            }
            finally
            {
                CleanUp();
                // The People row isn't keyed by user name, so CleanUp doesn't reach it.
                Site.Sql("DELETE FROM People WHERE person_id=@ID AND SIMSDBFriendlyName=@Db", "@ID", person, "@Db", Db);
            }
        }
    }
}
