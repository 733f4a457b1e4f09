using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DRADANOR.Common;
using ImagingInterface;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ScanToSimsServer;
using Xunit;
using ZXing.OneD;

namespace ScanToSims.Tests
{
    // The service's scan jobs S2 (hot folder), S3 (device PDFs), S4 (mail-merge) on the service as the README's command
    // runs it (mono-service in out/Service), with pages the tests draw dropped into its folders; batches and tickets
    // are saved by the site's own ticket code. The service reads HotFolder at start: the fixture sets it first.
    [Collection("Site")]
    public class ScanTests : IClassFixture<ScanTests.Service>
    {
        static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/Service")) + "/";
        static readonly string Scans = Path.Combine(Path.GetTempPath(), "scantosims-hot", "Scans"), Archive = Path.Combine(Path.GetTempPath(), "scantosims-archive");
        static readonly string Db = Site.ConnectionString;

        public class Service : IDisposable
        {
            public Service()
            {
                foreach (string dir in new[] { Scans, Archive })
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
                Directory.CreateDirectory(Scans);
                Utils.SetParam("ArchiveScans", "False", Db);
                Utils.SetParam("HotFolder", Path.GetDirectoryName(Scans), Db);
                Utils.SetParam("ArchiveFolderScans", Archive, Db);
                Stop();
                Start();
            }

            // Starts the service with the README's command, its clock set by Debian's faketime when a time is given; waits for its lock file.
            internal static void Start(string fakeTime = null)
            {
                var start = new ProcessStartInfo("mono-service", "-l:" + Out + "service.lock " + Out + "FileProcessService.exe") { UseShellExecute = false, WorkingDirectory = Out };
                start.EnvironmentVariables["LD_PRELOAD"] = Out + "libiomap.so" + (fakeTime == null ? "" : " /usr/$LIB/faketime/libfaketimeMT.so.1");
                if (fakeTime != null)
                {
                    start.EnvironmentVariables["FAKETIME"] = fakeTime;
                    start.EnvironmentVariables["DONT_FAKE_MONOTONIC"] = "1";
                }
                start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Out + "../EventLog";
                Process.Start(start).WaitForExit();
                SpinWait.SpinUntil(() => File.Exists(Out + "service.lock"), 30000);
            }

            public void Dispose()
            {
                Stop();
            }

            internal static void Stop()
            {
                if (File.Exists(Out + "service.lock"))
                    Process.Start("kill", File.ReadAllText(Out + "service.lock").Trim()).WaitForExit();
                SpinWait.SpinUntil(() => !File.Exists(Out + "service.lock"), 30000);
            }
        }

        // A batch as the site saves it (mode 1 cover sheets, 0 device tickets, 4 mail-merge), with tickets for the people given.
        static string Batch(int mode, params string[] people)
        {
            Thread.Sleep(200);
            string batch = DateTime.Now.ToString("ddMMyyHHmmssf");
            WebsiteUtils.SaveBatchInfo(batch, "demo", "", "Scan " + batch, "", "LETTER", "0", "Letter", 0, false, false, false, mode, false, "", "", "Demo", Db);
            WebsiteUtils.SaveDeviceTickets(batch, people.Select(id => new SimsStudent { StudentID = id, FullName = id }).ToList(), Db);
            return batch;
        }

        // Waits for the batch's jobs; returns the people its parts were filed against in Demo Uploads (each with a DemoUploads row).
        static string[] Filed(string batch, int parts)
        {
            Assert.True(SpinWait.SpinUntil(() => Count("SELECT COUNT(*) FROM Jobs WHERE BatchID = @P AND Status = 'Completed'", batch) == parts, 120000), "jobs of " + batch);
            Assert.Equal(parts, Count("SELECT COUNT(*) FROM DemoUploads WHERE FilePath LIKE @P", "%" + batch + "%"));
            return Directory.GetFiles(Out + "Demo Uploads", batch + "_*.pdf").Select(f => Path.GetFileName(f).Split('_')[1]).OrderBy(id => id).ToArray();
        }

        // Waits for the failed job of a scan whose comment is given; the scan lies in Failures\<job>.
        static void Failed(string file, string comment)
        {
            string job = null;
            Assert.True(SpinWait.SpinUntil(() => (job = (string)Site.Sql("SELECT JobID FROM Jobs WHERE Comments = @P AND ActionDate > @T", "@P", comment, "@T", DateTime.Now.AddMinutes(-2))) != null, 120000), comment);
            Assert.True(File.Exists(Out + "Failures/" + job + "/" + file));
        }

        static int Count(string sql, string value)
        {
            return Convert.ToInt32(Site.Sql(sql, "@P", value));
        }

        // Written beside its place and renamed, as a scanner or FTP upload finishes a file.
        static void Drop(string path, byte[] content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path + ".part", content);
            File.Move(path + ".part", path);
        }

        [Fact]
        public void S2_CoverSheetAndStickerScans_AreSplitAndFiled_ABlankScanFails()
        {
            Utils.SetParam("ArchiveScans", "True", Db);
            string batch = Batch(1);
            // Cover sheets as Reports/CoverSheets.frx prints them, each followed by a document page.
            Drop(Scans + "/cover.tif", Tiff(Page(batch, 35, 165, 140, 25, "101", 35, 212, 140, 25), Page(), Page(batch, 35, 165, 140, 25, "102", 35, 212, 140, 25), Page()));
            Assert.Equal(new[] { "101", "102" }, Filed(batch, 2));
            Assert.True(SpinWait.SpinUntil(() => Directory.Exists(Archive) && Directory.GetFiles(Archive, "cover.tif", SearchOption.AllDirectories).Length == 1, 10000));

            Utils.SetParam("ArchiveScans", "False", Db);
            batch = Batch(1);
            Drop(Scans + "/sticker.tif", Tiff(Page("S-" + batch + "-103-", 20, 20, 90, 15), Page(), Page("S-" + batch + "-104-", 20, 20, 90, 15)));
            Assert.Equal(new[] { "103", "104" }, Filed(batch, 2));
            Assert.True(SpinWait.SpinUntil(() => !File.Exists(Scans + "/sticker.tif"), 10000));

            Drop(Scans + "/blank.tif", Tiff(Page()));
            Failed("blank.tif", "No barcodes found");
        }

        [Fact]
        public void S3_DevicePdfs_AreFiledAgainstTheBatchsPeople_AndTheirTicketsCompleted()
        {
            string batch = Batch(0, "101", "102", "103");
            Drop("/inetpub/ftpdmsa/KM/Process/" + batch + "_103.pdf", Pdf());
            Assert.Equal(new[] { "103" }, Filed(batch, 1));
            // the filed part opens from the search page, which reads it where its DemoUploads row says (the service's folder)
            var site = SearchImportExportTests.LoggedIn();
            string results = site.Post(site.Get("StudentsSearchScreen.aspx"), "searchButton", "searchText", batch);
            string url = SearchImportExportTests.OpenedUrl(site.Post(results, "gridSearchResults", "__EVENTARGUMENT", "Cmd$Extract$0$"));
            Assert.Equal(File.ReadAllBytes(Directory.GetFiles(Out + "Demo Uploads", batch + "_103_*.pdf").Single()), site.Client.GetByteArrayAsync(url).Result);
            Drop("/inetpub/ftpdmsa/Oki/" + batch + "_multi.pdf", Pdf());
            Assert.Equal(new[] { "101", "102", "103" }, Filed(batch, 3));
            // the job is saved Completed before its tickets are marked
            Assert.True(SpinWait.SpinUntil(() => Count("SELECT COUNT(*) FROM DeviceTickets WHERE BatchID = @P AND Completed IS NULL", batch) == 0, 10000), "tickets of " + batch);
        }

        [Fact]
        public void S4_MailMergeScan_IsSplitAtEachStickerAndFiled()
        {
            string batch = Batch(4);
            // Demo mode has no SIMS to look admission numbers up in: each part is filed under the number itself.
            Drop(Scans + "/MailM_" + batch + "_1.tif", Tiff(Page("001001-SMITH", 20, 20, 90, 15), Page(), Page("001002-JONES", 20, 20, 90, 15)));
            Assert.Equal(new[] { "1001", "1002" }, Filed(batch, 2));
        }

        [Fact]
        public void ScansOutsideDemoMode_WithoutALicence_GoToFailures()
        {
            Utils.SetParam("DemoMode", "False", Db);
            try
            {
                string batch = Batch(1);
                Drop(Scans + "/unlicensed.tif", Tiff(Page("S-" + batch + "-101-", 20, 20, 90, 15)));
                Failed("unlicensed.tif", "Product Not Licensed");
            }
            finally
            {
                Utils.SetParam("DemoMode", "True", Db);
            }
        }

        [Fact]
        public void ParseBarcodes_ReadsEachZoneOnItsPages_NumberedAcrossTheFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(dir + "/a.tif", Tiff(Page("P0", 35, 165, 140, 25), Page("P1", 35, 165, 140, 25)));
            File.WriteAllBytes(dir + "/b.tif", Tiff(Page("P2", 35, 165, 140, 25)));
            var zone = new System.Drawing.Rectangle(15, 158, 185, 45);
            Func<string, PageRange, BarcodeZoneScan> scan = (name, range) => new BarcodeZoneScan(name, zone, ImageEnhancement.None, range, BarcodeType.Code39, ScanDirection.LeftToRight);
            DataTable rows = new ImagingFunctions().ParseBarcodes(new[] { dir + "/a.tif", dir + "/b.tif" }, new[] {
                scan("First", PageRange.First), scan("Odd", PageRange.Odd), scan("Even", PageRange.Even),
                new BarcodeZoneScan("Above", new System.Drawing.Rectangle(15, 20, 185, 45), ImageEnhancement.None, PageRange.All, BarcodeType.All, ScanDirection.All),
                new BarcodeZoneScan("Code128", ImageEnhancement.None, PageRange.All, BarcodeType.Code128, ScanDirection.All),
                new BarcodeZoneScan("Page", ImageEnhancement.None, PageRange.All, BarcodeType.All, ScanDirection.All) });

            // Page numbers run on across the files from 0; Even means 0, 2, ... and Odd 1, 3, ...; Code 39 is type 64.
            Assert.Equal(new[] { "0 P0 64 First", "0 P0 64 Even", "0 P0 64 Page", "1 P1 64 Odd", "1 P1 64 Page", "2 P2 64 Even", "2 P2 64 Page" },
                rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
        }

        const int Dpi = 200, Width = 1654, Height = 2339, Row = (Width + 7) / 8;

        // An A4 page at 200 dpi, one bit a pixel, with Code 39 barcodes: text, left, top, width, height (mm) for each.
        static byte[] Page(params object[] barcodes)
        {
            var bits = new byte[Row * Height];
            Func<int, int> px = i => (int)(Convert.ToDouble(barcodes[i]) * Dpi / 25.4);
            for (int b = 0; b < barcodes.Length; b += 5)
            {
                bool[] modules = new Code39Writer().encode((string)barcodes[b]);
                int left = px(b + 1), top = px(b + 2), module = px(b + 3) / modules.Length;
                for (int y = top; y < top + px(b + 4); y++)
                    for (int x = 0; x < modules.Length * module; x++)
                        if (modules[x / module])
                            bits[y * Row + (left + x) / 8] |= (byte)(0x80 >> ((left + x) % 8));
            }
            return bits;
        }

        // A multi-page TIFF as a scanner writes it (uncompressed, black on white). GDI+ under Mono cannot write one
        // (Image.SaveAdd), so the file is laid out here: header, then each page's tags, pixels and resolution.
        static byte[] Tiff(params byte[][] pages)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write(0x002A4949);
            w.Write(8);
            foreach (byte[] page in pages)
            {
                int data = (int)stream.Position + 2 + 11 * 12 + 4, resolution = data + page.Length;
                w.Write((short)11);
                foreach (int[] tag in new[] { new[] { 256, 4, Width }, new[] { 257, 4, Height }, new[] { 258, 3, 1 }, new[] { 259, 3, 1 }, new[] { 262, 3, 0 },
                    new[] { 273, 4, data }, new[] { 277, 3, 1 }, new[] { 278, 4, Height }, new[] { 279, 4, page.Length }, new[] { 282, 5, resolution }, new[] { 283, 5, resolution } })
                {
                    w.Write((short)tag[0]);
                    w.Write((short)tag[1]);
                    w.Write(1);
                    w.Write(tag[2]);
                }
                w.Write(page == pages.Last() ? 0 : resolution + 8);
                w.Write(page);
                w.Write(Dpi);
                w.Write(1);
            }
            return stream.ToArray();
        }

        static byte[] Pdf()
        {
            var stream = new MemoryStream();
            var document = new iTextSharp.text.Document();
            PdfWriter.GetInstance(document, stream);
            document.Open();
            document.Add(new Paragraph("A page scanned on the device"));
            document.Close();
            return stream.ToArray();
        }
    }
}
