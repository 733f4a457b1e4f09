/*
 * Turns one scanned document, held as a list of temp image files, into a TIFF or a PDF, optionally
 * cut into several files, and reads OCR zones and barcodes from those images through an external
 * imaging helper. The constructor makes a per-document temp folder and inspects the first image;
 * the format, colour mode and page count it records steer every later conversion. CreatePDF builds
 * the document's TIFF once through CreateTIFF and caches its path in ocrFile. It then draws each
 * TIFF frame as a PDF page and may split the PDF at a fixed page count or at pages where OCR or
 * barcode zone results match. The main TIFF and PDF routines report their outputs as FileDetails
 * entries that pair each output path with the source page range it holds. Nested types carry the
 * split settings, the OCR and barcode results, and the criteria used to filter those results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceProcess;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using ScanToSimsServer;
using Document = iTextSharp.text.Document;
using ImagingInterface;


namespace FileProcessService
{
    public class ScanDocument
    {
        /// <summary>
        /// Order matters: it is the page order of the TIFF output. Only entry 0 is inspected by the
        /// constructor, for format, colour depth and frame count.
        /// </summary>
        private List<string> ImageFiles;  // list of temp image files for a single scanned document
        private Dictionary<string, StoredDataElement> publicDataFields; //Data representing Office data on document
        /// <summary>
        /// After construction this holds the caller's folder plus tempFileName and a trailing
        /// backslash. It is the default target folder for generated TIFF and PDF files.
        /// </summary>
        private string tempDir;
        private string tempFileName;
        /// <summary>
        /// Path of the TIFF built by the first CreatePDF call. Later calls on the same instance
        /// reuse it instead of building the TIFF again.
        /// </summary>
        private string ocrFile = "";

        /// <summary>
        /// True only when the input is exactly one file with a .tif extension, in any case.
        /// CreateTIFF then copies that file instead of re-encoding it, as long as no split is asked
        /// for.
        /// </summary>
        private bool multiPageFile;

        private string imageFormatString;  //string indicating format of files containing document

        /// <summary>
        /// Assigned only for a multi-page file. For any other input it stays 0, so PageCount reads
        /// 0 when the document came as several separate images.
        /// </summary>
        private int noPages;
        /// <summary>
        /// 0 when the first image uses 1 bit per pixel, otherwise 1. ScanColorMode exposes it as an
        /// enum. CreatePDF uses it to pick PNG or JPEG encoding for every page.
        /// </summary>
        private int scanColourMode;
        

        public int PageCount
        {
            get { return noPages; }
        }

        /// <summary>
        /// Plain cast of the stored int to the imaging library's enum. Which name 0 or 1 maps to is
        /// decided by that enum.
        /// </summary>
        public ColorModeType ScanColorMode
        {
            get { return (ColorModeType)scanColourMode; }
        }



        /// <summary>
        /// Needs at least one image path, since imageFiles[0] is read without a check. tempDir is
        /// joined to the name by plain concatenation, so the caller must end it with a separator:
        /// "C:\temp\" plus "scan1" gives "C:\temp\scan1\". Any exception inside is caught and
        /// discarded, so fields not yet assigned keep their defaults: colour mode 0, page count 0,
        /// multiPageFile false.
        /// </summary>
        public ScanDocument(List<string> imageFiles, string tempDir, string tempFileName)
        {
            try
            {
                ImageFiles = imageFiles;
                this.tempDir = tempDir;
                this.tempFileName = tempFileName;

                //Append the file name to the tempDir, so all files parts of this document are in the 
                //same folder.
                this.tempDir = this.tempDir + tempFileName + "\\";

                if (!Directory.Exists(this.tempDir))
                {
                    Directory.CreateDirectory(this.tempDir);
                }


                string firstFile = imageFiles[0].ToString();

                // Keeps the extension without its dot: "scan.TIF" gives "TIF". Later comparisons
                // against "tif" ignore case.
                imageFormatString = Path.GetExtension(firstFile).Replace(".", "");

                // A list of several files counts as separate images even when every one is a TIFF.
                // Only a lone .tif is treated as an already assembled multi-page document.
                if (imageFormatString.Equals("tif", StringComparison.OrdinalIgnoreCase) && imageFiles.Count == 1)
                {
                    multiPageFile = true;
                }
                else
                {
                    multiPageFile = false;
                }
                // The bitmap is opened to read its bit depth and, for a multi-page file, its page count.
                Bitmap bitmap = new Bitmap(firstFile);
                // GetPixelFormatSize gives bits per pixel, so 1 means a bilevel black-and-white
                // scan.
                if (System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) == 1)
                {
                    scanColourMode = 0;
                }
                else
                {
                    scanColourMode = 1;
                }
                if (multiPageFile)
                {
                    // Counts frames along the page dimension of the TIFF, which is the document's
                    // page count.
                    noPages = bitmap.GetFrameCount(FrameDimension.Page);
                }
                // GDI+ keeps the source file locked while a Bitmap built from it is alive.
                // Disposing it here lets later steps open, copy or move the file.
                bitmap.Dispose();
            }
            catch (Exception ex)
            {
                //Unable to retrieve file details
            }
        }


        /// <summary>
        /// Hands every image path to the imaging helper and maps each returned row (PageNumber,
        /// Text and RegionName columns) to an OcrElement. Any exception, including a PageNumber
        /// that fails to parse, is swallowed. The method then returns an empty array rather than
        /// null, so callers can read Results on both paths.
        /// </summary>
        public OcrZoneResults OcrAreas(OcrZoneScan[] ocrParameters)

        {
            try
            {
                // The helper takes a string array, so the list is copied into one in page order.
                string[] files = new string[ImageFiles.Count];
                for (int i = 0; i < files.Length; i++)
                {
                    files[i] = ImageFiles[i].ToString();
                }
                
                ImagingFunctions functions = new ImagingFunctions();
                DataTable dt = functions.OcrAreas(files, ocrParameters);

                if (!string.IsNullOrEmpty(functions.Message))
                {
                    //Ocr exceptions not logged as not interested in them
                }

                OcrZoneResults results = new OcrZoneResults();

                OcrElement[] ocrElements = new OcrElement[dt.Rows.Count];
                for (int i = 0; i < ocrElements.Length; i++)
                {
                    // The PageNumber value is stored unchanged as PageIndex. CreatePDF adds 1 to
                    // it to get PDF page numbers, and CreateTIFF compares it with a running
                    // counter that starts at 0, so both treat it as zero-based.
                    ocrElements[i] = new OcrElement(int.Parse(dt.Rows[i]["PageNumber"].ToString()),
                        dt.Rows[i]["Text"].ToString(), dt.Rows[i]["RegionName"].ToString());
                }

                results.Results = ocrElements;

                return results;
            }
            catch (Exception ex)
            {
            }
            return new OcrZoneResults { Results = new OcrElement[0] };
        }


        /// <summary>
        /// Same flow as OcrAreas but with no catch. Errors from the helper, or from parsing
        /// PageNumber or Type, reach the caller directly.
        /// </summary>
        public BarcodeSearchResults ScanForBarcodes(BarcodeZoneScan[] barcodeParameters)
        {
            string[] files = new string[ImageFiles.Count];
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = ImageFiles[i].ToString();
            }

            BarcodeSearchResults results = new BarcodeSearchResults();

            ImagingFunctions functions = new ImagingFunctions();
            DataTable dt = functions.ParseBarcodes(files, barcodeParameters);

            Barcode[] barcodes = new Barcode[dt.Rows.Count];
            for (int i = 0; i < barcodes.Length; i++)
            {
                string regionName = null;
                // A database-null cell is not a null reference. It passes this test, and ToString
                // turns it into an empty string.
                if (dt.Rows[i]["RegionName"] != null)
                {
                    regionName = dt.Rows[i]["RegionName"].ToString();
                }

                // The Type column is parsed as an int and converted to BarcodeType with
                // Enum.ToObject, which accepts any integer without checking that a named value
                // exists.
                barcodes[i] = new Barcode(int.Parse(dt.Rows[i]["PageNumber"].ToString()),
                    dt.Rows[i]["Text"].ToString(), (BarcodeType)Enum.ToObject(typeof(BarcodeType), int.Parse(dt.Rows[i]["Type"].ToString())), regionName);
            }

            results.Results = barcodes;

            return results;
        }
        
        /// <summary>
        /// Creates a PDF containing all the pages scanned into this document.
        /// </summary>
        /// <param name="directory">The directory of the PDF. If this value is set to null, the directory of the original scanned files will be used.</param>
        /// <param name="fileName">The file name of the PDF. If this value is set to null, the file name of the original scanned files with the '.pdf' file name extension will be used.</param>
        /// <param name="splitParameters">Specified details of how document is to be separated</param>
        /// <returns>An ArrayList object containing file details of files within PDF</returns>
        public ArrayList CreatePDF(string directory, string fileName, bool ocr, OcrLanguage language, SplitParameters splitParameters)
        {
            // Works out the target path and hands it to the private overload. An empty directory
            // falls back to the per-document temp folder. A given directory must already exist and
            // gets a trailing backslash: "D:\out" with fileName "batch" becomes
            // "D:\out\batch.pdf".
            string fullDir = "";
            string fullName = "";

            if (string.IsNullOrEmpty(directory))
            {
                fullDir = tempDir;
            }
            else
            {
                if (Directory.Exists(directory))
                {
                    fullDir = directory;
                    if (!fullDir.EndsWith(@"\"))
                    {
                        fullDir += @"\";
                    }
                }
                else
                {
                    throw new Exception("DIRECTORY_DOES_NOT_EXIST");
                }
            }
            if (string.IsNullOrEmpty(fileName))
            {
                // With no file name given, the temp file name gets a .pdf extension and loses any
                // folder part: "scan1" becomes "scan1.pdf".
                fullName = Path.GetFileName(Path.ChangeExtension(tempFileName, "pdf"));
            }
            else
            {
                fullName = fileName;
                if (!fullName.EndsWith(".pdf"))
                {
                    fullName += ".pdf";
                }
            }
           
            return CreatePDF(fullDir + fullName, ocr, language, splitParameters);
        }

        /// <summary>
        /// Creates a PDF containing all the pages scanned into this document.
        /// </summary>
        /// <param name="fullDestPath">The destination file along with the full path. The folder containing this path must already exist.</param>        
        /// <returns>An ArrayList object containing file details of files within PDF</returns>
        private ArrayList CreatePDF(string fullDestPath, bool ocrEnabled, OcrLanguage ocrLanguage, SplitParameters splitParameters)
        {
            // Builds one PDF from the document's TIFF, one page per frame, then optionally splits
            // it, and finally relocates the outputs next to fullDestPath. Failures are logged and
            // rethrown as a plain Exception whose message starts with PDF_CREATION_ERROR.
            if (fullDestPath == null) throw new Exception("DESTINATION_PATH_IS_NULL");
            System.Drawing.Image image = null;
            string error = null;
            ArrayList fileLocations = new ArrayList();

            string keywords = "";

            try
            {
                string pdfFile = fullDestPath;
                
                // The TIFF is built only on the first call. Later calls draw from the cached file,
                // even if the images or settings have changed since.
                if (string.IsNullOrEmpty(ocrFile))
                {
                    ocrFile = CreateTIFF();
                }

                System.Drawing.Bitmap b = new System.Drawing.Bitmap(ocrFile);

                // Turns pixels into PDF points of 1/72 inch. A 1700×2200 frame at 200 dpi gives
                // 1700/200*72 = 612 by 2200/200*72 = 792 points, a US Letter page. Fractions are
                // truncated by the int cast.
                int h = (int)(b.Height / b.VerticalResolution * 72);
                int w = (int)(b.Width / b.HorizontalResolution * 72);

                // The first page's size has to be known before the document opens, so it is taken
                // from frame 0 here.
                Document doc = new Document(new iTextSharp.text.Rectangle(w, h));
                
                FileStream pdfStream = new FileStream(pdfFile, FileMode.Create, FileAccess.Write);
                // Ties the document to the output stream. Nothing can be drawn until doc.Open is
                // called below.
                PdfWriter writer = PdfWriter.GetInstance(doc, pdfStream);

                int totalPages = b.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
                doc.Open();

                //Create your Image content.
                PdfContentByte content = writer.DirectContent;

                bool firstPage = true;

                for (int i = 0; i < totalPages; i++)
                {
                    // Width, Height and resolution now describe frame i, so the size sums below
                    // apply to this page.
                    b.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, i);
                    // Page 0 already has its size from the Document constructor. Every later frame
                    // sets its own size first, because SetPageSize takes effect on the page that
                    // NewPage starts.
                    if (!firstPage)
                    {
                        h = (int)(b.Height / b.VerticalResolution * 72);
                        w = (int)(b.Width / b.HorizontalResolution * 72);
                        doc.SetPageSize(new iTextSharp.text.Rectangle(w, h));
                        doc.NewPage();
                    }
                    MemoryStream TempImage = new MemoryStream();                    

                    // Bilevel scans become PNG, which is lossless; others become JPEG. The choice
                    // comes from the first input image's colour mode, not from each frame.
                    if (scanColourMode == 0)
                    {
                        b.Save(TempImage, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    else
                    {
                        b.Save(TempImage, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }

                    iTextSharp.text.Image image_var = iTextSharp.text.Image.GetInstance(TempImage.ToArray());

                    TempImage.Close();
                    // Shrinks the image so its pixels map onto the page's points: at 200 dpi,
                    // 72/200*100 gives 36 percent. One percentage, based on the horizontal
                    // resolution, is applied to both axes.
                    image_var.ScalePercent((float)(72 / b.HorizontalResolution) * 100);
                    // Places the image's bottom-left corner at the page origin so it covers the
                    // whole page.
                    image_var.SetAbsolutePosition(0, 0);
                                        
                    // Draws on the direct content of the current page, at the absolute position
                    // set above.
                    content.AddImage(image_var);
                    firstPage = false;
                }

                // Closing the document writes out the finished PDF. This must happen before the
                // splitter below opens the same file with a reader.
                doc.Close();
                pdfStream.Close(); // the writer (iTextSharp.LGPLv2.Core) leaves its stream open
                // Releases the lock on the TIFF so the file stays usable through ocrFile on later
                // calls.
                b.Dispose();

                List<int> splitPages = new List<int>();
                // A positive PageCountSplit wins. Zone matching is consulted only when it is zero
                // or less.
                if (splitParameters != null && splitParameters.PageCountSplit > 0)
                {
                    // keywords is passed as an empty string. This overload passes false on to the
                    // worker, so a count split keeps every page.
                    fileLocations = SplitPdfByPages(pdfFile, splitParameters.PageCountSplit, splitParameters.DeleteSeparatorPages, fileLocations, keywords);
                }
                else if (splitParameters != null)
                {
                    // OcrZoneParameters builds a fresh array on every read, so it is never null.
                    // Only OcrResults needs the null check.
                    if (splitParameters.OcrResults != null && splitParameters.OcrZoneParameters.Length > 0)
                    {
                        foreach (OcrElement element in splitParameters.OcrResults.Results)
                        {
                            foreach (KeyValuePair<string, string> zone in splitParameters.OcrZoneParameters)
                            {
                                // Region names compare without case, and the zone value is a
                                // case-insensitive substring of the text. Zone ("header",
                                // "invoice") matches region "Header" with text "INVOICE 42". An
                                // empty zone value matches any text in that region. A page can be
                                // added more than once.
                                if (element.RegionName.ToLower() == zone.Key.ToLower() && element.Text.ToLower().IndexOf(zone.Value.ToLower()) > -1)
                                {
                                    // OCR page indexes are zero-based, while PdfReader counts
                                    // pages from 1, so 1 is added.
                                    splitPages.Add(element.PageIndex + 1);
                                }
                            }
                        }
                    }

                    if (splitParameters.BarcodeResults != null && splitParameters.BarcodeZoneParameters.Length > 0)
                    {
                        foreach (Barcode barcode in splitParameters.BarcodeResults.Results)
                        {
                            foreach (KeyValuePair<string, string> zone in splitParameters.BarcodeZoneParameters)
                            {
                                if (barcode.RegionName.ToLower() == zone.Key.ToLower())
                                {
                                    // An empty or null zone value means any barcode found in the
                                    // named region marks a split page.
                                    if (string.IsNullOrEmpty(zone.Value) || barcode.Text.ToLower().IndexOf(zone.Value.ToLower()) > -1)
                                    {
                                        splitPages.Add(barcode.PageIndex + 1);
                                    }
                                }
                            }
                        }
                    }

                    // If no zone matched, nothing is split and the full PDF stays as the only
                    // output.
                    if (splitPages.Count > 0)
                    {
                        fileLocations = SplitPdfByPages(pdfFile, splitPages, splitParameters.DeleteSeparatorPages, fileLocations, keywords);
                    }
                }

                // With no split, the single full PDF becomes the only entry and its page range is
                // null.
                if (fileLocations == null || fileLocations.Count == 0)
                {
                    fileLocations = new ArrayList();
                    fileLocations.Add(new FileDetails(pdfFile, null));
                }
                
                
                // Each entry whose full path differs from fullDestPath is moved into
                // fullDestPath's folder under its own file name. Its entry is then replaced,
                // keeping the page range.
                for (int i = 0; i < fileLocations.Count; i++)
                {
                    FileDetails details = (FileDetails)fileLocations[i];
                    string fileName = Path.GetFileNameWithoutExtension(details.FullPath);
                    string fullFile = details.FullPath;
                    if (!Path.GetFullPath(fullFile).Equals(Path.GetFullPath(fullDestPath)))
                    {
                        string newPath = Path.GetDirectoryName(fullDestPath) + @"\" + Path.GetFileName(fullFile);
                        File.Move(fullFile, newPath);
                        fileLocations[i] = new FileDetails(newPath, details.OriginalPageRange);
                    }
                }
               
            }
            catch (System.IO.IOException ioex)
            {
                // Both catch blocks only record the message. Logging and rethrowing happen after
                // the finally block.
                error = "PDF_CREATION_ERROR : " + ioex.Message;
            }
            catch (Exception ex)
            {
                error = "PDF_CREATION_ERROR : " + ex.Message;
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }


                // Runs a full garbage collection after every call, on success and on failure.
                System.GC.Collect();
            }

            // Callers receive a plain Exception carrying the prefixed message. The original
            // exception is not attached as an inner exception.
            if (!string.IsNullOrEmpty(error))
            {
                ServiceUtils.ErrorLog("ScanDocument:CreatePDF " + error);
                throw new Exception(error);
            }
            
            return fileLocations;
        }

        /// <summary>
        /// Marks a split start every splitNumber pages. With 7 pages and splitNumber 3 the starts
        /// are 1, 4 and 7, giving parts 1–3, 4–6 and 7–7. splitNumber must be positive, since it is
        /// used as a divisor.
        /// </summary>
        public ArrayList SplitPdfByPages(string sourcePdf, int splitNumber, bool deleteSeperationPage, ArrayList fileLocations, string keywords)
        {
            List<int> fileRegexList = new List<int>();

            PdfReader reader = new PdfReader(sourcePdf);
            int n =  reader.NumberOfPages;

            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                // (i - 1) % splitNumber is 0 exactly on pages 1, 1+splitNumber, 1+2*splitNumber
                // and so on.
                if ((i - 1) % splitNumber == 0)
                {
                    fileRegexList.Add(i);
                }
            }

           return  SplitPdfByPages(reader, sourcePdf, fileRegexList, false, fileLocations, keywords);
        }


        /// <summary>
        /// Page numbers in splitList count from 1. The worker removes each entry it reaches, so the
        /// caller's list is changed by the call.
        /// </summary>
        public ArrayList SplitPdfByPages(string sourcePdf, List<int> splitList, bool deleteSeperationPage, ArrayList fileLocations, string keywords)
        {
            PdfReader reader = new PdfReader(sourcePdf);
            return SplitPdfByPages(reader, sourcePdf, splitList, deleteSeperationPage, fileLocations, keywords);
        }

        /// <summary>
        /// Copies pages into numbered part files, starting a new file at each one-based page in
        /// splitList. Each entry records the range of pages it holds, using one-based source page
        /// numbers. The source PDF is deleted afterwards if splitting succeeded.
        /// </summary>
        private ArrayList SplitPdfByPages(PdfReader reader, string sourcePdf, List<int> splitList, bool deleteSeperationPage, ArrayList fileLocations, string keywords)
        {
            // Trace with 6 pages, splitList {1, 4} and no deletion. Page 1 is listed but opens no
            // new file, so pages 1–3 go to part 1. Page 4 closes part 1 with range 1–3 and opens
            // part 2, which gets pages 4–6 and range 4–6 at the end.
            Document document = null;
            PdfCopy writer = null;
            FileStream stream = null;
            PdfImportedPage page;

            double totalPages = 1;
            
            try
            {
                totalPages = reader.NumberOfPages;

                string extension = Path.GetExtension(sourcePdf);

                string filename = string.Empty;

                int n = 1;
                // "D:\out\batch.pdf" gives "D:\out\batch-1.pdf". Later parts take -2, -3 and so
                // on.
                filename = sourcePdf.Replace(extension, "-" + n.ToString() + extension);

                // Each part takes its starting page's size with rotation applied: page 1 here,
                // page i when a new part opens below.
                document = new Document(reader.GetPageSizeWithRotation(n));
                document.AddKeywords(keywords);

                // The stream is kept in its own variable so it can be closed when this part ends.
                writer = new PdfCopy(document, stream = new FileStream(filename, FileMode.Create));

                document.Open();


                int startPage = 1;

                bool deletePage = false;

                for (int i = 1; i <= totalPages; i++)
                {
                    if (splitList.Contains(i))
                    {
                        splitList.Remove(i);

                          // Page 1 never starts a new file, because part 1 is already open. A
                          // listed page right after a deleted separator doesn't start one either,
                          // so consecutive separators give only one break: with {3, 4} and
                          // deletion on, both pages are dropped between two parts.
                          if (i != 1 && deletePage == false)
                          {
                            document.Close();
                            stream.Close();
                            // Ranges are inclusive and count from 1: a break at page 4 closes a
                            // part covering startPage through 3.
                            fileLocations.Add(new FileDetails(filename, new Range(startPage, i-1)));
                            startPage = i;
                            n += 1;

                                filename = sourcePdf.Replace(extension, "-" + n.ToString() + extension);

                            document = new Document(reader.GetPageSizeWithRotation(i));

                            document.AddKeywords(keywords);

                                writer = new PdfCopy(document, stream = new FileStream(filename, FileMode.Create));

                            document.Open();
                        }
                        // The separator page is left out of every part. startPage moves past it,
                        // so with 5 pages, {3} and deletion on, the parts cover 1–2 and 4–5.
                        if (deleteSeperationPage)
                        {
                            deletePage = true;
                            startPage++;
                            continue;  // skip this page
                        }
                    }

                    else
                        deletePage = false;
                    
                    page = writer.GetImportedPage(reader, i);
                    writer.AddPage(page);
                }

                // The last open part always runs to the final page of the source.
                fileLocations.Add(new FileDetails(filename, new Range(startPage, (int)totalPages)));

                // close PDF objects
                document.Close();
                stream.Close();
                if (reader != null)
                    reader.Close();

            }
            catch (Exception ex)
            {
                // Logs and rethrows with the original stack. The delete step below is then
                // skipped, so the source PDF stays on disk.
                ServiceUtils.ErrorLog("ScanDocument:SplitPdfByPages " + ex.Message);
                throw;
            }

            // The unsplit source is removed once all parts are written. A failed delete is ignored
            // and still returns the list.
            try
            {
                System.IO.File.Delete(sourcePdf);
            }
            catch { }

            return fileLocations;
        }

        /// <summary>
        /// Creates a TIFF-TIF containing all the pages scanned into this document.
        /// </summary>
        /// <returns>Full file path of the created TIFF</returns>
        public string CreateTIFF()
        {
            // Builds an unsplit TIFF at the default path and returns its full path from the first
            // entry.
            return CreateTIFF((SplitParameters)null)[0].FullPath;
        }

        /// <summary>
        /// Exports the TIFF-TIF file to the default directory. 
        /// </summary>
        /// <returns>Full file path of the created TIFF</returns>
        public FileDetails[] CreateTIFF(SplitParameters splitParameters)
        {
            // The temp name with its extension swapped: "scan1.jpg" becomes tempDir + "scan1.tif".
            string fileName = Path.GetFileNameWithoutExtension(tempFileName) + ".tif";
            fileName = tempDir + fileName;
            return CreateTIFF(fileName, splitParameters);
        }

        /// <summary>
        /// Exports the TIFF-TIF file to the provided directory.
        /// </summary>
        /// <param name="directory">The directory of the file. If this value is set to null, the directory of the original scanned TIFF will be used.</param>
        /// <param name="fileName">The file name of the TIFF. If this value is set to null, the file name of the original scanned TIFF with the '.tif' file name extension will be used.</param>
        public FileDetails[] CreateTIFF(string directory, string fileName, SplitParameters splitParameters)
        {
            string fullDir = "";
            string fullName = "";

            // With neither part given, this is the same as the default-path overload.
            if (string.IsNullOrEmpty(directory) && string.IsNullOrEmpty(fileName))
            {
                return CreateTIFF(splitParameters);
            }

            if (string.IsNullOrEmpty(directory))
            {
                fullDir = tempDir;
            }
            else
            {
                if (Directory.Exists(directory))
                {
                    fullDir = directory;
                    if (!fullDir.EndsWith(@"\"))
                    {
                        fullDir += @"\";
                    }
                }
                else
                {
                    throw new Exception("DIRECTORY_DOES_NOT_EXIST");
                }
            }
            // Without a name, the temp file name with a .tif extension is used. A given name gets
            // .tif added unless it already ends in .tif or .tiff.
            if (string.IsNullOrEmpty(fileName))
            {
                fullName = Path.GetFileNameWithoutExtension(tempFileName) + ".tif";
            }
            else
            {
                fullName = fileName;
                if (!fullName.EndsWith(".tif") && !fullName.EndsWith(".tiff"))
                {
                    fullName += ".tif";
                }
            }
            return CreateTIFF(fullDir + fullName, splitParameters);
        }



        /// <summary>
        /// Exports the TIFF-TIF file to the provided directory.
        /// </summary>
        /// <param name="directory">The directory of the file. If this value is set to null, the directory of the original scanned TIFF will be used.</param>
        /// <param name="fileName">The file name of the TIFF. If this value is set to null, the file name of the original scanned TIFF with the '.tif' file name extension will be used.</param>
        public FileDetails CreateTIFF(string directory, string fileName)
        {
            // Adds the extension up front, then delegates with no split parameters and returns the
            // single resulting entry.
            if(!string.IsNullOrEmpty(fileName) && !fileName.EndsWith(".tif") && !fileName.EndsWith(".tiff"))
            {
                fileName += ".tif";
            }
            return CreateTIFF(directory, fileName, null)[0];
        }

        /// <summary>
        /// Exports the TIFF-TIF file to the provided path.
        /// </summary>
        /// <param name="fullDestPath">The destination file along with the full path. The folder containing this path must already exist.</param>
        public void CreateTIFF(string fullDestPath)
        {
            // Builds the TIFF at the given path and discards the returned file details.
            CreateTIFF(fullDestPath, (SplitParameters)null);
        }

        /// <summary>
        /// Exports the TIFF-TIF file to the provided path.
        /// </summary>
        /// <param name="fullDestPath">The destination file along with the full path. The folder containing this path must already exist.</param>
        public FileDetails[] CreateTIFF(string fullDestPath, SplitParameters splitParameters)
        {
            ArrayList fileLocations = new ArrayList();
            string error = null;

            //If document already TIF, no need to create one
            if (string.Compare(imageFormatString, "tif", true) == 0 && multiPageFile && splitParameters == null)
            {
                // A lone multi-page TIFF with no split is copied, or returned where it lies if it
                // already is the destination, instead of being re-encoded. Its range runs from 0
                // to PageCount-1, counting from 0, unlike the PDF splitter's ranges, which count
                // from 1.
                string tiffFile = ImageFiles[0];
                if (string.Compare(Path.GetFullPath(tiffFile), Path.GetFullPath(fullDestPath)) != 0)
                {
                    // File.Copy without the overwrite flag throws if the destination exists. This
                    // runs outside the try, so that exception reaches the caller unchanged.
                    File.Copy(tiffFile, fullDestPath);
                    return new FileDetails[] { new FileDetails(fullDestPath, new Range(0, PageCount - 1)) };
                }
                else
                {
                    return new FileDetails[] { new FileDetails(tiffFile, new Range(0, PageCount - 1)) };
                }
            }
            
            ImageCodecInfo myImageCodecInfo = null;
            // Looks up the GDI+ TIFF encoder by its MIME type.
            myImageCodecInfo = GetImageCodec("image/tiff");

            Bitmap tiffProper = null;
            System.Drawing.Image sourceImage = null;
            try
            {
                
                // One encoder parameter is reused and only its SaveFlag value changes: MultiFrame
                // for the first frame of a file, FrameDimensionPage for each added frame, Flush to
                // finish the file.
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                // startPage is the first source page of the open output. currentPage is the next
                // source page, counted from 0 across all input files. pageNo is the number of
                // pages written to the open output.
                int startPage = 0;
                int currentPage = 0;
                int pageNo = 0;

                // Outputs are written into the temp folder under the destination's file name
                // first, and moved to the destination at the end.
                string filename = tempDir + Path.GetFileName(fullDestPath);
                float horizontalResolution = 200;
                float verticalResolution = 200; 

                // Files are walked in list order and each file's frames in order, so page
                // numbering runs on across file boundaries.
                for (int j = 0; j < ImageFiles.Count; j++)
                {
                    sourceImage = System.Drawing.Image.FromFile(ImageFiles[j]);
                    int totalPages = sourceImage.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);

                    for (int i = 0; i < totalPages; i++)
                    {
                        horizontalResolution = sourceImage.HorizontalResolution;
                        verticalResolution = sourceImage.VerticalResolution;
                        if (splitParameters != null )
                        {
                            bool newfile = false;
                            bool countSplit = false;
                            // A count split fires when the open output already holds
                            // PageCountSplit pages. With a count of 2 and 5 pages, the outputs
                            // cover pages 0–1, 2–3 and 4–4.
                            if (splitParameters.PageCountSplit > 0 && pageNo == splitParameters.PageCountSplit)
                            {
                                newfile = true;
                                countSplit = true;
                            }
                            // OCR zones are checked only if no count split fired. Here region
                            // names must match exactly, while the text test ignores case.
                            if (!newfile && splitParameters.OcrResults != null && splitParameters.OcrZoneParameters.Length > 0)
                            {
                                ScanDocument.OcrElement[] results = splitParameters.OcrResults.ReturnElementsByPage(currentPage);

                                bool match = false;
                                for (int r = 0; !match && r < results.Length; r++)
                                {
                                    for (int p = 0; !match && p < splitParameters.OcrZoneParameters.Length; p++)
                                    {
                                        // The loops stop at the first element and zone pair that
                                        // matches. One hit is enough to start a new file.
                                        if (String.Compare(splitParameters.OcrZoneParameters[p].Key, results[r].RegionName) == 0
                                            && results[r].Text.IndexOf(splitParameters.OcrZoneParameters[p].Value, StringComparison.CurrentCultureIgnoreCase) != -1)
                                        {
                                            match = true;
                                        }
                                    }
                                }

                                if (match)
                                {
                                    newfile = true;
                                }
                            }

                            if (!newfile && splitParameters.BarcodeResults != null && splitParameters.BarcodeZoneParameters.Length > 0)
                            {
                                ScanDocument.Barcode[] results = splitParameters.BarcodeResults.ReturnBarcodesByPage(currentPage);

                                bool match = false;
                                for (int r = 0; !match && r < results.Length; r++)
                                {
                                    for (int p = 0; !match && p < splitParameters.BarcodeZoneParameters.Length; p++)
                                    {
                                        // A null zone value matches any barcode in the region. An
                                        // empty one does too, since IndexOf of an empty string
                                        // returns 0.
                                        if (String.Compare(splitParameters.BarcodeZoneParameters[p].Key, results[r].RegionName) == 0
                                            && (splitParameters.BarcodeZoneParameters[p].Value == null || results[r].Text.IndexOf(splitParameters.BarcodeZoneParameters[p].Value, StringComparison.CurrentCultureIgnoreCase) != -1))
                                        {
                                            match = true;
                                        }
                                    }
                                }

                                if (match)
                                {
                                    newfile = true;
                                }
                            }

                            if (newfile)
                            {
                                // pageNo is 0 only when nothing has been written to the open
                                // output, for example on the very first page. In that case no
                                // empty file is closed.
                                if (pageNo != 0)
                                {
                                    fileLocations.Add(new FileDetails(filename, new Range(startPage, currentPage - 1)));
                                    startPage = currentPage;
                                    // Later outputs get a counter in their temp names: "batch.tif"
                                    // is followed by "batch - 2.tif", "batch - 3.tif" and so on.
                                    filename = tempDir + Path.GetFileNameWithoutExtension(fullDestPath) + " - " + (fileLocations.Count + 1).ToString() + Path.GetExtension(fullDestPath);
                                    pageNo = 0;
                                    // Flushing ends the multi-frame file. Disposing then releases
                                    // it, and the next page starts a fresh file.
                                    myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                                    tiffProper.SetResolution(horizontalResolution, verticalResolution);
                                    tiffProper.SaveAdd(myEncoderParameters);
                                    tiffProper.Dispose();
                                    tiffProper = null;
                                }

                                // Separator pages are dropped only for zone-triggered splits,
                                // never for count splits. Skipping one moves both currentPage and
                                // startPage past it, so the next output's range begins after the
                                // separator.
                                if (splitParameters.DeleteSeparatorPages && !countSplit)
                                {
                                    startPage++;
                                    currentPage++;
                                    continue; 
                                }
                            }
                        }

                        // Frame 0 is already the active frame after loading, so only later frames
                        // need selecting.
                        if (i != 0)
                        {
                            sourceImage.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, i);
                        }
                        
                        currentPage++;
                        pageNo++;
                        // The first page of each output is copied into a new Bitmap and saved as a
                        // multi-frame file. That bitmap is then the handle that later pages are
                        // appended to.
                        if (tiffProper == null)
                        {
                            myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                            tiffProper = new Bitmap(sourceImage);
                            tiffProper.SetResolution(horizontalResolution, verticalResolution);
                            tiffProper.Save(filename, myImageCodecInfo, myEncoderParameters);
                        }
                        else
                        {
                            // Later pages are appended straight from the source image's active
                            // frame.
                            myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                            tiffProper.SetResolution(horizontalResolution, verticalResolution);
                            tiffProper.SaveAdd(sourceImage, myEncoderParameters);
                        }
                    }
                    sourceImage.Dispose();
                    sourceImage = null;
                }

                // Closes the last open output and records its range. If every page was dropped as
                // a separator, nothing is open and no entry is added.
                if(tiffProper != null)
                {
                    myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                    tiffProper.SetResolution(horizontalResolution, verticalResolution);
                    if (ScanColorMode == ColorModeType.BlackAndWhite)
                    {
                        // Black-and-white output gets a two-colour palette before the final flush.
                        tiffProper.Palette = GetMonochromePalette();
                    }
                    tiffProper.SaveAdd(myEncoderParameters);
                    tiffProper.Dispose();
                    tiffProper = null;

                    fileLocations.Add(new FileDetails(filename, new Range(startPage, currentPage - 1)));
                    startPage = currentPage;
                }
                
                
                // Gives each temp output its final name in the destination folder. A single output
                // keeps the destination's name. With three outputs, "D:\out\batch.tif" becomes
                // "batch - 1.tif", "batch - 2.tif" and "batch - 3.tif".
                for (int i = 0; i < fileLocations.Count; i++)
                {
                    string fileNo = "";
                    if (fileLocations.Count > 1)
                    {
                        fileNo = " - " + (i + 1).ToString();
                    }
                    FileDetails details = (FileDetails)fileLocations[i];
                    string fullFile = details.FullPath;
                    string newFileName = Path.GetDirectoryName(fullDestPath) + 
                        @"\" + Path.GetFileNameWithoutExtension(fullDestPath) + fileNo + 
                        Path.GetExtension(details.FullPath);
                    if (!Path.GetFullPath(fullFile).Equals(Path.GetFullPath(newFileName)))
                    {
                        File.Move(fullFile, newFileName);
                        fileLocations[i] = new FileDetails(newFileName, details.OriginalPageRange);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is kept but the exception type is not. The finally block below
                // releases any image still held before the rethrow.
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    error = "Error creating TIFF: " + ex.Message;
                }
                else
                {
                    error = "Error creating TIFF";
                }
            }
            finally
            {
                if (tiffProper != null)
                {
                    tiffProper.Dispose();
                    tiffProper = null;
                }

                if (sourceImage != null)
                {
                    sourceImage.Dispose();
                    sourceImage = null;
                }
            }

            if (error != null)
            {
                throw new Exception(error);
            }

            return (FileDetails[])fileLocations.ToArray(typeof(FileDetails));
        }

        /// <summary>
        /// Matches MIME types without case and returns null when no installed encoder fits.
        /// </summary>
        private ImageCodecInfo GetImageCodec(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo encoder in encoders)
            {
                if (String.Compare(encoder.MimeType, mimeType, true) == 0)
                    return encoder;
            }

            return null;
        }

        /// <summary>
        /// Takes a palette from a 1×1 one-bit indexed bitmap, since GDI+ gives no other way to make
        /// a ColorPalette.
        /// </summary>
        private ColorPalette GetMonochromePalette()
        {
            Bitmap monoBitmap = new Bitmap(1, 1, PixelFormat.Format1bppIndexed);
            ColorPalette monoPalette = monoBitmap.Palette;
            System.Drawing.Color[] entries = monoPalette.Entries;

            // Index 0 is black and index 1 is white.
            entries[0] = System.Drawing.Color.FromArgb(0, 0, 0);
            entries[1] = System.Drawing.Color.FromArgb(255, 255, 255);

            return monoPalette;
        }


        /// <summary>
        /// Page event handler that stamps watermark text at the start of each page. All of its
        /// other callbacks are empty.
        /// </summary>
        private class PdfWriterEvents : IPdfPageEvent
        {
            private string watermarkText = string.Empty;

            public PdfWriterEvents(string watermark)
            {
                watermarkText = watermark;
            }

            #region IPdfPageEvent Members

            public void OnOpenDocument(PdfWriter writer, iTextSharp.text.Document document)
            {
            }

            public void OnCloseDocument(PdfWriter writer, iTextSharp.text.Document document)
            {
            }

            /// <summary>
            /// Draws the text in blue 80-point Helvetica, centred at (300, 400) points and turned
            /// 45 degrees. Font or drawing errors are logged and do not stop the page.
            /// </summary>
            public void OnStartPage(PdfWriter writer, iTextSharp.text.Document document)
            {
                float fontsize = 80f;
                float xposition = 300f;
                float yposition = 400f;
                float angle = 45f;

                try
                {
                    PdfContentByte cb = writer.DirectContent;
                    BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.EMBEDDED);

                    cb.BeginText();
                    cb.SetColorFill(iTextSharp.text.BaseColor.Blue);
                    cb.SetFontAndSize(bf, fontsize);
                    cb.ShowTextAligned(Element.ALIGN_CENTER, watermarkText, xposition, yposition, angle);
                    cb.EndText();
                }
                catch (Exception ex)
                {
                    ServiceUtils.ErrorLog("ScanDocument:Creating Watermark " + ex.Message);
                }
            }

            public void OnEndPage(PdfWriter writer, iTextSharp.text.Document document)
            {
            }

            public void OnParagraph(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition)
            {
            }

            public void OnParagraphEnd(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition)
            {
            }

            public void OnChapter(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition, iTextSharp.text.Paragraph title)
            {
            }

            public void OnChapterEnd(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition)
            {
            }

            public void OnSection(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition, int depth, iTextSharp.text.Paragraph title)
            {
            }

            public void OnSectionEnd(PdfWriter writer, iTextSharp.text.Document document, float paragraphPosition)
            {
            }

            public void OnGenericTag(PdfWriter writer, iTextSharp.text.Document document, iTextSharp.text.Rectangle rect, string text)
            {
            }

            #endregion

        }

        /// <summary>
        /// Data object used to specify how the document should be split / pages counted. Can specify 
        /// a page count to perform the split at, and whether pages should be deleted. Can specify ranges
        /// of a zone which is being OCRd. If the zone has text within the range then the document will be split
        /// </summary>
        public class SplitParameters
        {
            /// <summary>
            /// Zones are stored as two-element string arrays of name and value. Duplicate names are
            /// allowed, and each one is tested separately.
            /// </summary>
            private ArrayList ocrZones = new ArrayList();
            private ArrayList barcodeZones = new ArrayList();
            private BarcodeSearchResults barcodeSearchResults;
            private OcrZoneResults ocrZoneResults;
            private int pageCount;
            private bool deleteSeparatorPages;

            /// <summary>
            /// A value above 0 turns on page-count splitting and takes priority over zone matching.
            /// 0 turns it off.
            /// </summary>
            public int PageCountSplit
            {
                set
                {
                    pageCount = value;
                }
                get
                {
                    return pageCount;
                }
            }

            /// <summary>
            /// Applies only to zone-triggered splits. Both the PDF count split and the TIFF count
            /// split keep every page.
            /// </summary>
            public bool DeleteSeparatorPages
            {
                set
                {
                    deleteSeparatorPages = value;
                }
                get
                {
                    return deleteSeparatorPages;
                }
            }

            public BarcodeSearchResults BarcodeResults
            {
                set { barcodeSearchResults = value; }
                get { return barcodeSearchResults; }
            }

            public OcrZoneResults OcrResults
            {
                set { ocrZoneResults = value; }
                get { return ocrZoneResults; }
            }

            /// <summary>
            /// The name is matched against OCR region names and the value is searched for in the
            /// region's text.
            /// </summary>
            public void AddOcrZoneParameter(string name, string value)
            {
                ocrZones.Add(new string[] { name, value });
            }

            public void ClearOcrZoneParameters()
            {
                ocrZones.Clear();
            }

            /// <summary>
            /// Builds a new array on every read, so changing the returned array does not change the
            /// stored zones.
            /// </summary>
            public KeyValuePair<string, string>[] OcrZoneParameters
            {
                get {
                    KeyValuePair<string, string>[] list = new KeyValuePair<string, string>[ocrZones.Count];
                    for (int i = 0; i < ocrZones.Count; i++)
                    {
                        string[] parameters = (string[])ocrZones[i];
                        list[i] = new KeyValuePair<string, string>(parameters[0], parameters[1]);
                    }
                    return list;
                }
            }

            public void AddBarcodeZoneParameter(string name, string value)
            {
                barcodeZones.Add(new string[] { name, value });
            }

            public void ClearBarcodeZoneParameters()
            {
                barcodeZones.Clear();
            }

            public KeyValuePair<string, string>[] BarcodeZoneParameters
            {
                get
                {
                    KeyValuePair<string, string>[] list = new KeyValuePair<string, string>[barcodeZones.Count];
                    for (int i = 0; i < barcodeZones.Count; i++)
                    {
                        string[] parameters = (string[])barcodeZones[i];
                        list[i] = new KeyValuePair<string, string>(parameters[0], parameters[1]);
                    }
                    return list;
                }
            }
        }


        /// <summary>
        /// Provides details of a file and range of pages within it. Used to keep track of which
        /// pages belonged to which file when a document has been split.
        /// </summary>
        public class FileDetails
        {
            /// <summary>
            /// The range is null for an unsplit PDF. TIFF ranges count pages from 0, while ranges
            /// from the PDF splitter count from 1.
            /// </summary>
            private string fullPath;
            private Range originalPageRange;

            public FileDetails(string fullPath, Range originalPageRange)
            {
                this.fullPath = fullPath;
                this.originalPageRange = originalPageRange;
            }

            public string FullPath
            {
                get { return fullPath; }
            }

            public Range OriginalPageRange
            {
                get { return originalPageRange; }
            }
        }

        /// <summary>
        /// Provides details of range.
        /// </summary>
        public class Range
        {
            /// <summary>
            /// Both ends are inclusive, as set by the splitters: Range(4, 6) covers three pages.
            /// </summary>
            private int lower;
            private int upper;

            public Range(int lower, int upper)
            {
                this.lower = lower;
                this.upper = upper;
            }

            public int Lower
            {
                get { return lower; }
            }

            public int Upper
            {
                get { return upper; }
            }
        }

        public class BarcodeSearchResults
        {
            private Barcode[] results;

            public Barcode[] Results
            {
                set { results = value; }
                get { return results; }
            }

            /// <summary>
            /// Reads results.Length, so Results must be set before Count or any search method is
            /// used.
            /// </summary>
            public int Count
            {
                get { return results.Length; }
            }

            /// <summary>
            /// Compares the whole text under the given rules, unlike the substring test in the OCR
            /// results.
            /// </summary>
            public Barcode[] ReturnBarcodesByText(string text, StringComparison compareRules)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (string.Compare(results[j].Text, text, compareRules) == 0)
                    {
                        list.Add(results[j]);
                    }
                }
                return (Barcode[])list.ToArray(typeof(Barcode));
            }

            public Barcode[] ReturnBarcodesByRegion(string name, StringComparison compareRules)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (string.Compare(results[j].RegionName, name, compareRules) == 0)
                    {
                        list.Add(results[j]);
                    }
                }
                return (Barcode[])list.ToArray(typeof(Barcode));
            }

            public Barcode[] ReturnBarcodesByPage(int pageIndex)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (results[j].PageIndex == pageIndex)
                    {
                        list.Add(results[j]);
                    }
                }
                return (Barcode[])list.ToArray(typeof(Barcode));
            }

            /// <summary>
            /// Keeps a barcode only if its type shares a flag with types and also has at least one
            /// of the eight listed family flags set.
            /// </summary>
            public Barcode[] ReturnBarcodesByType(ImagingInterface.BarcodeType types)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if ((results[j].Type & types) != 0 && ((results[j].Type & ImagingInterface.BarcodeType.OneDimensional) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.OneDimensionalUPC) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.OneDimensionalGS1_128) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.PDF417) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.CodeEAN) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.QRCode) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.DataMatrix) != 0
                        || (results[j].Type & ImagingInterface.BarcodeType.Code25) != 0))
                    {
                        list.Add(results[j]);
                    }
                }
                return (Barcode[])list.ToArray(typeof(Barcode));
            }

            /// <summary>
            /// Distinct region names in first-seen order. A null region name appears at most once.
            /// </summary>
            public string[] ReturnAllRegionNames()
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (!list.Contains(results[j].RegionName))
                    {
                        list.Add(results[j].RegionName);
                    }
                }
                return (string[])list.ToArray(typeof(string));
            }

            /// <summary>
            /// The criteria combine with AND, and an empty criterion list places no limit. Because
            /// an item is added only when at least one non-empty list matched, a search with every
            /// list empty returns nothing. Text values compare as whole strings under each
            /// criterion's comparison type.
            /// </summary>
            public Barcode[] SearchWithinResults(BarcodeSearchCriteria searchCriteria)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    //If zero page indexes were provided all page indexes will return true otherwise will match.
                    bool toAdd = false;
                    if (searchCriteria.PageIndexes.Count > 0)
                    {
                        if (!searchCriteria.PageIndexes.Contains(results[j].PageIndex))
                        {
                            continue;
                        }
                        toAdd = true;
                    }

                    //If zero regionNames were provided all regionNames will return true otherwise will match.
                    if (searchCriteria.RegionNames.Count > 0)
                    {
                        if (!searchCriteria.RegionNames.Contains(results[j].RegionName))
                        {
                            continue;
                        }
                        toAdd = true;
                    }

                    if (searchCriteria.Types.Count > 0)
                    {
                        if (!searchCriteria.Types.Contains(results[j].Type))
                        {
                            continue;
                        }
                        toAdd = true;
                    }

                    //If zero textValues were provided all textValues will return true otherwise will match.
                    if (searchCriteria.TextValues.Count > 0)
                    {
                        bool match = false;
                        for (int q = 0; q < searchCriteria.TextValues.Count && !match; q++)
                        {
                            TextSearchCriterion tSC = (TextSearchCriterion)searchCriteria.TextValues[q];
                            if (string.Compare(tSC.TextValue, results[j].Text, tSC.ComparisonType) == 0)
                            {
                                match = true;
                            }
                        }
                        if (!match)
                        {
                            continue; //Match was not found, skip
                        }
                        toAdd = true;
                    }

                    //This item matches search criterion
                    if (toAdd)
                    {
                        list.Add(results[j]);
                    }
                }
                return (Barcode[])list.ToArray(typeof(Barcode));
            }
        }

        /// <summary>
        /// Everything is fixed at construction except Text, which has a setter.
        /// </summary>
        public class Barcode
        {
            private int pageIndex;
            private string text;
            private ImagingInterface.BarcodeType type;
            private string regionName;
            public Barcode(int pageIndex, string text, ImagingInterface.BarcodeType barcodeType, string regionName)
            {
                this.pageIndex = pageIndex;
                this.text = text;
                type = barcodeType;
                this.regionName = regionName;
            }
            public int PageIndex
            {
                get { return pageIndex; }
            }
            public string Text
            {
                get { return text; }
                set { text = value; }
            }
            public ImagingInterface.BarcodeType Type
            {
                get { return type; }
            }
            public string RegionName
            {
                get { return regionName; }
            }
        }

        /// <summary>
        /// Adds a barcode type filter to the OCR criteria. Duplicate types are ignored.
        /// </summary>
        public class BarcodeSearchCriteria : OcrSearchCriteria
        {
            private ArrayList types = new ArrayList();

            internal ArrayList Types
            {
                get { return types; }
            }

            public void AddBarcodeType(ImagingInterface.BarcodeType type)
            {
                if (!types.Contains(type))
                {
                    types.Add(type);
                }
            }
        }

        /// <summary>
        /// Read-only after construction. PageIndex holds the helper's page number unchanged.
        /// </summary>
        public class OcrElement
        {
            private int pageIndex;
            private string text;
            private string regionName;

            public OcrElement(int pageIndex, string text, string regionName)
            {
                this.pageIndex = pageIndex;
                this.text = text;
                this.regionName = regionName;
            }

            public int PageIndex
            {
                get { return pageIndex; }
            }

            public string Text
            {
                get { return text; }
            }

            public string RegionName
            {
                get { return regionName; }
            }
        }

        public class OcrZoneResults
        {
            private OcrElement[] results;

            public OcrElement[] Results
            {
                set { results = value; }
                get { return results; }
            }

            public int Count
            {
                get { return results.Length; }
            }

            /// <summary>
            /// Substring search under the given rules: "INV" matches the text "Invoice 42" with an
            /// ignore-case comparison.
            /// </summary>
            public OcrElement[] ReturnElementsContainText(string text, StringComparison compareRules)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (results[j].Text.IndexOf(text, compareRules) != -1)
                    {
                        list.Add(results[j]);
                    }
                }
                return (OcrElement[])list.ToArray(typeof(OcrElement));
            }

            public OcrElement[] ReturnElementsByRegion(string name, StringComparison compareRules)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (string.Compare(results[j].RegionName, name, compareRules) == 0)
                    {
                        list.Add(results[j]);
                    }
                }
                return (OcrElement[])list.ToArray(typeof(OcrElement));
            }

            /// <summary>
            /// Exact match on PageIndex. CreateTIFF calls it with its counter that starts at 0.
            /// </summary>
            public OcrElement[] ReturnElementsByPage(int pageIndex)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (results[j].PageIndex == pageIndex)
                    {
                        list.Add(results[j]);
                    }
                }
                return (OcrElement[])list.ToArray(typeof(OcrElement));
            }

            public string[] ReturnAllRegionNames()
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    if (!list.Contains(results[j].RegionName))
                    {
                        list.Add(results[j].RegionName);
                    }
                }
                return (string[])list.ToArray(typeof(string));
            }

            /// <summary>
            /// Same rules as the barcode search without the type filter: lists combine with AND,
            /// empty lists place no limit, and all-empty criteria return nothing.
            /// </summary>
            public OcrElement[] SearchWithinResults(OcrSearchCriteria searchCriteria)
            {
                ArrayList list = new ArrayList();
                for (int j = 0; j < results.Length; j++)
                {
                    //If zero page indexes were provided all page indexes will return true otherwise will match.
                    bool toAdd = false;
                    if (searchCriteria.PageIndexes.Count > 0)
                    {
                        if (!searchCriteria.PageIndexes.Contains(results[j].PageIndex))
                        {
                            continue;
                        }
                        toAdd = true;
                    }

                    //If zero regionNames were provided all regionNames will return true otherwise will match.
                    if (searchCriteria.RegionNames.Count > 0)
                    {
                        if (!searchCriteria.RegionNames.Contains(results[j].RegionName))
                        {
                            continue;
                        }
                        toAdd = true;
                    }

                    //If zero textValues were provided all textValues will return true otherwise will match.
                    if (searchCriteria.TextValues.Count > 0)
                    {
                        bool match = false;
                        for (int q = 0; q < searchCriteria.TextValues.Count && !match; q++)
                        {
                            TextSearchCriterion tSC = (TextSearchCriterion)searchCriteria.TextValues[q];
                            if (string.Compare(tSC.TextValue, results[j].Text, tSC.ComparisonType) == 0)
                            {
                                match = true;
                            }
                        }
                        if (!match)
                        {
                            continue; //Match was not found, skip
                        }
                        toAdd = true;
                    }

                    //This item matches search criterion
                    if (toAdd)
                    {
                        list.Add(results[j]);
                    }
                }
                return (OcrElement[])list.ToArray(typeof(OcrElement));
            }
        }

        /// <summary>
        /// Defaults to empty text compared with the current culture, ignoring case.
        /// </summary>
        internal class TextSearchCriterion
        {
            private string textValue = "";
            private StringComparison comparisonType = StringComparison.CurrentCultureIgnoreCase;

            public TextSearchCriterion()
            {
            }

            public TextSearchCriterion(string textValue, StringComparison comparisonType)
            {
                this.textValue = textValue;
                this.comparisonType = comparisonType;
            }

            public string TextValue
            {
                set { textValue = value; }
                get { return textValue; }
            }

            public StringComparison ComparisonType
            {
                set { comparisonType = value; }
                get { return comparisonType; }
            }
        }


        /// <summary>
        /// Collects page indexes, region names and text values. The search methods combine them
        /// with AND.
        /// </summary>
        public class OcrSearchCriteria
        {
            private ArrayList regionNames = new ArrayList();
            private ArrayList pageIndexes = new ArrayList();
            private ArrayList textValues = new ArrayList();

            internal ArrayList RegionNames
            {
                get { return regionNames; }
            }

            internal ArrayList PageIndexes
            {
                get { return pageIndexes; }
            }

            internal ArrayList TextValues
            {
                get { return textValues; }
            }

            /// <summary>
            /// The same index added twice is kept once.
            /// </summary>
            public void AddPageIndex(int pageIndex)
            {
                if (!pageIndexes.Contains(pageIndex))
                {
                    pageIndexes.Add(pageIndex);
                }
            }

            public void AddRegionName(string regionName)
            {
                if (!regionNames.Contains(regionName))
                {
                    regionNames.Add(regionName);
                }
            }

            /// <summary>
            /// A null text value is ignored. Otherwise the text and its comparison type are wrapped
            /// in one criterion.
            /// </summary>
            public void AddTextValue(string textValue, StringComparison comparisonType)
            {
                if (textValue == null)
                {
                    return;
                }
                TextSearchCriterion tSC = new TextSearchCriterion(textValue, comparisonType);
                if (!textValues.Contains(tSC))
                {
                    textValues.Add(tSC);
                }
            }
        }

        public class StoredDataElement
        {
            public StoredDataElement(int displayType, int originalType, string format, Object value)
            { }

            public int DisplayType { get; set; }

            public string Format { get; set; }

            public int OriginalType { get; set; }

            public Object Value { get; set; }
        }
    }
    
}
