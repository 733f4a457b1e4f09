/*
 * Turns scanned image files into searchable PDFs, reads text and barcodes from page zones, and
 * resizes or enhances images in place, using a PDF library, the gmse imaging library and
 * Tesseract. For OCR, each frame is saved as a '-PageN' image, Tesseract writes a matching '.hocr'
 * file and deletes that image, and MultiPageTiffToPDF reads those hOCR files to add hidden text to
 * each page. Zone OCR and barcode reading share one page-range rule, counting frames across all
 * input files from zero. The long loops poll a shared cancel flag. The batch methods record an
 * error in Message and throw it once their bitmaps are released.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using gmse.Imaging;
using LoggingUtilities;

namespace ImagingInterface
{
    /// <summary>
    /// Calls on one instance share the PDF engine, the cancel flag, the message text and the
    /// blank-page list held in these fields.
    /// </summary>
    public class ImagingFunctions
    {
        /// <summary>
        /// Null until OcrDocument first runs; OcrDocument then replaces it with an empty list each
        /// call and returns it as the second element of its result, and ocr_PageCompleted appends
        /// to it.
        /// </summary>
        private List<int> blankPageIndexList;
        /// <summary>
        /// Set from outside through Cancelled and checked between steps by ParseBarcodes,
        /// ResizeImages, EnhanceImages and EnhanceImage. Nothing in this class sets it back to
        /// false, so once it is set every later call on this instance stops early.
        /// </summary>
        private bool cancelled = false;
        /// <summary>
        /// Error text shared by the batch methods: ParseBarcodes, ResizeImages and EnhanceImages
        /// reset it and then rethrow a caught failure's text after cleanup, OcrAreas appends to it
        /// without resetting, and OcrDocument clears it to an empty string on entry.
        /// </summary>
        private string message = null;
        /// <summary>
        /// One PDF engine per instance, loaded from the named DLL when the object is built.
        /// MultiPageTiffToPDF and PdfForSplitting both work through its selected-document state, so
        /// their calls on one instance must not run at the same time.
        /// </summary>
        private DebenuPDFLibraryDLL0914.PDFLibrary qp = new DebenuPDFLibraryDLL0914.PDFLibrary("DebenuPDFLibraryDLL0914.dll");
        /// <summary>
        /// Passed to LogFunctions.Log as the identifier with each logged error or warning.
        /// </summary>
        private string macAddress = "";
        /// <summary>
        /// Set by OcrDocument to the output file's name without its extension.
        /// </summary>
        private string jobName = "";

        /// <summary>
        /// The unlock is attempted only when the DLL loaded. A failed unlock throws, so no instance
        /// exists with a loaded but locked library. A DLL that failed to load raises nothing here,
        /// and the first PDF call shows the problem instead.
        /// </summary>
        public ImagingFunctions()
        {
            if (qp.LibraryLoaded())
            {
                qp.UnlockKey("YOUR-DEBENU-UNLOCK-KEY"); // Insert your key code here        
                if (qp.Unlocked() == 0)
                {
                    throw new Exception("License unlock failed.  Please update your key in the form1.cs source code");
                }
            
            }
        }


        /// <summary>
        /// Lets a caller stop a running batch from another thread or callback; see the cancelled
        /// field for where it is read.
        /// </summary>
        public bool Cancelled
        {
            get { return cancelled; }
            set { cancelled = value; }
        }

        /// <summary>
        /// Read-only view of the gathered error text, which callers can read after catching the
        /// exception a batch method throws.
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        /// <summary>
        /// Scans the installed GDI+ encoders for an exact, case-sensitive MIME-type match. It
        /// returns null when none matches, and callers pass that result straight on to Save.
        /// </summary>
        private ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int index = 0; index <= encoders.Length - 1; index++)
            {
                if (encoders[index].MimeType == mimeType)
                {
                    return encoders[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the reader's barcode type to the single-bit code stored in the Type column: Code39
        /// gives 64, Code11 32, Code93 16, Code128 8, Ean8 4, Ean13 2, I2of5 1, and any other type
        /// 128. The numbers come from this method and not from the enum, so consumers of the table
        /// must compare against these codes.
        /// </summary>
        private Int64 gmseBarcodeTypeConvert(gmseBarcodeType type)
        {
            if (type == gmseBarcodeType.Code39)
                return 64L;
            else if (type == gmseBarcodeType.Code11)
                return 32L;
            else if (type == gmseBarcodeType.Code93)
                return 16L;
            else if (type == gmseBarcodeType.Code128)
                return 8L;
            else if (type == gmseBarcodeType.Ean8)
                return 4L;
            else if (type == gmseBarcodeType.Ean13)
                return 2L;
            else if (type == gmseBarcodeType.I2of5)
                return 1L;
            else
                return 128L;
        }

        /// <summary>
        /// Adds the row only when no existing row has every column equal to it. Both sides are
        /// compared as strings, so the int page number in values matches the string stored in the
        /// table. This drops repeats when one zone finds the same barcode in several scan
        /// directions.
        /// </summary>
        private void addBarcode(DataTable table, object[] values)
        {
            bool duplicateFound = false;
            // The outer loop stops at the first row that matches in every column.
            for (int rowIndex = 0; !duplicateFound && rowIndex < table.Rows.Count; rowIndex++)
            {
                // Despite its name, duplicate becomes true as soon as one column differs. A row
                // that leaves the inner loop with it still false is an exact match.
                bool duplicate = false;
                for (int columnIndex = 0; columnIndex < table.Columns.Count && !duplicate; columnIndex++)
                {
                    if (!string.Equals(Convert.ToString(table.Rows[rowIndex][columnIndex]), Convert.ToString(values[columnIndex])))
                        duplicate = true;
                }
                if (!duplicate)
                    duplicateFound = true;
            }
            if (!duplicateFound)
                table.Rows.Add(values);
        }

        /// <summary>
        /// Treats the rectangle as millimetres and converts each edge to pixels at the bitmap's own
        /// DPI, truncating toward zero. Example: a zone 50.8 mm wide on a 300 DPI page becomes 50.8
        /// / 25.4 * 300 = 600 pixels wide, and one starting 12.7 mm from the top starts at pixel
        /// 150.
        /// </summary>
        private Rectangle returnConvertedRectangle(gmseBitmap image, Rectangle originalRectangle)
        {
            return new Rectangle(
                (int)((double)originalRectangle.Left / 25.4 * image.HorizontalResolution),
                (int)((double)originalRectangle.Top / 25.4 * image.VerticalResolution),
                (int)((double)originalRectangle.Width / 25.4 * image.HorizontalResolution),
                (int)((double)originalRectangle.Height / 25.4 * image.VerticalResolution));
        }

        /// <summary>
        /// Same millimetre-to-pixel conversion for a System.Drawing Image, using its horizontal DPI
        /// for Left and Width and its vertical DPI for Top and Height.
        /// </summary>
        private Rectangle returnConvertedRectangle(Image image, Rectangle originalRectangle)
        {
            return new Rectangle(
                (int)((double)originalRectangle.Left / 25.4 * image.HorizontalResolution),
                (int)((double)originalRectangle.Top / 25.4 * image.VerticalResolution),
                (int)((double)originalRectangle.Width / 25.4 * image.HorizontalResolution),
                (int)((double)originalRectangle.Height / 25.4 * image.VerticalResolution));
        }

        /// <summary>
        /// Builds a PDF with one page per image frame, each page sized to the frame's physical
        /// size. When isTextSearchable is set, it adds a hidden text layer placed from that page's
        /// hOCR file. Every page's '&lt;name&gt;-PageN.hocr' must already exist next to the source;
        /// a missing one throws and no PDF is saved. The document is removed from the engine after
        /// saving.
        /// </summary>
        private void MultiPageTiffToPDF(string fullFilePath, bool isTextSearchable, int resolution, string outputDirectoryPath)
        {
            try
            {

                string fileName = System.IO.Path.GetFileNameWithoutExtension(fullFilePath);
                string directory = System.IO.Path.GetDirectoryName(fullFilePath);
                string outputFilename =null;
                // With no output path the PDF goes beside the source with a .pdf extension.
                // Otherwise the argument is used as the complete output file name, not as a
                // folder.
                if (String.IsNullOrEmpty(outputDirectoryPath))
                {
                    outputFilename = directory + "\\" + fileName + ".pdf";
                }
                else
                {
                    outputFilename = outputDirectoryPath;
                }
                qp.NewDocument();
                Int32 numberPages = qp.GetImagePageCount(fullFilePath);
                // A count of zero is treated as one page, so a single image that reports no pages
                // still gives a one-page PDF.
                if (numberPages == 0)
                    numberPages = 1;
                for (Int32 currentPage = 1; currentPage <= numberPages; currentPage++)
                {
                    Page page = null;
                    if (isTextSearchable)
                    {
                        // This name matches what ExtractMultiplePages and PerformTesseractOcr
                        // produce together: page image '<name>-PageN<ext>' becomes
                        // '<name>-PageN.hocr' in the same folder, with N starting at 1.
                        string hocrFile = directory + "\\" + fileName + "-Page" + currentPage.ToString() + ".hocr";
                        if (File.Exists(hocrFile))
                            page = Parser.ParseHocrFile(hocrFile);
                        else
                            throw new Exception("hocr page "+currentPage.ToString()+"does not exist");
                    }
                    // The new document already has a first page to draw on, so a page is added
                    // only for the second and later frames.
                    if (currentPage != 1)
                        qp.NewPage();
                    // The frame is added as an image resource and selected, so the resolution and
                    // size queries below describe this frame.
                    Int32 imageIndex = qp.AddImageFromFile(fullFilePath, currentPage);
                    qp.SelectImage(imageIndex);
                    Int32 imageHorizontalResolution = qp.ImageHorizontalResolution();
                    Int32 imageVerticalResolution = qp.ImageVerticalResolution();
                    // A frame with no stored DPI is treated as 72 DPI, so its pixels map one to
                    // one onto PDF points.
                    if (imageHorizontalResolution == 0)
                        imageHorizontalResolution = 72;
                    if (imageVerticalResolution == 0)
                        imageVerticalResolution = 72;
                    // Convert the image size in pixels to inch at 72 DPI
                    double width = (double)qp.ImageWidth() / (double)imageHorizontalResolution * (double)72;
                    double height = (double)qp.ImageHeight() / (double)imageVerticalResolution * (double)72;
                    // Example: a 2550 x 3300 pixel frame at 300 DPI gives 612 x 792 points, a US
                    // Letter page, and the image is then drawn to fill that page exactly.
                    qp.SetPageDimensions(width, height);
                    qp.SetOrigin(1);
                    qp.DrawImage(0, 0, width, height);
                    // Reached only when isTextSearchable was set and the hOCR parse returned a
                    // page.
                    if (page != null)
                    {
                        // The words go into a new content stream of their own, which is attached
                        // to an optional content group and made visible below. This keeps them
                        // apart from the stream that drew the image.
                        Int32 layerIndex = qp.NewOptionalContentGroup("Layer 1");
                        qp.SelectPage(currentPage);
                        Int32 myContentStreamIndex = qp.NewContentStream();
                        qp.SelectContentStream(myContentStreamIndex);
                        foreach (var word in page.Words)
                        {
                            // Blank words and words with hOCR confidence of 70 or less are
                            // skipped, so uncertain words are not added to the text layer.
                            if (!String.IsNullOrWhiteSpace(word.Text) && word.Bbox.Confidence > 70)
                            {
                                // Both boxes are converted from hOCR pixels to points using the
                                // resolution the caller passed in.
                                var wordBoundingBox = BBox.ConvertBBoxToPoints(word.Bbox,resolution);
                                var lineBoundingBox = BBox.ConvertBBoxToPoints(word.LineBbox,resolution);
                                qp.SetOrigin(1);
                                // Text mode 3 is the PDF rendering mode that neither fills nor
                                // strokes, so the words can be searched and selected while the
                                // scanned image stays what is seen.
                                qp.SetTextMode(3);
                                // The font size is the whole line height, and the baseline sits
                                // two thirds of the way down the line box. For a 30-point line
                                // whose top is at 100, the word is drawn at 100 + 30 / 1.5 = 120.
                                qp.SetTextSize(lineBoundingBox.Height);
                                qp.DrawText(wordBoundingBox.Left, lineBoundingBox.Top + lineBoundingBox.Height/1.5 , word.Text);
                            }
                        }
                        qp.SetContentStreamOptional(layerIndex);
                        qp.SetOptionalContentGroupVisible(layerIndex, 1);
                    }
                }
                // The document is removed after saving, so repeated calls do not leave open
                // documents in the engine.
                qp.SaveToFile(outputFilename);
                qp.RemoveDocument(qp.SelectedDocument());
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Writes each page of a PDF to its own file in a fixed temp PDF folder under the common
        /// application data folder, named '&lt;name&gt;-N.pdf' with N from 1. Returns those paths
        /// in page order. A page count of zero is treated as one page.
        /// </summary>
        public List<string> PdfForSplitting(string fullFilePath)
        {
            try
            {
            List<string> files = new List<String>();
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                          "\\Contoso\\Callisto Managed Scan\\Temp\\PDF\\";
            string ext = ".pdf";
            
            string fileName = System.IO.Path.GetFileNameWithoutExtension(fullFilePath);
            string outputFile = path + fileName;
            string input = path + fileName + ext;
            // The source stays loaded and its index is kept so that every pass can copy pages from
            // it.
            qp.LoadFromFile(fullFilePath, null);
            Int32 originalDocumentIndex = qp.SelectedDocument();
            int pages = qp.PageCount();
            if (pages == 0)
                pages = 1;
            for (int count = 1; count <= pages; count++)
            {
                string output = outputFile + "-" + count + ext;
                // NewDocument makes the new document the selected one, which is why
                // SelectedDocument read just after it returns the single-page output document.
                qp.NewDocument();
                //Now we have two documents loaded. 
                //0 = doc1, 1 = doc2
                Int32 singlePageDocumentIndex = qp.SelectedDocument();
                //Copy a single page from doc1 to doc2
                qp.CopyPageRanges(originalDocumentIndex, count.ToString());
                // The copied page lands after the new document's starting page. Moving the last
                // page to position 1 and then deleting the last page leaves only the copied page.
                qp.SelectPage(qp.PageCount());
                qp.MovePage(1);
                qp.DeletePages(qp.PageCount(), 1);
                qp.SaveToFile(output);
                // Each single-page document is removed once saved, while the source document stays
                // available for the next copy.
                qp.RemoveDocument(qp.SelectedDocument());
                files.Add(output);
            }
            return files;
            }
            catch (Exception) {
                throw; }
        }




        /// <summary>
        /// Runs page-by-page Tesseract OCR on a multi-frame image and builds a searchable PDF at
        /// outputPath. Each frame is saved as its own page image, OCR writes that page's hOCR and
        /// deletes the image, and MultiPageTiffToPDF then assembles the PDF from the original file
        /// plus the hOCR files. Returns outputPath and the blank-page list. Any failure is rethrown
        /// wrapped, carrying the current message as its text.
        /// </summary>
        public object[] OcrDocument(string fullFilePath, string outputPath, OcrLanguage language, bool autoRotate, bool blankPageDetection, string MacAddress)
        {
            jobName = Path.GetFileNameWithoutExtension(outputPath);
            blankPageIndexList = new List<int>();
            message = "";
            try
            {

                using (gmseBitmap originalImage = new gmseBitmap(fullFilePath))
                {
                    // The source's vertical DPI is what MultiPageTiffToPDF later receives to
                    // convert hOCR boxes into points.
                    int imageHorizontalResolution = Convert.ToInt32(originalImage.VerticalResolution);
                    int frameCount = originalImage.GetFrameCount();
                    for (int index = 0; index < frameCount; index++)
                    {
                        // Each frame is extracted and released on its own, so only one page image
                        // is held at a time next to the open source.
                        using (gmseBitmap image = originalImage.ExtractFrame(index))
                        {
                            string newFile = null;
                            using (Bitmap localBitmap = new Bitmap(image.Width, image.Height))
                            {
                                using (Graphics graphic = Graphics.FromImage(localBitmap))
                                {
                                    // Writes '<name>-PageN<ext>' beside the source, with N being
                                    // index + 1, and returns the path that OCR needs next.
                                    newFile = ExtractMultiplePages(image, index, fullFilePath);
                                }

                            }
                            // OCR deletes the page image it is given and leaves
                            // '<name>-PageN.hocr', which MultiPageTiffToPDF later requires for
                            // this page.
                            PerformTesseractOcr(newFile, index);
                        }
                    }
                    // The PDF is built only after every frame has its hOCR file, because
                    // MultiPageTiffToPDF throws on the first one that is missing.
                    MultiPageTiffToPDF(fullFilePath,true,imageHorizontalResolution,outputPath);
                    object[] returnValue = { outputPath, blankPageIndexList };
                    return returnValue;
                }
            }

            catch (Exception ex)
            {
                // The wrapper's text is message, followed by a line break when message holds text,
                // and the real failure is kept as its InnerException.
                if (!string.IsNullOrEmpty(message))
                {
                    message += "\r\n";
                }
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Adds the page number when the page is reported blank. blankPageIndexList is null until
        /// OcrDocument has run once, so this must not be called before then.
        /// </summary>
        void ocr_PageCompleted(int pageNumber, bool textAvailable, bool imageAvailable, bool blankPage)
        {
            if (blankPage)
                blankPageIndexList.Add(pageNumber);
        }

        /// <summary>
        /// Recognises one image with a new English Tesseract engine whose data comes from a
        /// tessData folder relative to the working directory. Writes the hOCR to '&lt;image
        /// name&gt;.hocr' in the image's folder, deletes the image, and returns the plain text. Any
        /// failure is rethrown wrapped as 'Failure performing OCR'.
        /// </summary>
        public string PerformTesseractOcr(string filePath, int pageNumber)
        {
            try
            {
                string text = "";

                using (var engine = new Tesseract.TesseractEngine(@"./tessData", "eng", Tesseract.EngineMode.Default))
                {
                    using (var img = Tesseract.Pix.LoadFromFile(filePath))
                    {
                        using (var page = engine.Process(img))
                        {
                            text = page.GetText();
                            var hocrText = page.GetHOCRText(0);
                            var fileName = Path.GetFileNameWithoutExtension(filePath);
                            var directory = Path.GetDirectoryName(filePath);
                            var outputFile = directory + "\\" + fileName + ".hocr";
                            // StreamWriter replaces any existing hOCR file of the same name.
                            StreamWriter outFile = new StreamWriter(outputFile);
                            outFile.WriteLine(hocrText);
                            outFile.Close();
                        }
                    }
                }
                // The input image is removed after recognition, so callers must not need it
                // afterwards. In OcrAreas this removes each crop before the next zone writes the
                // same crop name again.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                        }
                return text;
            }
            catch (Exception ex)
            {
                throw new Exception("Failure performing OCR", ex);
            }
        }

        /// <summary>
        /// Copies one frame into a new bitmap and saves it TIFF-encoded as
        /// '&lt;name&gt;-Page&lt;frame+1&gt;&lt;original extension&gt;' beside the source,
        /// returning that path. The saved file always states 96 DPI, whatever the source's DPI. Any
        /// failure is rethrown wrapped, with a message about cropping.
        /// </summary>
        private string ExtractMultiplePages(gmseBitmap extractedFrame, int frame, string file)
        {
            try
            {
                string newFile = null;
                var totalFrames = extractedFrame.GetFrameCount();

                Rectangle rectangle = new Rectangle(0, 0, extractedFrame.Width, extractedFrame.Height);
                
                using (Bitmap localBitmap = new Bitmap(rectangle.Width, rectangle.Height))
                {
                    using (Graphics graphic = Graphics.FromImage(localBitmap))
                    {
                        // Drawing into a new Bitmap(width, height), which is 32bpp ARGB, gives
                        // Tesseract a full-colour copy whatever the frame's own pixel format.
                        graphic.DrawImage(extractedFrame.Image, rectangle);
                    }
                    ImageCodecInfo encoder = GetEncoderInfo("image/tiff");
                    System.Drawing.Imaging.Encoder encoderParameter = System.Drawing.Imaging.Encoder.Compression;
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    EncoderParameter encoderParameter2 = new EncoderParameter(encoderParameter, 2L);
                    encoderParameters.Param[0] = encoderParameter2;
                    newFile = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + "-Page" + (frame + 1).ToString() + Path.GetExtension(file);

                    localBitmap.SetResolution(96F, 96F);// or any other value

                    localBitmap.Save(newFile, encoder, encoderParameters);
                }
                return newFile;
            }
            catch (Exception ex)
            {
                throw new Exception("Error cropping image to OCR Zone", ex);
            }
        }


        /// <summary>
        /// Cuts a zone given in millimetres out of a frame and saves it TIFF-encoded as
        /// '&lt;name&gt;-crop&lt;ext&gt;' beside file, returning that path. Returns null when the
        /// zone does not overlap the page. Every call writes the same file name, so each crop must
        /// be used before the next call.
        /// </summary>
        private string CropImageToScanZone(gmseBitmap extractedFrame, Rectangle dimensions, string file)
        {
            try
            {
                string newFile = null;
                using (gmseBitmap image = new gmseBitmap(extractedFrame))
                {
                    Rectangle source = new Rectangle(0, 0, image.Width, image.Height);
                    // Clipping to the page keeps only the visible part of a zone that runs past
                    // the edge. Example at 200 DPI on a 1700-pixel-wide page: a zone from 200 mm,
                    // 40 mm wide, maps to x 1574 and width 314, and is clipped to width 126.
                    Rectangle place = Rectangle.Intersect(source, returnConvertedRectangle(image, dimensions));
                    // A zone lying wholly off the page intersects to an empty rectangle; then
                    // nothing is saved and null is returned.
                    if (!place.IsEmpty && place.Width > 0 && place.Height > 0)
                    {
                        Rectangle target = new Rectangle(0, 0, place.Width, place.Height);

                        using (Bitmap localBitmap = new Bitmap(place.Width, place.Height))
                        {
                            using (Graphics graphic = Graphics.FromImage(localBitmap))
                            {
                                // Copies only the clipped source area into the top-left of a
                                // bitmap exactly its size.
                                graphic.DrawImage(image.Image, target, place.X, place.Y, place.Width, place.Height, GraphicsUnit.Pixel);
                            }
                            ImageCodecInfo encoder = GetEncoderInfo("image/tiff");
                            System.Drawing.Imaging.Encoder encoderParameter = System.Drawing.Imaging.Encoder.Compression;
                            EncoderParameters encoderParameters = new EncoderParameters(1);
                            EncoderParameter encoderParameter2 = new EncoderParameter(encoderParameter, 2L);
                            encoderParameters.Param[0] = encoderParameter2;

                            newFile = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + "-crop" + Path.GetExtension(file);
                            // The crop is saved stating 96 DPI whatever the frame's resolution.
                            localBitmap.SetResolution(96F, 96F);// or any other value

                            localBitmap.Save(newFile, encoder, encoderParameters);
                        }

                    }
                }
                return newFile;
            }
            catch (Exception ex)
            {
                throw new Exception("Error cropping image to OCR Zone", ex);
            }
        }

        /// <summary>
        /// Runs zone OCR on every frame of every input file and returns one row per matching zone,
        /// holding the zone name, page number and recognised text. Inputs are copied into a fixed
        /// temp folder first, and crops and their hOCR files are written there too. At the end
        /// every file in that folder is deleted. Page numbers count across all files from zero, and
        /// each zone's Range decides which of them it covers.
        /// </summary>
        public DataTable OcrAreas(string[] files, OcrZoneScan[] scanParameters)
        {
            try
            {
                DataTable newTable = new DataTable();
                newTable.Columns.Add("RegionName");
                newTable.Columns.Add("PageNumber");
                newTable.Columns.Add("Text");
                int fileNumber = 0;
                List<string> newFiles = new List<string>();
                string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                              "\\Contoso\\Callisto Managed Scan\\Temp\\OcrAreas\\";
                // Inputs are copied to the temp folder first, replacing any file of that name
                // already there.
                foreach (string copyFile in files)
                {
                    string file = path + Path.GetFileName(copyFile);
                    File.Copy(copyFile, file, true);
                    newFiles.Add(file);
                }

                foreach (string file in newFiles)
                {
                    // Frames are read from the temp copy, so the crop and hOCR files land in the
                    // temp folder and are removed by the cleanup below.
                    using (gmseBitmap tiff = new gmseBitmap(file))
                    {
                        int frameCount = tiff.GetFrameCount();
                        for (int frame = 0; frame < frameCount; frame++)
                        {
                            for (int scanzone = 0; scanzone < scanParameters.Length; scanzone++)
                            {
                                // fileNumber is the zero-based page counter across all files: Even
                                // matches 0, 2, 4, Odd matches 1, 3, 5, First matches only 0, and
                                // All matches every page. Example: two 3-page files give pages 0
                                // to 5, so an Odd zone runs on the second page of the first file
                                // and on the first and third pages of the second.
                                if ((scanParameters[scanzone].Range == PageRange.All ||
                                     ((scanParameters[scanzone].Range == PageRange.Even) && (fileNumber == 0 || fileNumber % 2 == 0)) ||
                                     ((scanParameters[scanzone].Range == PageRange.Odd) && (fileNumber != 0 && fileNumber % 2 != 0)) ||
                                     ((scanParameters[scanzone].Range == PageRange.First) && fileNumber == 0)))
                                {
                                    string newFile = null;
                                    using (gmseBitmap image = tiff.ExtractFrame(frame))
                                    {
                                        newFile = CropImageToScanZone(image, scanParameters[scanzone].Dimensions, file);

                                    }

                                    // If the zone fell outside the page, newFile is null and the
                                    // zone is skipped.
                                    if (newFile == null)
                                        continue;
                                    // OCR deletes the crop file; its hOCR stays in the temp folder
                                    // until the final cleanup.
                                    var value = PerformTesseractOcr(newFile, frame);
                                    try
                                    {
                                        // PageNumber is stored as the running zero-based counter
                                        // in text form, not as the frame index within its file.
                                        newTable.Rows.Add(scanParameters[scanzone].ZoneName, fileNumber.ToString(), value);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception("Failed to add results to table", ex);
                                    }
                                }
                            }
                            // Incremented once per frame, after all zones, so the count carries on
                            // across file boundaries.
                            fileNumber++;
                        }

                    }
                }

                // Cleanup empties the whole temp folder, not only files this call made, and it
                // does not run when an exception escapes earlier.
                DirectoryInfo di = new DirectoryInfo(path);
                foreach (FileInfo fileToDelete in di.GetFiles())
                {
                    File.Delete(fileToDelete.FullName);
                }
                return newTable;
            }
            catch (Exception ex)
            {
                // message is not cleared on entry, so failure text builds up across calls until
                // another method resets it. The text is appended, logged with the stack trace and
                // any inner exception, and rethrown wrapped as 'Failed to OCR area'.
                if (!string.IsNullOrEmpty(message))
                {
                    message += Environment.NewLine;
                }
                message += ex.Message;
                if (ex.InnerException != null)
                {
                    LogFunctions.Log(macAddress, Source.Scanner, MessageType.Error, "ex: " + ex.Message + " stack:" + ex.StackTrace + " Inner: " + ex.InnerException);
                }
                else
                {
                    LogFunctions.Log(macAddress, Source.Scanner, MessageType.Error, "ex: " + ex.Message + "stack:" + ex.StackTrace);
                }
                throw new Exception("Failed to OCR area", ex);
            }
        }

        /// <summary>
        /// Reads barcodes from zones on every frame of every file and returns rows of page number,
        /// text, type code and zone name, with exact duplicate rows dropped. Each zone is the whole
        /// page or a millimetre rectangle, may be enhanced first, and is scanned in up to four
        /// orientations. The first error ends processing. Its text goes to message and is thrown as
        /// a new Exception after every bitmap is released, so partial results are not returned.
        /// </summary>
        public DataTable ParseBarcodes(string[] files, BarcodeZoneScan[] scanParameters)
        {
            message = null;
            // image1 holds the open file, image2 the 32bpp frame and later the enhanced image,
            // image3 the region to scan, and image4 each scan copy. The finally block disposes
            // whichever are still set when an error or cancel ends the loops.
            gmseBitmap image1 = null;
            gmseBitmap image2 = null;
            gmseBitmap image3 = null;
            gmseBitmap image4 = null;
            DataTable newTable = new DataTable();
            newTable.Columns.Add("PageNumber");
            newTable.Columns.Add("Text");
            newTable.Columns.Add("Type");
            newTable.Columns.Add("RegionName");

            try
            {
                gmseBarcodeInfoCollection infoCollection;
                gmseBarcodeReaderParameter parameter = new gmseBarcodeReaderParameter();
                // The imaging library license is set before any bitmap is opened or read.
                gmseLicense.License = "YOUR-GMSE-IMAGING-LICENSE";

                int fileNumber = 0;
                // The loop conditions check cancelled too, so a flag set before the call makes it
                // return an empty table.
                for (int tiffIndex = 0; tiffIndex < files.Length && !cancelled; tiffIndex++)
                {
                    string file = files[tiffIndex].ToString();
                    image1 = new gmseBitmap(file);
                    int frameCount = image1.GetFrameCount();
                    for (int index = 0; index < frameCount && !cancelled; index++)
                    {
                        for (int i = 0; i < scanParameters.Length; i++)
                        {
                            if ((scanParameters[i].Range == PageRange.All ||
                                 ((scanParameters[i].Range == PageRange.Even) && (fileNumber == 0 || fileNumber % 2 == 0)) ||
                                 ((scanParameters[i].Range == PageRange.Odd) && (fileNumber != 0 && fileNumber % 2 != 0)) ||
                                 ((scanParameters[i].Range == PageRange.First) && fileNumber == 0)))
                            {
                                // The type mask is rebuilt for each zone: BarcodeType.All sets -1,
                                // so every bit is on; otherwise each requested type ORs in the
                                // reader's own enum value for it.
                                parameter.BarcodeType = 0;
                                if (scanParameters[i].BarcodeTypes == BarcodeType.All)
                                {
                                    parameter.BarcodeType = -1;
                                }
                                else
                                {
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Code39) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Code39);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Code11) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Code11);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Code93) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Code93);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Code128) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Code128);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Ean8) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Ean8);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.Ean13) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.Ean13);
                                    if ((scanParameters[i].BarcodeTypes & BarcodeType.I2of5) != 0)
                                        parameter.BarcodeType = (short)(parameter.BarcodeType | (short)gmseBarcodeType.I2of5);

                                }
                                // These reader settings are the same for every zone; only the type
                                // mask changes between zones.
                                parameter.IgnoreCheckSum = 1;
                                parameter.ReadMode = gmseBarcodeReadMode.Performance;
                                // The frame is copied and converted to 32bpp ARGB before the zone
                                // is taken from it.
                                image2 = new gmseBitmap(image1.ExtractFrame(index));
                                image2.ChangePixelFormat(System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                                image2.SelectActiveFrame(index);
                                // A whole-page zone scans the full frame. Otherwise the millimetre
                                // rectangle is converted at the frame's DPI and copied out only
                                // when it overlaps the frame; when it does not, image3 stays null
                                // and the zone is skipped.
                                if (scanParameters[i].WholePage)
                                {
                                    image3 = image2.ExtractFrame(index);
                                }
                                else
                                {
                                    image4 = image2.ExtractFrame(index);
                                    Rectangle convertedDimensions = returnConvertedRectangle(image4, scanParameters[i].Dimensions);
                                    if (convertedDimensions.IntersectsWith(new Rectangle(0, 0, image4.Width, image4.Height)))
                                    {
                                        image3 = image4.CopyRectangle(convertedDimensions);
                                    }
                                    image4.Dispose();
                                    image4 = null;
                                }
                                image2.Dispose();
                                image2 = null;
                                if (image3 != null)
                                {
                                    // With enhancements, image2 receives the enhanced result and
                                    // image3 is released and set to null. The scans below read
                                    // image2 whenever image3 is null, so exactly one of the two is
                                    // the image being read.
                                    if (scanParameters[i].Enhancements != ImageEnhancement.None)
                                    {
                                        image2 = this.EnhanceImage(image3, scanParameters[i].Enhancements);
                                        image3.Dispose();
                                        image3 = null;
                                    }
                                    // Each enabled direction reads its own copy, rotated by 0,
                                    // 180, 90 or 270 degrees, and disposes it straight after. A
                                    // barcode found in several directions is added only once,
                                    // because addBarcode skips a row identical to an existing one.
                                    if ((scanParameters[i].BarcodeScanDirection & ScanDirection.LeftToRight) != 0 && !cancelled)
                                    {
                                        if (image3 == null)
                                        {
                                            image4 = new gmseBitmap(image2.Image, 1);
                                        }
                                        else
                                        {
                                            image4 = new gmseBitmap(image3.Image, 1);
                                        }
                                        infoCollection = image4.ReadBarcodes(parameter);
                                        foreach (gmseBarcodeInfo info in infoCollection)
                                        {
                                            // Values follow the table's column order, page, text,
                                            // type code and zone, and the type code comes from
                                            // gmseBarcodeTypeConvert.
                                            addBarcode(newTable,new object[] { fileNumber, info.Text, gmseBarcodeTypeConvert(info.BarcodeType), scanParameters[i].ZoneName });
                                        }
                                        image4.Dispose();
                                        image4 = null;
                                    }
                                    if ((scanParameters[i].BarcodeScanDirection & ScanDirection.RightToLeft) != 0 && !cancelled)
                                    {
                                        if (image3 == null)
                                        {
                                            image4 = new gmseBitmap(image2.Image, 1);
                                        }
                                        else
                                        {
                                            image4 = new gmseBitmap(image3.Image, 1);
                                        }
                                        image4.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                        infoCollection = image4.ReadBarcodes(parameter);
                                        foreach (gmseBarcodeInfo info in infoCollection)
                                        {
                                            addBarcode(newTable, new object[] { fileNumber, info.Text, gmseBarcodeTypeConvert(info.BarcodeType), scanParameters[i].ZoneName });
                                        }
                                        image4.Dispose();
                                        image4 = null;
                                    }
                                    if ((scanParameters[i].BarcodeScanDirection & ScanDirection.TopToBottom) != 0 && !cancelled)
                                    {
                                        if (image3 == null)
                                        {
                                            image4 = new gmseBitmap(image2.Image, 1);
                                        }
                                        else
                                        {
                                            image4 = new gmseBitmap(image3.Image, 1);
                                        }
                                        image4.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        infoCollection = image4.ReadBarcodes(parameter);
                                        foreach (gmseBarcodeInfo info in infoCollection)
                                        {
                                            addBarcode(newTable, new object[] { fileNumber, info.Text, gmseBarcodeTypeConvert(info.BarcodeType), scanParameters[i].ZoneName});
                                        }
                                        image4.Dispose();
                                        image4 = null;
                                    }
                                    if ((scanParameters[i].BarcodeScanDirection & ScanDirection.BottomToTop) != 0 && !cancelled)
                                    {
                                        if (image3 == null)
                                        {
                                            image4 = new gmseBitmap(image2.Image, 1);
                                        }
                                        else
                                        {
                                            image4 = new gmseBitmap(image3.Image, 1);
                                        }
                                        image4.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                        infoCollection = image4.ReadBarcodes(parameter);
                                        foreach (gmseBarcodeInfo info in infoCollection)
                                        {
                                            addBarcode(newTable, new object[] { fileNumber, info.Text, gmseBarcodeTypeConvert(info.BarcodeType), scanParameters[i].ZoneName });
                                        }
                                        image4.Dispose();
                                        image4 = null;
                                    }

                                    // Both working images are released at the end of each zone, so
                                    // the next zone starts from a fresh frame copy.
                                    if (image3 != null)
                                    {
                                        image3.Dispose();
                                        image3 = null;
                                    }
                                    if (image2 != null)
                                    {
                                        image2.Dispose();
                                        image2 = null;
                                    }
                                }
                            }
                        }
                        // fileNumber counts frames across all files from zero, the same page rule
                        // that OcrAreas uses.
                        fileNumber++;
                        if (cancelled)
                        {
                            // Pushing both indexes past their ends leaves the frame loop and the
                            // file loop at once when cancelled.
                            index = frameCount + 1;
                            tiffIndex = files.Length;
                        }
                    } //end of frame loop
                    image1.Dispose();
                    image1 = null;
                } //end of file loop
            }
            catch (Exception ex)
            {
                // Only the text is kept; after cleanup it is thrown as a new Exception with no
                // inner exception.
                message = ex.Message;
            }
            finally
            {
                if (image1 != null)
                {
                    image1.Dispose();
                    image1 = null;
                }
                if (image2 != null)
                {
                    image2.Dispose();
                    image2 = null;
                }
                if (image3 != null)
                {
                    image3.Dispose();
                    image3 = null;
                }
                if (image4 != null)
                {
                    image4.Dispose();
                    image4 = null;
                }
            }


            if (!string.IsNullOrEmpty(message))
                throw new Exception(message);
            return newTable;

        }

        /// <summary>
        /// Rescales every frame of each file onto a white page of the chosen paper size at the
        /// frame's own DPI and replaces the file in place. Files with a .tif or .tiff extension are
        /// rewritten as multi-frame TIFF. Any other file is written as JPEG, and only its first
        /// frame is kept. The original pixel format and DPI are restored before saving, and 1-bit
        /// images are thresholded again. An unlisted page size leaves files untouched and throws
        /// nothing.
        /// </summary>
        public void ResizeImages(string[] files, PageSize newSize, bool allowEnlarging, bool maintainAspectRatio, bool landscape)
        {
            message = null;
            int newWidth = 0;
            int newHeight = 0;
            int tempWidth;

            // Sizes are in millimetres, portrait, width first: Letter is 216 x 280 and A4 is 210 x
            // 297.
            if (newSize == PageSize.Letter)
            {
                newWidth = 216;
                newHeight = 280;
            }
            else if (newSize == PageSize.Legal)
            {
                newWidth = 216;
                newHeight = 356;
            }
            else if (newSize == PageSize.Ledger)
            {
                newWidth = 432;
                newHeight = 280;
            }
            else if (newSize == PageSize.A5)
            {
                newWidth = 148;
                newHeight = 210;
            }
            else if (newSize == PageSize.B5)
            {
                newWidth = 176;
                newHeight = 250;
            }
            else if (newSize == PageSize.A4)
            {
                newWidth = 210;
                newHeight = 297;
            }
            else if (newSize == PageSize.B4)
            {
                newWidth = 250;
                newHeight = 353;
            }
            else if (newSize == PageSize.A3)
            {
                newWidth = 297;
                newHeight = 420;
            }
            // Landscape swaps width and height, so A4 becomes 297 x 210.
            if (landscape)
            {
                tempWidth = newHeight;
                newHeight = newWidth;
                newWidth = tempWidth;
            }
            gmseBitmap image = null;
            gmseBitmap newImage = null;
            gmseBitmap destination = null;
            gmseBitmap destinationBW = null;
            Bitmap localBitmap = null;
            Graphics localGraphic = null;

            // A size not listed above leaves both values at zero, so the whole body is skipped
            // without setting message.
            if (newWidth != 0 && newHeight != 0)
            {
                try
                {
                    ImageCodecInfo info = null;
                    string file = "";
                    for (int index = 0; index < files.Length && !cancelled; index++)
                    {
                        file = files[index].ToString();
                        string directory = Path.GetDirectoryName(file);
                        string filename = Path.GetFileName(file);
                        string fileWithoutExtension = Path.GetFileNameWithoutExtension(file);
                        string extension = Path.GetExtension(file);
                        image = new gmseBitmap(file);

                        ImageFormat format;
                        // Only the extension chooses the encoder: .tif or .tiff means TIFF, and
                        // every other extension means JPEG.
                        if (extension.EndsWith("tif", StringComparison.CurrentCultureIgnoreCase) ||
                            extension.EndsWith("tiff", StringComparison.CurrentCultureIgnoreCase))
                        {
                            info = GetEncoderInfo("image/tiff");
                            format = ImageFormat.Tiff;

                        }
                        else
                        {
                            info = GetEncoderInfo("image/jpeg");
                            format = ImageFormat.Jpeg;
                        }

                        int frameCount = image.GetFrameCount();
                        PixelFormat originalPixelFormat = image.PixelFormat;
                        float originalVerticalResolution = image.VerticalResolution;
                        float originalHorizontalResolution = image.HorizontalResolution;
                        for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
                        {
                            destination = image.ExtractFrame(frameIndex);
                            // Physical size in millimetres, truncated. Example: a 1700 x 2200
                            // frame at 200 DPI is 215 x 279 mm.
                            int imageWidthInMM = (int)((double)destination.Width / destination.HorizontalResolution * 25.4);
                            int imageHeightInMM = (int)((double)destination.Height / destination.VerticalResolution * 25.4); ;
                            // Target page in pixels at the same DPI. Letter at 200 DPI gives 216 /
                            // 25.4 * 200 = 1700 by 280 / 25.4 * 200 = 2204 pixels.
                            int newWidthInPixels = (int)((double)newWidth / 25.4 * destination.HorizontalResolution);
                            int newHeightInPixels = (int)((double)newHeight / 25.4 * destination.VerticalResolution);

                            localBitmap = new Bitmap(newWidthInPixels, newHeightInPixels);
                            localGraphic = Graphics.FromImage(localBitmap);
                            // The page starts white, so any area the image does not cover stays
                            // white.
                            localGraphic.FillRectangle(Brushes.White, 0, 0, newWidthInPixels, newHeightInPixels);
                            
                            // An image smaller than the page in both millimetre dimensions is kept
                            // at its pixel size in the top-left corner unless enlarging is
                            // allowed. The 215 x 279 mm example above, put onto Letter, takes this
                            // branch.
                            if ((imageWidthInMM < newWidth) && (imageHeightInMM < newHeight) && !allowEnlarging)
                            {
                                localGraphic.DrawImage(destination.Image, 0, 0, destination.Width, destination.Height);
                                destination.Dispose();
                                destination = null;
                                destination = new gmseBitmap(localBitmap, 1);
                            }
                            else
                            {
                                if (maintainAspectRatio)
                                {
                                    float widthRatio = 0F;
                                    float heightRatio = 0F;
                                    float ratio = 0F;
                                    // The smaller of the two ratios keeps the whole image inside
                                    // the page. Example: 2000 x 3000 pixels onto 1700 x 2204 gives
                                    // ratios 0.85 and about 0.7347, so the image is drawn at about
                                    // 1469 x 2204, anchored top-left.
                                    heightRatio = (float)newHeightInPixels / (float)destination.Height;
                                    widthRatio = (float)newWidthInPixels / (float)destination.Width;
                                    if (heightRatio < widthRatio)
                                        ratio = heightRatio;
                                    else
                                        ratio = widthRatio;
                                    int width = (int)(destination.Width * ratio);
                                    int height = (int)(destination.Height * ratio);

                                    localGraphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                    localGraphic.DrawImage(destination.Image, 0, 0, width, height);
                                    destination.Dispose();
                                    destination = null;
                                    destination = new gmseBitmap(localBitmap, 1);
                                }
                                else
                                {
                                    // Without keeping the aspect ratio, the image is stretched to
                                    // fill the page exactly in both directions.
                                    localGraphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                    localGraphic.DrawImage(destination.Image, 0, 0, newWidthInPixels, newHeightInPixels);
                                    destination.Dispose();
                                    destination = null;
                                    destination = new gmseBitmap(localBitmap, 1);
                                }
                            }
                            //Dispose of bitmaps and bitmaps for added bitmaps
                            localBitmap.Dispose();
                            localBitmap = null;
                            localGraphic.Dispose();
                            localGraphic = null;

                            // Formats other than 1-bit are converted back directly; a 1-bit
                            // original is thresholded by hand below instead.
                            if (originalPixelFormat != PixelFormat.Format1bppIndexed)
                            {
                                destination.ChangePixelFormat(originalPixelFormat);
                            }
                            else // Convert the image back to 1 bit per pixel
                            {
                                if (destination.PixelFormat != PixelFormat.Format1bppIndexed)
                                {
                                    // The loop reads the source as 4 bytes per pixel, with blue,
                                    // green and red at offsets 0, 1 and 2 of each pixel.
                                    BitmapData srcData = destination.Image.LockBits(
                                        new Rectangle(0, 0, destination.Image.Width, destination.Image.Height),
                                        ImageLockMode.ReadOnly, destination.Image.PixelFormat);
                                    localBitmap = new Bitmap(destination.Image.Width, destination.Image.Height, PixelFormat.Format1bppIndexed);
                                    // 1bpp = 2 colors
                                    BitmapData destData = localBitmap.LockBits(new Rectangle(0, 0, localBitmap.Width, localBitmap.Height),
                                        ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

                                    for (int y = 0; y < destination.Image.Height; y++)
                                    {
                                        for (int x = 0; x < destination.Image.Width; x++)
                                        {
                                            // WARNING: this code assumes that the source bitmap is 32bppArgb. If you don't know what
                                            // you're doing use Graphics and let .Net convert automatically. (or adjust the code).
                                            int loc = (y * srcData.Stride) + (x * 4); // or (4 * 24 + 7) / 8 for 24bpp
                                            // Pixels with brightness above 0.5 get their bit set
                                            // in the 1-bit output; darker pixels keep the bit the
                                            // new bitmap was allocated with.
                                            if (Color.FromArgb(
                                                   Marshal.ReadByte(srcData.Scan0, loc + 2),
                                                   Marshal.ReadByte(srcData.Scan0, loc + 1),
                                                   Marshal.ReadByte(srcData.Scan0, loc)
                                                   ).GetBrightness() > 0.5F)
                                                SetIndexedPixel(x, y, destData, true);
                                        }
                                    }

                                    // Both bitmaps are unlocked before the 1-bit result replaces
                                    // destination and the temporary bitmap is released.
                                    localBitmap.UnlockBits(destData);
                                    destination.Image.UnlockBits(srcData);
                                    destination.Dispose();
                                    destination = null;
                                    destination = new gmseBitmap(localBitmap, 1);
                                    localBitmap.Dispose();
                                    localBitmap = null;
                                }
                            }

                            // The original DPI is written back, so the file keeps its stated
                            // resolution while its pixel size now matches the new page.
                            destination.SetResolution(originalHorizontalResolution, originalVerticalResolution);
                            if (!cancelled)
                            {
                                EncoderParameters parms = null;
                                // The first frame opens the output. For TIFF, a copy is saved with
                                // the MultiFrame flag so later frames can be appended to it; for
                                // JPEG, the frame is saved as a single image.
                                if (frameIndex == 0)
                                {
                                        if (format == ImageFormat.Tiff)
                                        {
                                            parms = new EncoderParameters(2);
                                            parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                                            if (destination.PixelFormat == PixelFormat.Format1bppIndexed)
                                                parms.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionNone);
                                            else
                                                parms.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionNone);
                                            newImage = new gmseBitmap(destination);
                                            // The working file is the full file name with 'temper'
                                            // added, such as scan.tiftemper, so it sits beside the
                                            // original until the swap at the end.
                                            newImage.Save(directory + "\\" + filename + "temper", info, parms);
                                        }
                                        else
                                        {
                                            parms = new EncoderParameters(1);
                                            parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (byte)100);
                                            destination.Save(directory + "\\" + filename + "temper", info, parms);
                                        }
                                }
                                else
                                {
                                    // A JPEG holds one frame, so later frames are resized but not
                                    // written.
                                    if (format == ImageFormat.Jpeg)
                                    {
                                    }
                                    else
                                    {
                                        parms = new EncoderParameters(1);
                                        parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                                        // Later TIFF frames are appended as new pages to the file
                                        // that newImage opened.
                                        newImage.SaveAdd(destination, parms);
                                    }
                                }
                            }
                            destination.Dispose();
                            destination = null;
                            if (cancelled)
                            {
                                // Pushing both indexes past their ends leaves the frame loop and
                                // the file loop at once when cancelled.
                                frameIndex = frameCount;
                                index = files.Length;
                            }
                        }

                        // The Flush save flag closes the multi-frame TIFF so that the appended
                        // pages are finished on disk before newImage is released.
                        if (newImage != null)
                        {
                            EncoderParameters parms = new EncoderParameters(1);
                            parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                            newImage.SaveAdd(parms);
                            newImage.Dispose();
                            newImage = null;
                        }

                        image.Dispose();
                        image = null;
                        // The original is deleted and the temp file renamed to the original name
                        // only when the run was not cancelled. A cancelled run can leave the
                        // 'temper' file beside the untouched original.
                        if (!cancelled)
                        {
                            // With a debugger attached and the file under the service's process
                            // temp folder, execution pauses here before the original is deleted.
                            if (Debugger.IsAttached && file.StartsWith("C:\\Program Files\\Contoso\\Callisto Managed Scan\\Services\\Process\\temp"))
                            {
                                Debugger.Break();
                            }
                            File.Delete(file);
                            File.Move(directory + "\\" + filename + "temper", directory + "\\" + fileWithoutExtension + extension);

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure stops the batch. Files already finished stay replaced, and the
                    // message is rethrown once cleanup is done.
                    message = ex.Message;
                }
                finally
                {
                    if (localGraphic != null)
                    {
                        localGraphic.Dispose();
                        localGraphic = null;
                    }
                    if (localBitmap != null)
                    {
                        localBitmap.Dispose();
                        localBitmap = null;
                    }
                    if (destination != null)
                    {
                        destination.Dispose();
                        destination = null;
                    }
                    if (image != null)
                    {
                        image.Dispose();
                        image = null;
                    }
                    if (newImage != null)
                    {
                        newImage.Dispose();
                        newImage = null;
                    }
                    if (destinationBW != null)
                    {
                        destinationBW.Dispose();
                        destinationBW = null;
                    }
                }


            }
            if (!string.IsNullOrEmpty(message))
                throw new Exception(message);
        }

        /// <summary>
        /// Sets or clears one pixel in locked 1bpp data. Eight pixels share a byte, with the
        /// leftmost in the highest bit: for x = 10 the byte is y * stride + 1 and the mask is 0x80
        /// &gt;&gt; 2 = 0x20. Reading, changing and writing back the byte leaves the other seven
        /// pixels as they were.
        /// </summary>
        private void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            int index = y * bmd.Stride + (x >> 3);
            byte p = Marshal.ReadByte(bmd.Scan0, index);
            byte mask = (byte)(0x80 >> (x & 0x7));
            if (pixel)
                p |= mask;
            else
                p &= (byte)(mask ^ 0xff);
            Marshal.WriteByte(bmd.Scan0, index, p);
        }

        /// <summary>
        /// Applies the selected enhancements in a fixed order, deskew, despeckle, auto-crop,
        /// sharpen, smooth, edge detect, invert, to a working bitmap built from image, and returns
        /// it for the caller to dispose. Each step is skipped once cancelled is set. A failure is
        /// logged as a warning rather than thrown, and the working bitmap is returned as it stands
        /// at that moment.
        /// </summary>
        public gmseBitmap EnhanceImage(gmseBitmap image, ImageEnhancement enhancements)
        {
            gmseBitmap returnImage = new gmseBitmap(image);
            try
            {

                gmseBitmap destination;
                gmseBitmap destinationBW = null;


                if ((enhancements & ImageEnhancement.Deskew) != 0 && !cancelled)
                {
                    double skewAngle;
                    // The skew angle is always measured on a 1-bit copy resampled at 100 by 100. A
                    // 1-bit image is rotated directly by the library, while any other format is
                    // rotated through GDI+ onto a white 32bpp canvas.
                    if (returnImage.PixelFormat == PixelFormat.Format1bppIndexed)
                    {
                        using (gmseBitmap deskewBitmap = new gmseBitmap(returnImage))
                        {
                            deskewBitmap.Resample(100, 100);
                            skewAngle = deskewBitmap.GetDeskewAngle();
                        }
                        // An angle of zero means the image is left unrotated.
                        if (skewAngle != 0)
                        {
                            destination = returnImage.Rotate(skewAngle);
                            returnImage.Dispose();
                            returnImage = null;
                            returnImage = new gmseBitmap(destination);
                            destination.Dispose();
                            destination = null;
                        }
                    }
                    else
                    {
                        // The imaging license is set again before the 1-bit conversion used for
                        // measuring the angle.
                        gmseLicense.License = "YOUR-GMSE-IMAGING-LICENSE";
                        using (gmseBitmap bitmap = new gmseBitmap(returnImage))
                        {
                            destinationBW = bitmap.ConvertTo1bbpIndexed();
                            destinationBW.Resample(100, 100);
                            skewAngle = destinationBW.GetDeskewAngle();
                        }
                        destinationBW.Dispose();
                        destinationBW = null;
                        if (skewAngle != 0)
                        {                        
                            using (Bitmap temp = new Bitmap(returnImage.Width, returnImage.Height, PixelFormat.Format32bppArgb))
                            {
                                temp.SetResolution(returnImage.HorizontalResolution, returnImage.VerticalResolution);
                                using (Graphics destinationGraphic = Graphics.FromImage(temp))
                                {
                                    destinationGraphic.FillRectangle(Brushes.White, 0, 0, temp.Width, temp.Height);
                                    // RotateTransform turns about the canvas origin, its top-left
                                    // corner, and the canvas keeps the original size. Corners that
                                    // rotate out are cut off, and uncovered areas stay white.
                                    destinationGraphic.RotateTransform((float)skewAngle);
                                    destinationGraphic.DrawImage(returnImage.Image, 0, 0);
                                    destinationBW = new gmseBitmap((Bitmap)temp, 1);
                                }
                            }
                            returnImage.Dispose();
                            returnImage = null;
                            returnImage = new gmseBitmap(destinationBW);
                            destinationBW.Dispose();
                            destinationBW = null;
                        }
                    }
                }
                if ((enhancements & ImageEnhancement.Despeckle) != 0 && !cancelled)
                {
                    // Despeckle and AutoCrop both start from a 1-bit conversion, so after either
                    // step the image has whatever format DotRemoval or Autocrop returns, not the
                    // input's.
                    destinationBW = returnImage.ConvertTo1bbpIndexed();
                    returnImage.Dispose();
                    returnImage = null;
                    returnImage = destinationBW.DotRemoval();
                    destinationBW.Dispose();
                    destinationBW = null;
                }
                if ((enhancements & ImageEnhancement.AutoCrop) != 0 && !cancelled)
                {
                    destinationBW = returnImage.ConvertTo1bbpIndexed();
                    returnImage.Dispose();
                    returnImage = null;
                    returnImage = destinationBW.Autocrop();
                    destinationBW.Dispose();
                    destinationBW = null;
                }
                if ((enhancements & ImageEnhancement.Sharpen) != 0 && !cancelled)
                {
                    // Sharpen, Smooth and EdgeDetect each run on a 32bpp ARGB copy, and the
                    // working image is replaced by the filter's result.
                    using (gmseBitmap bitmap = new gmseBitmap(returnImage))
                    {
                        returnImage.Dispose();
                        returnImage = null;
                        bitmap.ChangePixelFormat(PixelFormat.Format32bppArgb);
                        returnImage = bitmap.Sharpen();
                    }
                }
                if ((enhancements & ImageEnhancement.Smooth) != 0 && !cancelled)
                {
                    using (gmseBitmap bitmap = new gmseBitmap(returnImage))
                    {
                        returnImage.Dispose();
                        returnImage = null;
                        bitmap.ChangePixelFormat(PixelFormat.Format32bppArgb);
                        returnImage = bitmap.Smooth();
                    }
                }
                if ((enhancements & ImageEnhancement.EdgeDetect) != 0 && !cancelled)
                {
                    using (gmseBitmap bitmap = new gmseBitmap(returnImage))
                    {
                        returnImage.Dispose();
                        returnImage = null;
                        bitmap.ChangePixelFormat(PixelFormat.Format32bppArgb);
                        returnImage = bitmap.EdgeDetect();
                    }
                }
                if ((enhancements & ImageEnhancement.Invert) != 0 && !cancelled)
                {
                    using (gmseBitmap bitmap = new gmseBitmap(returnImage))
                    {
                        returnImage.Dispose();
                        returnImage = null;
                        returnImage = bitmap.Invert();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are logged at warning level and the method carries on to return the
                // current working image.
                LoggingUtilities.LogFunctions.Log(macAddress, Source.Scanner, MessageType.Warning, "ex3: " + ex.Message);
            }

            return returnImage;
        }

        /// <summary>
        /// Runs EnhanceImage on every frame of each file and rewrites the file in place, using the
        /// same temp-file, frame-append and rename scheme as ResizeImages. Each frame is converted
        /// to 32bpp ARGB before enhancing and back to the file's original pixel format afterwards,
        /// and the original DPI is restored. A failure stops the batch and is rethrown after
        /// cleanup.
        /// </summary>
        public void EnhanceImages(string[] files, ImageEnhancement enhancements)
        {
            message = null;
            gmseBitmap image = null;
            gmseBitmap newImage = null;
            gmseBitmap destination = null;
            gmseBitmap destinationBW = null;

            try
            {
                gmseLicense.License = "YOUR-GMSE-IMAGING-LICENSE";

                ImageCodecInfo info = null;

                for (int index = 0; index < files.Length && !cancelled; index++)
                {
                    string file = files[index].ToString();
                    string directory = Path.GetDirectoryName(file);
                    string filename = Path.GetFileName(file);
                    string fileWithoutExtension = Path.GetFileNameWithoutExtension(file);
                    string extension = Path.GetExtension(file);
                    image = new gmseBitmap(file);

                    ImageFormat format;
                    if (extension.EndsWith("tif", StringComparison.CurrentCultureIgnoreCase) ||
                        extension.EndsWith("tiff", StringComparison.CurrentCultureIgnoreCase))
                    {
                        info = GetEncoderInfo("image/tiff");
                        format = ImageFormat.Tiff;

                    }
                    else
                    {
                        info = GetEncoderInfo("image/jpeg");
                        format = ImageFormat.Jpeg;
                    }

                    int frameCount = image.GetFrameCount();
                    PixelFormat originalPixelFormat = image.PixelFormat;
                    float originalVerticalResolution = image.VerticalResolution;
                    float originalHorizontalResolution = image.HorizontalResolution;
                    for (int frameIndex = 0; frameIndex < frameCount; frameIndex++)
                    {
                        destination = image.ExtractFrame(frameIndex);
                        // The check uses the file's pixel format, so every frame is converted when
                        // the file itself is not 32bpp ARGB.
                        if (image.PixelFormat != PixelFormat.Format32bppArgb && !cancelled)
                        {
                            destination.ChangePixelFormat(PixelFormat.Format32bppArgb);
                        }
                        // The enhanced bitmap is copied into destination and then released, so
                        // from here on only destination holds the frame.
                        newImage = EnhanceImage(destination, enhancements);
                        destination.Dispose();
                        destination = null;
                        destination = new gmseBitmap(newImage);

                        //Dispose of bitmaps and bitmaps for added bitmaps
                        newImage.Dispose();
                        newImage = null;

                        // Restoring the original format undoes the 1-bit conversion of despeckle
                        // or auto-crop for colour files, and turns 32bpp results back into 1-bit
                        // for 1-bit files.
                        if ((int)destination.PixelFormat != (int)originalPixelFormat && !cancelled)
                        {
                            destination.ChangePixelFormat(originalPixelFormat);
                        }

                        if (!cancelled)
                        {

                            EncoderParameters parms = null;

                            destination.SetResolution(originalHorizontalResolution, originalVerticalResolution);
                            if (frameIndex == 0)
                            {
                                // For TIFF, the first frame opens a multi-frame file through
                                // destinationBW, and later frames are appended to it. 1-bit
                                // originals are saved with CCITT4 compression and others
                                // uncompressed. A JPEG gets only its first frame.
                                if (format == ImageFormat.Tiff)
                                {
                                    parms = new EncoderParameters(2);
                                    parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                                    if (originalPixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                                        //using G4 tiff for black and white images is the best compression ratio
                                        parms.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
                                    else
                                        parms.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionNone);
                                    destinationBW = new gmseBitmap(destination);
                                    destinationBW.Save(directory + "\\" + filename + "temper", info, parms);
                                }
                                else
                                {
                                    parms = new EncoderParameters(1);
                                    parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (byte)100);
                                    destination.Save(directory + "\\" + filename + "temper", info, parms);
                                }
                            }
                            else
                            {
                                if (format == ImageFormat.Jpeg)
                                {
                                }
                                else
                                {
                                    parms = new EncoderParameters(1);
                                    parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                                    // Later TIFF frames are appended as new pages to the file that
                                    // destinationBW opened.
                                    destinationBW.SaveAdd(destination, parms);
                                }
                            }
                        }
                        destination.Dispose();
                        destination = null;
                        if (cancelled)
                        {
                            // Pushing both indexes past their ends leaves the frame loop and the
                            // file loop at once when cancelled.
                            frameIndex = frameCount;
                            index = files.Length;
                        }
                    }

                    // The Flush save flag closes the multi-frame TIFF before destinationBW is
                    // released.
                    if (destinationBW != null)
                    {
                        EncoderParameters parms = new EncoderParameters(1);
                        parms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                        destinationBW.SaveAdd(parms);
                        destinationBW.Dispose();
                        destinationBW = null;
                    }

                    image.Dispose();
                    image = null;
                    if (!cancelled)
                    {
                        File.Delete(file);
                        File.Move(directory + "\\" + filename + "temper", directory + "\\" + fileWithoutExtension + extension);
                    }
                }



            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                    destination = null;
                }
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
                if (newImage != null)
                {
                    newImage.Dispose();
                    newImage = null;
                }
                if (destinationBW != null)
                {
                    destinationBW.Dispose();
                    destinationBW = null;
                }

            }
            // message is reset to null on entry, so any caught failure, even one with empty text,
            // is thrown here.
            if (message != null)
            {
                throw new Exception(message);
            }
        }

    }
}
