/*
 * Drives the site's search, export and import pages over HTTP and checks both the returned HTML
 * and the rows they write. Demo-mode tests log in with LoggedIn. SIMS-backed tests run inside
 * SimsBridgeTests.OnSimsSite. Index writes the search-index rows the staff, agents and contacts
 * pages search. ContactDocument attaches a document through the SIMS plug-in in a separate
 * AppDomain. Every test tags its data with a word from Unique, so its searches and SQL counts
 * match only its own rows, and removes what it inserted in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GenericPluginMasterInterfaceNamespace;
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
        /// <summary>
        /// Index rows are written under this name so that searches from a demo session see them.
        /// </summary>
        const string Db = "DMSASIMSDBDefault"; // the SIMS database name of a demo session

        /// <summary>
        /// Posts the login form taken from Login.aspx, pressing Button1 with the tb7676 and tb8877
        /// fields filled in. Post takes the page's HTML, the button, then name/value pairs. The
        /// returned Site keeps the logged-in session; ScanTests uses it too.
        /// </summary>
        internal static Site LoggedIn()
        {
            var site = new Site();
            site.Post(site.Get("Login.aspx"), "Button1", "tb7676", "teacher", "tb8877", "any");
            return site;
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, e.g. "Maths" becomes "Maths" plus eight
        /// digits. The result matches only this run's rows.
        /// </summary>
        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void W16_StudentsSearch_FindsDemoUploads_OpensExportsAndDeletes()
        {
            // a document filed by the direct upload in demo mode: a file in the service's Demo Uploads and its row
            string word = Unique("Maths"), folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/Service/Demo Uploads"));
            // The folder may not exist yet if the service has not filed anything; creating an
            // existing folder does nothing.
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "101_" + word + ".pdf");
            File.WriteAllText(file, "%PDF-1.4 " + word);
            // FilePath holds the full path, which is where the search page later reads the file
            // from when it is opened.
            Site.Sql("INSERT INTO DemoUploads(PersonID,Summary,Notes,DocumentType,DocumentStatus,UploadedOn,UploadedBy,FilePath,PersonType) VALUES(@PersonID,@Summary,@Notes,@DocumentType,@DocumentStatus,@UploadedOn,@UploadedBy,@FilePath,@PersonType)",
                "@PersonID", "101", "@Summary", word + " report", "@Notes", "Autumn", "@DocumentType", "Report", "@DocumentStatus", "Public",
                "@UploadedOn", DateTime.Now, "@UploadedBy", "teacher", "@FilePath", file, "@PersonType", (int)PersonType.Student);
            try
            {
                var site = LoggedIn();
                string results = site.Post(site.Get("StudentsSearchScreen.aspx"), "searchButton", "searchText", word);

                Assert.Contains("<td>Smith, Oliver</td><td>" + word + " report</td>", results); // pupil 101 of Data.xml
                // Exactly one row, because the word is unique to this run; PersonType 3 is what
                // the students page logs (the contacts page logs 1).
                Assert.Equal(1, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM SearchHistory WHERE SearchText=@t AND PersonType=3", "@t", word)));

                // The event argument Cmd$Extract$0$ opens row 0 of the results grid. The answer
                // carries a window.open script, from which OpenedUrl takes the temp URL.
                string opened = site.Post(results, "gridSearchResults", "__EVENTARGUMENT", "Cmd$Extract$0$");
                Assert.Equal("%PDF-1.4 " + word, site.Client.GetStringAsync(OpenedUrl(opened)).Result);

                // gridSearchResults$sel set to "0" selects the first result row for the export.
                string exported = site.Post(results, "btnExport", "gridSearchResults$sel", "0");
                string zip = System.Text.RegularExpressions.Regex.Match(exported, "window.location.href = \"([^\"]+Searched_Documents.zip)\"").Groups[1].Value;
                // ZipFile.Read throws on bytes that are not a zip archive, so the empty using
                // block checks that a readable archive came back.
                using (ZipFile.Read(new MemoryStream(site.Client.GetByteArrayAsync(zip).Result))) { } // the demo plug-in extracts no document: an empty zip

                // btnDelete2 deletes the selected row. The log row checked next stores the file
                // name only, not its folder.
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
            // The word is lowercased because the index stores it lowercase. The second word is
            // never indexed.
            string word = Unique("contract").ToLowerInvariant(), none = Unique("none");
            // Random.Next(99999) gives 0 to 99998, so the id falls in 900000 to 999998. The same
            // id serves as both document and person id below.
            long id = 900000 + new Random().Next(99999);
            Index(id, id, "Jones, Mary", type, word + " renewal", word, Db);
            try
            {
                var site = LoggedIn();
                // Upper case and a trailing comma still find the document: the search normalises
                // its text like SentenceToSearchWords.
                string found = site.Post(site.Get(page), "searchButton", "searchText", word.ToUpperInvariant() + ",");
                // Every word must be in the index for a match, so adding the unindexed word finds
                // nothing.
                string missing = site.Post(site.Get(page), "searchButton", "searchText", word + " " + none);

                Assert.Contains("<td>Jones, Mary</td><td>" + word + " renewal</td>", found);
                // The quotes around the value come back as \" because the message is written into
                // a JavaScript string, as EscapeCharacters does.
                Assert.Contains("No document notes/summaries found which contain the value: \\\"" + none + "\\\"", missing);
            }
            finally { Site.Sql("DELETE FROM Documents WHERE doc_id=@id DELETE FROM People WHERE person_id=@id DELETE FROM Words WHERE word_text=@w", "@id", id, "@w", word); }
        }

        // Index rows for a document of a person, put in as the indexer writes them (IndexingThreadClass), under one word.
        static void Index(long id, long person, string name, PersonType type, string summary, string word, string db)
        {
            // One SQL batch. It first removes any rows left under the same ids and database name,
            // so the inserts cannot clash. It then inserts the document, the person, the word and
            // a LinkedWords row, built by selecting the new word's id. A LinkedDocuments row ties
            // the document to the person through student_id, whatever the person type.
            // doc_personType holds the enum name, e.g. "Staff".
            Site.Sql("DELETE FROM Documents WHERE doc_id=@id AND SIMSDBFriendlyName=@db DELETE FROM People WHERE person_id=@p AND SIMSDBFriendlyName=@db " + // others' rows
                "DELETE FROM LinkedDocuments WHERE doc_id=@id AND SIMSDBFriendlyName=@db " +
                "INSERT INTO Documents (doc_id,doc_note,doc_summary,doc_personType,DocumentType,CreatedByID,AttachmentName,SIMSDBFriendlyName) VALUES (@id,'Signed',@s,@t,'NOTE',1,'c.pdf',@db) " +
                "INSERT INTO People (person_id,person_name,ApplicationID,SIMSDBFriendlyName) VALUES (@p,@n,0,@db) " +
                "INSERT INTO Words (word_text) VALUES (@w) INSERT INTO LinkedWords (word_id,doc_id,SIMSDBFriendlyName) SELECT word_id,@id,@db FROM Words WHERE word_text=@w " +
                "INSERT INTO LinkedDocuments (doc_id,student_id,SIMSDBFriendlyName) VALUES (@id,@p,@db)", "@id", id, "@p", person, "@n", name, "@s", summary, "@t", type.ToString(), "@db", db, "@w", word);
        }

        // Attaches a document to contact 301 in the site's SIMS store (the plug-in deletes pupils' documents only, so it stays):
        // the plug-in loaded from the site's Dlls in an AppDomain of its own, as this process may hold SimsBridgeTests' copy of it.
        static int ContactDocument(string summary, string scan)
        {
            // The new domain reuses this domain's setup, so it resolves assemblies from the same
            // base directory.
            AppDomain domain = AppDomain.CreateDomain("site plug-in", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The callback runs in the other domain and captures no locals. Its inputs go
                // through the domain's "args" data, and its result comes back under "id".
                domain.SetData("args", new object[] { summary, scan });
                domain.DoCallBack(() =>
                {
                    object[] a = (object[])AppDomain.CurrentDomain.GetData("args");
                    // The site's own Dlls folder under out/WebSite, not the copy in the test
                    // output folder.
                    string dlls = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/WebSite/Dlls/"));
                    var plugins = new GenericPluginServices();
                    plugins.FindPlugins(dlls, false);
                    ISimsBridgeInterface bridge = plugins.AvailablePlugins.Find(dlls + "SimsBridge.dll").Instance;
                    bridge.Initialize("simsuser", "simspass", "SIMS01", "SIMS");
                    bridge.AddDocuments(new[] { 301 }, PersonType.Contact, "PERSON", -1, "LET", "", (string)a[0], SummaryAppendOptions.None, "PUB", new[] { (string)a[1] });
                    // Single throws unless exactly one document of contact 301 has this summary;
                    // the unique word in the summary makes that hold.
                    AppDomain.CurrentDomain.SetData("id", bridge.GetSpecificUserDocs(301, PersonType.Contact).Single(d => d.Summary == (string)a[0]).ID);
                });
                // Unboxes the id stored by the callback before the domain is unloaded in finally,
                // which also drops the plug-in assembly loaded there.
                return (int)domain.GetData("id");
            }
            finally { AppDomain.Unload(domain); }
        }

        // W18 over SIMS: a contact's document attached in the SIMS store and indexed is found on the contacts page and opens.
        [Fact]
        public void W18_OverSims_ContactsSearch_FindsAContactsDocumentAndOpensIt()
        {
            // The scan file is named after the unique word, so parallel or repeated runs do not
            // overwrite each other's file.
            string word = Unique("trip").ToLowerInvariant(), scan = Path.Combine(Path.GetTempPath(), word + ".pdf");
            File.WriteAllText(scan, "%PDF-1.4 " + word);
            int id = ContactDocument("Trip " + word, scan);
            Index(id, 301, "Mr Adams", PersonType.Contact, "Trip " + word, word, "Main School"); // the friendly name of OnSimsSite's connect.ini
            try
            {
                SimsBridgeTests.OnSimsSite(site =>
                {
                    string found = site.Post(site.Get("ContactsSearchScreen.aspx"), "searchButton", "searchText", word);
                    string opened = site.Post(found, "gridSearchResults", "__EVENTARGUMENT", "Cmd$Extract$0$");

                    Assert.Contains("<td>Mr Adams</td><td>Trip " + word + "</td>", found);
                    // PersonType 1 is what the contacts page logs in SearchHistory.
                    Assert.Equal(1, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM SearchHistory WHERE SearchText=@t AND PersonType=1", "@t", word)));
                    Assert.Equal("%PDF-1.4 " + word, site.Client.GetStringAsync(OpenedUrl(opened)).Result);
                });
            }
            finally
            {
                // Removes only the index rows under 'Main School', the name used by Index above.
                Site.Sql("DELETE FROM Documents WHERE doc_id=@id AND SIMSDBFriendlyName='Main School' DELETE FROM People WHERE person_id=301 AND SIMSDBFriendlyName='Main School' " +
                    "DELETE FROM Words WHERE word_text=@w", "@id", id, "@w", word);
                File.Delete(scan);
            }
        }

        /// <summary>
        /// Captures the path after the leading slash, starting at temp/ and ending in .pdf. When
        /// the page has no window.open call, the failed match gives an empty string.
        /// </summary>
        internal static string OpenedUrl(string page)
        {
            return Regex.Match(page, @"window\.open\('/(temp/[^']+\.pdf)'\)").Groups[1].Value;
        }

        /// <summary>
        /// The destination school is fixed at LEA 002, establishment 1234. Only the source LEA and
        /// establishment vary, and the export page checks those against the site's school.
        /// </summary>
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
            // The file is sent through site.Upload as the AsyncUpload1 field when btnExport is
            // posted.
            string ours = site.Post(site.Get("StudentsExportScreen.aspx"), "btnExport");
            site.Upload = Tuple.Create("AsyncUpload1$file", other + ".xml", Encoding.UTF8.GetBytes(Ctf("002", "Sch1")));
            string theirs = site.Post(site.Get("StudentsExportScreen.aspx"), "btnExport");

            Assert.Contains("No documents found", ours); // the demo plug-in finds none of the CTF's pupils
            Assert.Contains("Invalid LEA / Establishment Code", theirs);
            // ExternalLEAEstab joins the CTF's destination LEA and establishment: "002" + "1234" =
            // "0021234". ImportExport 0 marks an export.
            Assert.Equal("No documents found", Site.Sql("SELECT Result FROM ImportExports WHERE ImportExport=0 AND FileName LIKE @f AND ExternalLEAEstab='0021234'", "@f", "%" + name + ".xml"));
            // The rejected export is logged too, so its row is found by file name alone.
            Assert.Equal("Invalid LEA / Establishment Code", Site.Sql("SELECT Result FROM ImportExports WHERE FileName LIKE @f", "@f", "%" + other + ".xml"));
        }

        [Fact]
        public void W20_Import_OpensTheSchoolsZip_AndBulkImportLogsTheFilesItCannotMatch()
        {
            // The bulk file name is split on '#' into Forename, Surname, UPN and the rest, posted
            // below with cmbSeparator "#".
            string name = Unique("import"), bulk = "Jane#Doe#" + Unique("UPN") + "#report.pdf";
            var zip = new MemoryStream();
            // The zip is AES-256 encrypted with the password WebsiteUtils.tmpString makes from the
            // destination school's code "001Sch1", the code also written into files.info.
            using (var z = new ZipFile { Password = WebsiteUtils.tmpString("001Sch1"), Encryption = EncryptionAlgorithm.WinZipAes256 })
            {
                z.AddEntry("files.info", "<DRADANORDocumentExport><Destination><LEAEstab>001Sch1</LEAEstab></Destination><Source><LEAEstab>0021234</LEAEstab></Source>" +
                    "<Pupils><Pupil><UPN>A123456789012</UPN><Surname>Smith</Surname><Forename>Oliver</Forename><DateOfBirth>2012-09-01</DateOfBirth><Gender>Male</Gender>" +
                    "<Documents><Document><ID>7</ID><AttachmentName>report.pdf</AttachmentName><DocumentType>REP</DocumentType><DocumentStatus>0</DocumentStatus></Document></Documents></Pupil></Pupils></DRADANORDocumentExport>");
                // The document's content is stored under an entry named by its ID, 7, in
                // files.info.
                z.AddEntry("7", "%PDF-1.4");
                z.Save(zip);
            }
            var site = LoggedIn();

            site.Upload = Tuple.Create("RadAsyncUpload1$file", name + ".zip", zip.ToArray());
            string imported = site.Post(site.Get("StudentsImportScreen.aspx"), "btnImport");
            site.Upload = Tuple.Create("BulkImport$file", bulk, Encoding.UTF8.GetBytes("%PDF-1.4"));
            string bulked = site.Post(site.Get("StudentsImportScreen.aspx"), "btnOkUpload", "cmbSeparator", "#", "cmbFieldValue", "2");

            Assert.Contains("<td>Oliver Smith</td><td>A123456789012</td><td>1 documents</td>", imported);
            // ImportExport 1 marks a zip import. The source code 0021234 from files.info is logged
            // as the external school.
            Assert.Equal("OK", Site.Sql("SELECT Result FROM ImportExports WHERE ImportExport=1 AND FileName LIKE @f AND ExternalLEAEstab='0021234'", "@f", "%" + name + ".zip"));
            Assert.Contains("Failed Files (Last Import)</b><br/>" + bulk, bulked); // the demo plug-in lists no pupils to match
            // ImportExport 2 marks a bulk import. Its per-file result sits in ImportExportDetails,
            // joined through ImportExportID.
            Assert.Equal("Failed", Site.Sql("SELECT ImportExports.Result FROM ImportExports INNER JOIN ImportExportDetails ON ImportExports.ID=ImportExportID WHERE ImportExport=2 AND DocumentName=@f AND ImportExportDetails.Result='Failed'", "@f", bulk));
        }

        // A bulk import of one file named Forename#Surname#UPN#..., which files it in SIMS and indexes it.
        static void Bulk(Site site, string file, string number, string summary)
        {
            site.Upload = Tuple.Create("BulkImport$file", file, Encoding.UTF8.GetBytes("%PDF-1.4"));
            // FileID chooses how the UPN part of the name is matched (rbUPN or rbUPNAdmission).
            // txtSummary becomes the document's summary.
            site.Post(site.Get("StudentsImportScreen.aspx"), "btnOkUpload", "cmbSeparator", "#", "cmbFieldValue", "2", "FileID", number, "txtSummary", summary);
        }

        [Fact]
        public void W16_W20_OverSims_BulkImportedDocumentsAreFoundByYearGroupAndApplicationStatus()
        {
            string word = Unique("geo");
            SimsBridgeTests.OnSimsSite(site =>
            {
                Bulk(site, "Oliver#Adams#A801200000101#a.pdf", "rbUPN", word + " letter"); // Year 7
                Bulk(site, "Noah#Clarke#A801200000103#b.pdf", "rbUPN", word + " report"); // Year 8
                Bulk(site, "Ruby#Nash#A801200000601#c.pdf", "rbUPNAdmission", word + " form"); // an application, Applied

                string page = site.Get("StudentsSearchScreen.aspx");
                // Only the year group is set, so the status filter stays at its preselected
                // Current.
                string year8 = site.Post(page, "searchButton", "searchText", word, "cbYearGroup", "Year 8"); // pupils of the preselected status Current
                // radPanelBarFilters "0,1" opens the filter panels so cbApplicationStatus "1" is
                // posted with the search.
                string applied = site.Post(page, "searchButton", "searchText", word, "radPanelBarFilters", "0,1", "cbApplicationStatus", "1");

                Assert.Contains("<td>Clarke, Noah</td><td>" + word + " report</td>", year8);
                // Oliver Adams is in Year 7, so the year-group filter must leave him out although
                // his document holds the same word.
                Assert.DoesNotContain("Adams", year8);
                Assert.Contains("<td>Nash, Ruby</td><td>" + word + " form</td>", applied);
            });
        }

        // Bulk-imports a file for Noah Clarke, searches the Students page for its summary and opens it: the page's answer.
        static string OpenedOnStudentsPage(Site site, string word)
        {
            // The file name ends in %'& after the word, characters that must be encoded in the URL
            // of the opened copy.
            Bulk(site, "Noah#Clarke#A801200000103#" + word + "%'&.pdf", "rbUPN", word);
            return site.Post(site.Post(site.Get("StudentsSearchScreen.aspx"), "searchButton", "searchText", word), "gridSearchResults", "__EVENTARGUMENT", "Cmd$Extract$0$");
        }

        [Fact]
        public void W16_OverSims_OpensADocumentWhoseFileNameHoldsHashesPercentsAndAmpersands()
        {
            string word = Unique("perm");
            SimsBridgeTests.OnSimsSite(site =>
            {
                string url = OpenedUrl(OpenedOnStudentsPage(site, word));
                // Each special character is percent-encoded: # as %23, % as %25, ' as %27, & as
                // %26.
                Assert.EndsWith("/Noah%23Clarke%23A801200000103%23" + word + "%25%27%26.pdf", url);
                Assert.Equal("%PDF-1.4", site.Client.GetStringAsync(url).Result);
            });
        }

        // The page's script calls CleanTemporaryFolder with the folder of the opened documents when the page is left.
        [Fact]
        public void W16_OverSims_LeavingTheSearchPage_DeletesTheOpenedDocuments()
        {
            string word = Unique("left");
            SimsBridgeTests.OnSimsSite(site =>
            {
                string page = OpenedOnStudentsPage(site, word), folder = Regex.Match(page, "cleanTemporaryFolderOnLeave\\('([^']+)'\\)").Groups[1].Value; // a JavaScript string, JSON's too
                // The opened copy must be served before the clean-up, so the NotFound afterwards
                // shows the clean-up removed it.
                Assert.Equal(HttpStatusCode.OK, site.Send(OpenedUrl(page)).StatusCode);
                // The page method's JSON answer wraps the return value in "d"; true means the
                // folder was cleaned.
                Assert.Contains("\"d\":true", Site.Text(site.Send("StudentsSearchScreen.aspx/CleanTemporaryFolder", "{\"path\":\"" + folder + "\"}")));
                Assert.Equal(HttpStatusCode.NotFound, site.Send(OpenedUrl(page)).StatusCode);
            });
        }

        [Fact]
        public void W19_W20_OverSims_ExportsThePupilsDocumentsToAZipThatImportsBack()
        {
            string name = Unique("ctf");
            SimsBridgeTests.OnSimsSite(site =>
            {
                Bulk(site, "Noah#Clarke#A801200000103#d.pdf", "rbUPN", name);
                // The CTF names the same school as source and destination, so the export accepts
                // it and its zip is addressed back to this school.
                site.Upload = Tuple.Create("AsyncUpload1$file", name + ".xml", Encoding.UTF8.GetBytes("<CTfile><Header><SourceSchool><LEA>999</LEA><Estab>4001</Estab></SourceSchool>" +
                    "<DestSchool><LEA>999</LEA><Estab>4001</Estab></DestSchool></Header><CTFpupilData><Pupil><UPN>A801200000103</UPN><Surname>Clarke</Surname>" +
                    "<Forename>Noah</Forename><DOB>2011-11-02</DOB><Gender>M</Gender></Pupil></CTFpupilData></CTfile>")); // the stand-in's school (SIMSSchool.txt)
                string exported = site.Post(site.Get("StudentsExportScreen.aspx"), "btnExport");
                // The export page's answer redirects to the zip through window.location.href; the
                // regex takes that URL.
                byte[] zip = site.Client.GetByteArrayAsync(System.Text.RegularExpressions.Regex.Match(exported, "window.location.href = \"([^\"]+_documents.zip)\"").Groups[1].Value).Result;
                int documents;
                using (var z = ZipFile.Read(new MemoryStream(zip)))
                    documents = z.Count - 1; // and files.info
                site.Upload = Tuple.Create("RadAsyncUpload1$file", name + "_documents.zip", zip);
                string imported = site.Post(site.Get("StudentsImportScreen.aspx"), "btnImport");

                // The import page reports the same document count the exported zip holds.
                Assert.Contains("<td>Noah Clarke</td><td>A801200000103</td><td>" + documents + " documents</td>", imported);
                // Both the export and import log rows must record that count in FilesProcessed.
                Assert.Equal(documents, Convert.ToInt32(Site.Sql("SELECT FilesProcessed FROM ImportExports WHERE ImportExport=0 AND Result='OK' AND FileName LIKE @f", "@f", "%" + name + ".xml")));
                Assert.Equal(documents, Convert.ToInt32(Site.Sql("SELECT FilesProcessed FROM ImportExports WHERE ImportExport=1 AND Result='OK' AND FileName LIKE @f", "@f", "%" + name + "_documents.zip")));
            });
        }

        [Fact]
        public void SentenceToSearchWords_DropsPunctuationLowercasesAndDropsRepeats_EscapeCharactersWritesAJavaScriptString()
        {
            // Apostrophes and commas are removed and words lowercased. The repeated "maths" is
            // dropped, but the double space gives an empty word that stays.
            Assert.Equal(new[] { "dont", "maths", "", "test" }, IndexingUtils.SentenceToSearchWords("Don't, Maths  maths test"));
            Assert.Equal(@"C:\\temp\\it\u0027s \u003cb\u003e \""x\""\r\n\t\u0001", IndexingUtils.EscapeCharacters("C:\\temp\\it's <b> \"x\"\r\n\t\u0001"));
            // Null gives an empty string rather than throwing.
            Assert.Equal("", IndexingUtils.EscapeCharacters(null));
        }
    }
}
