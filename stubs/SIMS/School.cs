// Stand-in for the SIMS database behind the SIMS API (the school information system): the school that
// SIMSSchool.txt beside this assembly describes, read once into memory, and the documents attached to its
// people, kept in the folder SIMSDocuments beside that file: index.txt (one document a line) and the
// attachments as <document id>.bin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SIMS.Entities
{
    internal static class School
    {
        static readonly string folder = Path.GetDirectoryName(typeof(School).Assembly.Location);
        static readonly ILookup<string, string[]> records = File.ReadAllLines(Path.Combine(folder, "SIMSSchool.txt"))
            .Where(l => l.Length > 0 && l[0] != '#').Select(l => l.Split('|')).ToLookup(r => r[0]);
        internal static readonly string Documents = Path.Combine(folder, "SIMSDocuments");
        static string Index => Path.Combine(Documents, "index.txt");

        // Set by Login.Init: until a login, the school's records are refused as by a SIMS that no one has logged in to.
        internal static bool LoggedIn;

        internal static IEnumerable<string[]> Rows(string kind) => LoggedIn || kind == "login" ? records[kind] : throw new InvalidOperationException("Not logged in to SIMS");

        internal static string[] Row(string kind, int id) => Rows(kind).FirstOrDefault(r => r[1] == id.ToString());

        internal static DateTime Date(string text) => DateTime.Parse(text, CultureInfo.InvariantCulture);

        // index.txt: id, entity code, entity id, type code, status code, summary, note, attachment name,
        // created by, last modified, deleted (each value escaped, tab-separated)
        internal static List<string[]> ReadIndex() => File.Exists(Index)
            ? File.ReadAllLines(Index).Select(l => l.Split('\t').Select(Uri.UnescapeDataString).ToArray()).ToList() : new List<string[]>();

        internal static void WriteIndex(List<string[]> rows)
        {
            Directory.CreateDirectory(Documents);
            File.WriteAllLines(Index, rows.Select(r => string.Join("\t", r.Select(v => Uri.EscapeDataString(v ?? "")))));
        }
    }
}
