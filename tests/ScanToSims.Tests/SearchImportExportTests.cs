using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using ScanToSimsServer;
using SimsBridgeInterface;
using Xunit;

namespace ScanToSims.Tests
{
    // The search, export and import jobs (W16-W20) in demo mode (the demo plug-in over Data.xml), over HTTP.
    [Collection("Site")]
    public class SearchImportExportTests
    {
        const string Db = "DMSASIMSDBDefault"; // the SIMS database name of a demo session

        static Site LoggedIn()
        {
            var site = new Site();
            site.Post(site.Get("Login.aspx"), "Button1", "tb7676", "teacher", "tb8877", "any");
            return site;
        }

        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void W16_StudentsSearch_FindsDemoUploads_OpensExportsAndDeletes()
        {
            // a document filed by the direct upload in demo mode: a file in the service's Demo Uploads and its row
            string word = Unique("Maths"), folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/Service/Demo Uploads"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "101_" + word + ".pdf");
            File.WriteAllText(file, "%PDF-1.4 " + word);
            Site.Sql("INSERT INTO DemoUploads(PersonID,Summary,Notes,DocumentType,DocumentStatus,UploadedOn,UploadedBy,FilePath,PersonType) VALUES(@PersonID,@Summary,@Notes,@DocumentType,@DocumentStatus,@UploadedOn,@UploadedBy,@FilePath,@PersonType)",
                "@PersonID", "101", "@Summary", word + " report", "@Notes", "Autumn", "@DocumentType", "Report", "@DocumentStatus", "Public",
                "@UploadedOn", DateTime.Now, "@UploadedBy", "teacher", "@FilePath", file, "@PersonType", (int)PersonType.Student);
            try
            {
                var site = LoggedIn();
                string results = site.Post(site.Get("StudentsSearchScreen.aspx"), "searchButton", "searchText", word);

                Assert.Contains("<td>Smith, Oliver</td><td>" + word + " report</td>", results); // pupil 101 of Data.xml
                Assert.Equal(1, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM SearchHistory WHERE SearchText=@t AND PersonType=3", "@t", word)));

                string opened = site.Post(results, "gridSearchResults", "__EVENTARGUMENT", "Cmd$Extract$0$");
                string url = System.Text.RegularExpressions.Regex.Match(opened, @"window\.open\('/(temp/[^']+\.pdf)'\)").Groups[1].Value;
                Assert.Equal("%PDF-1.4 " + word, site.Client.GetStringAsync(url).Result);

                string exported = site.Post(results, "btnExport", "gridSearchResults$sel", "0");
                string zip = System.Text.RegularExpressions.Regex.Match(exported, "window.location.href = \"([^\"]+Searched_Documents.zip)\"").Groups[1].Value;
                using (ZipFile.Read(new MemoryStream(site.Client.GetByteArrayAsync(zip).Result))) { } // the demo plug-in extracts no document: an empty zip

                site.Post(results, "btnDelete2", "gridSearchResults$sel", "0");
                Assert.Equal(1, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM ActionLog WHERE ActionType=1 AND PersonID=101 AND Summary=@s AND DocumentName=@n",
                    "@s", word + " report", "@n", Path.GetFileName(file))));
            }
            finally { Site.Sql("DELETE FROM DemoUploads WHERE FilePath=@f", "@f", file); File.Delete(file); }
        }

        // The staff and agents pages search the index (IndexingUtils.PerformSearch) in demo mode too: index rows put in as the indexer does.
        [Theory]
        [InlineData("StaffSearchScreen.aspx", PersonType.Staff)]
        [InlineData("AgentsSearchScreen.aspx", PersonType.AGENCY)]
        public void W17_W18_StaffAndAgentsSearch_FindTheIndexedDocumentsHoldingEveryWord(string page, PersonType type)
        {
            string word = Unique("contract").ToLowerInvariant(), none = Unique("none");
            long id = 900000 + new Random().Next(99999);
            Site.Sql("INSERT INTO Documents (doc_id,doc_note,doc_summary,doc_personType,DocumentType,CreatedByID,AttachmentName,SIMSDBFriendlyName) VALUES (@id,'Signed',@s,@t,'NOTE',1,'c.pdf',@db) " +
                "INSERT INTO People (person_id,person_name,ApplicationID,SIMSDBFriendlyName) VALUES (@id,'Jones, Mary',0,@db) " +
                "INSERT INTO Words (word_text) VALUES (@w) INSERT INTO LinkedWords (word_id,doc_id,SIMSDBFriendlyName) SELECT word_id,@id,@db FROM Words WHERE word_text=@w " +
                "INSERT INTO LinkedDocuments (doc_id,student_id,SIMSDBFriendlyName) VALUES (@id,@id,@db)", "@id", id, "@s", word + " renewal", "@t", type.ToString(), "@db", Db, "@w", word);
            try
            {
                var site = LoggedIn();
                string found = site.Post(site.Get(page), "searchButton", "searchText", word.ToUpperInvariant() + ",");
                string missing = site.Post(site.Get(page), "searchButton", "searchText", word + " " + none);

                Assert.Contains("<td>Jones, Mary</td><td>" + word + " renewal</td>", found);
                Assert.Contains("No document notes/summaries found which contain the value: \\\"" + none + "\\\"", missing);
            }
            finally { Site.Sql("DELETE FROM Documents WHERE doc_id=@id DELETE FROM People WHERE person_id=@id DELETE FROM Words WHERE word_text=@w", "@id", id, "@w", word); }
        }

        static string Ctf(string lea, string estab)
        {
            return "<CTfile><Header><SourceSchool><LEA>" + lea + "</LEA><Estab>" + estab + "</Estab></SourceSchool>" +
                "<DestSchool><LEA>002</LEA><Estab>1234</Estab></DestSchool></Header><CTFpupilData><Pupil><UPN>A123456789012</UPN>" +
                "<Surname>Smith</Surname><Forename>Oliver</Forename><DOB>2012-09-01</DOB><Gender>M</Gender></Pupil></CTFpupilData></CTfile>";
        }

        [Fact]
        public void W19_Export_TakesACtfFromThisSchoolOnly()
        {
            string name = Unique("ctf"), other = Unique("ctf");
            var site = LoggedIn();

            site.Upload = Tuple.Create("AsyncUpload1$file", name + ".xml", Encoding.UTF8.GetBytes(Ctf("001", "Sch1"))); // the demo school
            string ours = site.Post(site.Get("StudentsExportScreen.aspx"), "btnExport");
            site.Upload = Tuple.Create("AsyncUpload1$file", other + ".xml", Encoding.UTF8.GetBytes(Ctf("002", "Sch1")));
            string theirs = site.Post(site.Get("StudentsExportScreen.aspx"), "btnExport");

            Assert.Contains("No documents found", ours); // the demo plug-in finds none of the CTF's pupils
            Assert.Contains("Invalid LEA / Establishment Code", theirs);
            Assert.Equal("No documents found", Site.Sql("SELECT Result FROM ImportExports WHERE ImportExport=0 AND FileName LIKE @f AND ExternalLEAEstab='0021234'", "@f", "%" + name + ".xml"));
            Assert.Equal("Invalid LEA / Establishment Code", Site.Sql("SELECT Result FROM ImportExports WHERE FileName LIKE @f", "@f", "%" + other + ".xml"));
        }

        [Fact]
        public void W20_Import_OpensTheSchoolsZip_AndBulkImportLogsTheFilesItCannotMatch()
        {
            string name = Unique("import"), bulk = "Jane#Doe#" + Unique("UPN") + "#report.pdf";
            var zip = new MemoryStream();
            using (var z = new ZipFile { Password = WebsiteUtils.tmpString("001Sch1"), Encryption = EncryptionAlgorithm.WinZipAes256 })
            {
                z.AddEntry("files.info", "<DRADANORDocumentExport><Destination><LEAEstab>001Sch1</LEAEstab></Destination><Source><LEAEstab>0021234</LEAEstab></Source>" +
                    "<Pupils><Pupil><UPN>A123456789012</UPN><Surname>Smith</Surname><Forename>Oliver</Forename><DateOfBirth>2012-09-01</DateOfBirth><Gender>Male</Gender>" +
                    "<Documents><Document><ID>7</ID><AttachmentName>report.pdf</AttachmentName><DocumentType>REP</DocumentType><DocumentStatus>0</DocumentStatus></Document></Documents></Pupil></Pupils></DRADANORDocumentExport>");
                z.AddEntry("7", "%PDF-1.4");
                z.Save(zip);
            }
            var site = LoggedIn();

            site.Upload = Tuple.Create("RadAsyncUpload1$file", name + ".zip", zip.ToArray());
            string imported = site.Post(site.Get("StudentsImportScreen.aspx"), "btnImport");
            site.Upload = Tuple.Create("BulkImport$file", bulk, Encoding.UTF8.GetBytes("%PDF-1.4"));
            string bulked = site.Post(site.Get("StudentsImportScreen.aspx"), "btnOkUpload", "cmbSeparator", "#", "cmbFieldValue", "2");

            Assert.Contains("<td>Oliver Smith</td><td>A123456789012</td><td>1 documents</td>", imported);
            Assert.Equal("OK", Site.Sql("SELECT Result FROM ImportExports WHERE ImportExport=1 AND FileName LIKE @f AND ExternalLEAEstab='0021234'", "@f", "%" + name + ".zip"));
            Assert.Contains("Failed Files (Last Import)</b><br/>" + bulk, bulked); // the demo plug-in lists no pupils to match
            Assert.Equal("Failed", Site.Sql("SELECT ImportExports.Result FROM ImportExports INNER JOIN ImportExportDetails ON ImportExports.ID=ImportExportID WHERE ImportExport=2 AND DocumentName=@f AND ImportExportDetails.Result='Failed'", "@f", bulk));
        }

        [Fact]
        public void SentenceToSearchWords_DropsPunctuationLowercasesAndDropsRepeats_EscapeCharactersWritesAJavaScriptString()
        {
            Assert.Equal(new[] { "dont", "maths", "", "test" }, IndexingUtils.SentenceToSearchWords("Don't, Maths  maths test"));
            Assert.Equal(@"C:\\temp\\it\u0027s \u003cb\u003e \""x\""\r\n\t\u0001", IndexingUtils.EscapeCharacters("C:\\temp\\it's <b> \"x\"\r\n\t\u0001"));
            Assert.Equal("", IndexingUtils.EscapeCharacters(null));
        }
    }
}
