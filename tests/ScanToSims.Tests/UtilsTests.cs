/*
 * Checks two helpers from DRADANOR.Common: that a string encrypted under a key changes and
 * decrypts back only under that same key, and that the SIMSDatabases section of an ini file is
 * read into a dictionary keyed by friendly name.
 */
using System.IO;
using DRADANOR.Common;
using Xunit;

namespace ScanToSims.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void EncryptDecrypt_RoundTripsAndWrongKeyGivesNothingBack()
        {
            string secret = Utils.encrypt("Pa55word!", "a key");

            Assert.NotEqual("Pa55word!", secret);
            Assert.Equal("Pa55word!", Utils.decrypt(secret, "a key"));
            // Another key may give back anything at all; the test only requires that it isn't the
            // plaintext.
            Assert.NotEqual("Pa55word!", Utils.decrypt(secret, "another key"));
        }

        [Fact]
        public void ReadConnectIniForMultipleDBs_ReadsTheSimsDatabasesSection()
        {
            string ini = Path.GetTempFileName();
            // The Setup section's Server must be ignored, while the spaced key and lower-case
            // server1 must still be read.
            File.WriteAllText(ini, "[Setup]\nServer=OTHER\n\n[SIMSDatabases]\nFriendlyName0=Main School\nServer0=SIMS01\\SIMS2008\nDatabaseName0=SIMS\nFriendlyName1 = Sixth Form\nserver1=SIMS02\nDatabaseName1=SIXTH\n");

            var dbs = Utils.ReadConnectIniForMultipleDBs(ini);

            Assert.Equal(2, dbs.Count);
            Assert.Equal("SIMS01\\SIMS2008", dbs["Main School"].Server);
            Assert.Equal("SIXTH", dbs["Sixth Form"].DatabaseName);
        }
    }
}
