/*
 * Checks the database behaviour the application relies on by talking to the database directly
 * through SqlClient, LINQ to SQL and the shared Utils and Site helpers. Each test that writes rows
 * builds its keys from a fresh Guid, so repeated runs and other tests' rows don't collide. Each
 * such test deletes its rows in a finally block, so a failed assertion still leaves the tables as
 * it found them. The tests cover parameter storage, three upsert statement forms, the audit-trail
 * stored procedure, column typing through a UNION, reuse of a connection after a failed statement,
 * and the indexing tables' insert-then-search path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DRADANOR.Common;
using ScanToSimsServer;
using Xunit;

namespace ScanToSims.Tests
{
    // Through SqlClient to the SQL Server stand-in (stubs/SqlServer/start, which test.sh runs first).
    public class DatabaseTests
    {
        /// <summary>
        /// Read once for the class; every SqlConnection and data context opened in these tests uses
        /// it.
        /// </summary>
        static readonly string ConnectionString = Site.ConnectionString;

        [Fact]
        public void SetParam_ThenGetParam_ReadsTheValueBack()
        {
            // Guid "N" format is 32 hex digits without hyphens, so the name is "Test" plus 32
            // characters and is unique to this run.
            string name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                // The value holds backslashes and an apostrophe. The verbatim string keeps the
                // backslashes literal, and an apostrophe would end a SQL string literal, so
                // reading it back intact shows the text survives the write unchanged.
                Utils.SetParam(name, @"C:\Scans\It's here", ConnectionString);

                Assert.Equal(@"C:\Scans\It's here", Utils.GetParam(name, "missing", ConnectionString));
            }
            finally { Site.Sql("DELETE FROM Params WHERE Name = @Name", "@Name", name); }
        }

        // The upserts of Utils.SetParam and the settings pages, the service's BEGIN ... END form and
        // the security settings' UPDATE ... IF @@ROWCOUNT=0 INSERT form.
        [Theory]
        [InlineData("IF EXISTS (SELECT Name FROM Params WHERE Name=@Name)  UPDATE Params SET Value = @Value WHERE Name = @Name  ELSE INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ")]
        [InlineData("IF EXISTS(SELECT 1 FROM Params WHERE Name = @Name)  BEGIN UPDATE Params SET Value = @Value WHERE Name=@Name END  ELSE BEGIN INSERT INTO Params(Name, Value) VALUES (@Name, @Value) END")]
        [InlineData("UPDATE Params SET Value=@Value WHERE Name=@Name  IF @@ROWCOUNT=0  INSERT INTO params (Name,Value,Description)  VALUES (@Name,@Value,'' )")]
        public void Upsert_RunTwice_LeavesOneRowWithTheLastValue(string upsert)
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            try
            {
                // The first run finds no row and takes the insert branch with "first". The second
                // run finds the row and takes the update branch with "second".
                Site.Sql(upsert, "@Name", name, "@Value", "first");
                Site.Sql(upsert, "@Name", name, "@Value", "second");

                // A count of 1 shows the second run updated rather than adding a duplicate. The IF
                // @@ROWCOUNT=0 form depends on the UPDATE reporting zero rows on the first run and
                // one on the second.
                Assert.Equal(1, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM Params WHERE Name = @Name", "@Name", name)));
                Assert.Equal("second", Site.Sql("SELECT Value FROM Params WHERE Name = @Name", "@Name", name));
            }
            finally { Site.Sql("DELETE FROM Params WHERE Name = @Name", "@Name", name); }
        }

        [Fact]
        public void AuditTrail_StoredProcedure_ReturnsTheJobsOfTheUsersBatches()
        {
            // The batch key and the user name come from one Guid, so the procedure's @UserName
            // filter can only match this test's batch.
            string batchId = Guid.NewGuid().ToString("N"), user = "user" + batchId;
            try
            {
                // PersonType 1 and Mode 0 are read back unchanged below. 'Main School' is the same
                // name passed as @DBName to the procedure.
                Site.Sql("INSERT INTO Batches(BatchID,UserName,Summary,Notes,PersonType,ActionDate,Mode,SIMSDBFriendlyName) VALUES(@BatchID,@UserName,'Reports','Term 1',1,@Now,0,'Main School')",
                    "@BatchID", batchId, "@UserName", user, "@Now", DateTime.Now);
                // The procedure's row is expected to carry this ticket's name in its Name column.
                Site.Sql("INSERT INTO DeviceTickets(BatchID,PersonID,Name) VALUES(@BatchID,'1234','Smith, Anna')", "@BatchID", batchId);
                // The fixed 15-digit JobID comes back as the row's ID column.
                Site.Sql("INSERT INTO Jobs(JobID,BatchID,ActionDate,Status,Comments,PersonID) VALUES('130125101010123',@BatchID,@Now,'Completed','',1234)",
                    "@BatchID", batchId, "@Now", DateTime.Now);

                var table = new DataTable();
                // SqlDataAdapter.Fill opens a closed connection itself and closes it again, so no
                // Open call is needed here.
                using (var conn = new SqlConnection(ConnectionString))
                {
                    var cmd = new SqlCommand { CommandText = "SP_AuditTrail", Connection = conn, CommandType = CommandType.StoredProcedure };
                    cmd.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = user;
                    cmd.Parameters.Add("@DBName", SqlDbType.NVarChar).Value = "Main School";
                    new SqlDataAdapter(cmd).Fill(table);
                }

                Assert.Equal(1, table.Rows.Count);
                DataRow row = table.Rows[0];
                Assert.Equal("130125101010123", row["ID"]);
                Assert.Equal("Reports", row["Summary"]);
                Assert.Equal("Completed", row["Status"]);
                Assert.Equal("Smith, Anna", row["Name"]);
                // The (int) cast unboxes, so it throws unless the column really comes back as int.
                Assert.Equal(1, (int)row["PersonType"]);
                Assert.Equal(0, (int)row["Mode"]);
                // Only the type is checked, since the stored value is the DateTime.Now taken at
                // insert time.
                Assert.IsType<DateTime>(row["ActionDate"]);
            }
            finally
            {
                // One command batch removes the jobs and tickets before the batch row they refer
                // to.
                Site.Sql("DELETE FROM Jobs WHERE BatchID = @BatchID DELETE FROM DeviceTickets WHERE BatchID = @BatchID DELETE FROM Batches WHERE BatchID = @BatchID", "@BatchID", batchId);
            }
        }

        // As the panels read their batches' options (WebsiteUtils.GetBatches): a bit column through a UNION stays bit.
        [Fact]
        public void BitColumnThroughUnion_ReadsAsBool()
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                // UNION merges DoubleSided and IsDeleted into one column. GetFieldType reads the
                // type from the result's schema, so no rows are needed; it must report bool for
                // code that reads the column as a Boolean.
                using (var reader = new SqlCommand("SELECT DoubleSided FROM Batches UNION SELECT IsDeleted FROM Batches", conn).ExecuteReader())
                    Assert.Equal(typeof(bool), reader.GetFieldType(0));
            }
        }

        [Fact]
        public void WrongStatement_RaisesSqlException_AndTheConnectionGoesOn()
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                // The failing statement is meant to raise SqlException; the next command on the
                // same open connection must still run and return 1.
                Assert.Throws<SqlException>(() => new SqlCommand("SELECT Value FROM NoSuchTable", conn).ExecuteScalar());
                Assert.Equal(1, Convert.ToInt32(new SqlCommand("SELECT 1", conn).ExecuteScalar()));
            }
        }
            // As the indexer writes a document (one SubmitChanges, links by association) and the search reads it.
        [Fact]
        public void IndexTables_LinqToSqlInsert_ThenSearchQueriesFindTheDocument()
        {
            // Documents, people and links are keyed by a unique database name, and the word by a
            // unique text of 21 characters ("w" plus 20 hex digits). Because every query filters
            // on these, the fixed doc_id 1001 and person_id 77 don't match other tests' rows.
            string db = "Test " + Guid.NewGuid().ToString("N"), text = "w" + Guid.NewGuid().ToString("N").Substring(0, 20);
            try
            {
                using (var context = new IndexingClassesDataContext(ConnectionString))
                {
                    var doc = new Document { doc_id = 1001, doc_note = "", doc_summary = "Maths report", doc_personType = "Student", DocumentType = "REPORT", DocumentStatus = "OK", LastModifiedDate = DateTime.Now, AttachmentName = "r.pdf", SIMSDBFriendlyName = db };
                    var person = new People { person_id = 77, person_name = "Smith, Anna", ApplicationID = 0, SIMSDBFriendlyName = db };
                    var word = new Word { word_text = text };
                    // Only entities are queued here. The link rows below refer to doc, person and
                    // word by association, so the single SubmitChanges inserts the parents first
                    // and fills the links' keys from them.
                    context.Documents.InsertOnSubmit(doc);
                    context.Peoples.InsertOnSubmit(person);
                    context.Words.InsertOnSubmit(word);
                    context.LinkedDocuments.InsertOnSubmit(new LinkedDocument { Document = doc, People = person, SIMSDBFriendlyName = db });
                    context.LinkedWords.InsertOnSubmit(new LinkedWord { Word = word, Document = doc, SIMSDBFriendlyName = db });
                    context.SubmitChanges();
                }
                // A second context makes the reads go to the database instead of the first
                // context's identity cache.
                using (var context = new IndexingClassesDataContext(ConnectionString))
                {
                    // The word's generated key is found by its unique text and then used to filter
                    // LinkedWords.
                    Word w = context.Words.SingleOrDefault(x => x.word_text == text);
                    Assert.True(context.LinkedDocuments.Any(l => l.doc_id == 1001 && l.SIMSDBFriendlyName == db));
                    // Navigating through d.Document inside the query makes LINQ to SQL join
                    // LinkedWords to Documents in the SQL it sends.
                    var docs = context.LinkedWords.Where(d => d.Document.doc_personType == "Student" && d.Document.SIMSDBFriendlyName == db)
                        .Where(d => d.word_id == w.word_id && d.SIMSDBFriendlyName == db).Select(d => d.Document).ToList();
                    Assert.Equal("Maths report", Assert.Single(docs).doc_summary);
                    Assert.Equal("Smith, Anna", context.LinkedDocuments.Where(s => s.doc_id == 1001 && s.SIMSDBFriendlyName == db).Select(s => s.People).Single().person_name);
                    // Trim ignores any padding the stored value comes back with.
                    Assert.Equal("REPORT", context.Documents.FirstOrDefault(d => d.doc_id == 1001 && d.SIMSDBFriendlyName == db).DocumentType.Trim());
                }
            }
            finally
            {
                // Document and person rows are found by the run's database name, and the word by
                // its unique text.
                Site.Sql("DELETE FROM Documents WHERE SIMSDBFriendlyName = @db DELETE FROM People WHERE SIMSDBFriendlyName = @db DELETE FROM Words WHERE word_text = @text", "@db", db, "@text", text);
            }
        }
    }
}
