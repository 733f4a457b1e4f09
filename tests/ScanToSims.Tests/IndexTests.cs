/*
 * Runs the service's indexer end to end. Documents are filed through the plug-in bridge, then the
 * service is started at a chosen clock time. The test waits until the indexing tables link each
 * document twice and finally searches for them through the web site. The DemoMode, SimsUser and
 * SimsPass params, a DBInfoForIndexing row, connect.ini and a temp scan file are set up before the
 * try and undone in finally. The 23:50 run must index the first document with its words; the 02:10
 * run must add the second document and keep the first one's links.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DRADANOR.Common;
using GenericPluginMasterInterfaceNamespace;
using SimsBridgeInterface;
using Xunit;

namespace ScanToSims.Tests
{
    // S5: the service's indexer as its timer starts it (mono-service in out/Service, as ScanTests runs it) outside demo mode,
    // over the SIMS plug-in and its stand-in's school: the service's clock is set (faketime) to 23:50, the full run's time,
    // then to 02:10, a quick run's time with the default IndexingInterval 2. Documents are filed through the plug-in host.
    [Collection("Site")]
    public class IndexTests
    {
        /// <summary>
        /// Goes four levels up from the test binaries' folder to out/Service, ending in a slash so
        /// file and folder names can be appended directly.
        /// </summary>
        static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/Service")) + "/";

        /// <summary>
        /// Starts the service with its clock at today's date and the given time. It then polls
        /// until docId has exactly two LinkedDocuments rows, failing with the time as message after
        /// 120000 ms, and stops the service either way.
        /// </summary>
        static void RunServiceAt(string time, int docId)
        {
            Site.Sql("DELETE FROM LinkedDocuments WHERE doc_id=@id", "@id", docId); // other tests' rows under the same id
            ScanTests.Service.Start("@" + DateTime.Today.ToString("yyyy-MM-dd ") + time);
            try
            {
                // indexed for the default SIMS user and for the DBInfoForIndexing user of connect.ini's database
                Assert.True(SpinWait.SpinUntil(() => Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM LinkedDocuments WHERE doc_id=@id", "@id", docId)) == 2, 120000), time);
            }
            finally
            {
                ScanTests.Service.Stop(); // at once: under faketime Mono's timer threads spin
            }
        }

        [Fact]
        public void S5_FullAndQuickIndexRuns_IndexTheSchoolsDocuments_WhichTheSiteSearches()
        {
            // The same key encrypts the password stored in DBInfoForIndexing and the one stored in
            // the SimsPass param.
            const string Key = "ENCRYPTION_KEY_PLACEHOLDER";
            Action restore = AdminPagesTests.KeepParams("DemoMode", "SimsUser", "SimsPass");
            // A unique word ends each summary, so each filed document can be picked out among the
            // person's others and searched for.
            string word = "attendance" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Action removeIni = SimsBridgeTests.ConnectIni(Out);
            // SCOPE_IDENTITY yields the new row's ID, kept so finally can delete exactly that row.
            object row = Site.Sql("INSERT INTO DBInfoForIndexing (DBFriendlyName,SIMSUsername,SIMSPassword) VALUES ('Main School','simsuser',@p) SELECT SCOPE_IDENTITY()", "@p", Utils.encrypt("simspass", Key));
            var plugins = new GenericPluginServices();
            plugins.FindPlugins(Out + "Dlls/", false);
            ISimsBridgeInterface bridge = plugins.AvailablePlugins.Find(Out + "Dlls/SimsBridge.dll").Instance;
            bridge.Initialize("simsuser", "simspass", "SIMS01", "SIMS");
            string scan = Path.GetTempFileName();
            try
            {
                Utils.SetParam("DemoMode", "False", Site.ConnectionString);
                Utils.SetParam("SimsUser", "simsuser", Site.ConnectionString);
                Utils.SetParam("SimsPass", Utils.encrypt("simspass", Key), Site.ConnectionString);
                // The notes and the summary's unique word supply the four words checked after the
                // full run.
                bridge.AddDocuments(new[] { 103 }, PersonType.Student, "PERSON", -1, "LET", "Autumn/term\r\nreview", "Attendance " + word, SummaryAppendOptions.None, "PUB", new[] { scan });
                // The bridge assigns the document ID; it is found by the unique summary ending.
                var first = bridge.GetSpecificUserDocs(103, PersonType.Student).Single(d => d.Summary.EndsWith(word)).ID;
                RunServiceAt("23:50:00", first);
                // Four matches mean the unique word and 'autumn', 'term' and 'review' were each
                // linked to the document for this school. So the notes were lowercased and split
                // at the slash and the line break.
                Assert.Equal(4, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM LinkedWords l INNER JOIN Words w ON w.word_id=l.word_id WHERE w.word_text IN (@w,'autumn','term','review') AND l.doc_id=@id AND l.SIMSDBFriendlyName='Main School'", "@w", word, "@id", first)));

                bridge.AddDocuments(new[] { 102 }, PersonType.Student, "PERSON", -1, "REP", "", "Report " + word, SummaryAppendOptions.None, "PUB", new[] { scan });
                var second = bridge.GetSpecificUserDocs(102, PersonType.Student).Single(d => d.Summary.EndsWith(word)).ID;
                // 02:10 is a quick run's time; the wait only ends when the second document is
                // linked.
                RunServiceAt("02:10:00", second);
                // The quick run must leave the first document's two links in place.
                Assert.Equal(2, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM LinkedDocuments WHERE doc_id=@id", "@id", first))); // kept

                var site = new Site();
                // Logs in with the same user and password the bridge and DBInfoForIndexing use.
                site.Post(site.Get("Login.aspx"), "Button1", "tb7676", "simsuser", "tb8877", "simspass");
                string found = site.Post(site.Get("StudentsSearchScreen.aspx"), "searchButton", "searchText", word);
                // Each document must appear in the results table as its person's name next to its
                // summary.
                Assert.Contains("<td>Clarke, Noah</td><td>Attendance " + word + "</td>", found);
                Assert.Contains("<td>Baker, Amelia</td><td>Report " + word + "</td>", found);
                // These deletes only run if every assertion passed.
                bridge.DeleteDocuments(first, 103, PersonType.Student);
                bridge.DeleteDocuments(second, 102, PersonType.Student);
            }
            finally
            {
                restore();
                Site.Sql("DELETE FROM DBInfoForIndexing WHERE ID=@id", "@id", row);
                removeIni();
                File.Delete(scan);
            }
        }
    }
}
