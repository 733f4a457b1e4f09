// Stand-in for FastReport's PDF export: writes the prepared pages through iTextSharp. Text is set in
// the standard Helvetica fonts (Font="Arial, 12pt, style=Bold" picks the size and weight); barcodes
// (Code39, Code128) are drawn as bars stretched over the object's box, without their text line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace FastReport.Export.Pdf
{
    public class PDFExport
    {
        internal void Export(List<PreparedPage> pages, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                Document document = new Document();
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                foreach (PreparedPage page in pages)
                {
                    document.SetPageSize(new Rectangle(page.Width, page.Height));
                    if (document.IsOpen())
                        document.NewPage();
                    else
                        document.Open();
                    writer.PageEmpty = false;
                    PdfContentByte content = writer.DirectContent;
                    foreach (PreparedObject obj in page.Objects)
                    {
                        float bottom = page.Height - obj.Top - obj.Height;
                        if (obj.Barcode == null)
                            DrawText(content, obj, bottom);
                        else
                            DrawBarcode(content, obj, bottom);
                    }
                }
                document.Close();
            }
        }

        private static void DrawText(PdfContentByte content, PreparedObject obj, float bottom)
        {
            string[] parts = obj.Font.Split(',');
            float size = float.Parse(parts[1].Trim().Replace("pt", ""), CultureInfo.InvariantCulture);
            bool bold = obj.Font.Contains("Bold");
            // Uses CP1252 and does not embed the font, so characters outside that code page are
            // lost, where FastReport embeds the report's TrueType font.
            BaseFont baseFont = BaseFont.CreateFont(bold ? BaseFont.HELVETICA_BOLD : BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
            int alignment = obj.HorzAlign == "Center" ? Element.ALIGN_CENTER : obj.HorzAlign == "Right" ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;

            ColumnText column = new ColumnText(content);
            column.SetSimpleColumn(new Phrase(obj.Text, new Font(baseFont, size)), obj.Left, bottom, obj.Left + obj.Width, bottom + obj.Height, size * 1.2f, alignment);
            column.Go();
        }

        private static void DrawBarcode(PdfContentByte content, PreparedObject obj, float bottom)
        {
            Barcode barcode;
            if (obj.Barcode == "Code39")
                barcode = new Barcode39();
            else if (obj.Barcode == "Code128")
                barcode = new Barcode128();
            else
                throw new NotSupportedException("Barcode " + obj.Barcode + " is not supported.");
            barcode.Code = obj.Text;
            barcode.Font = null;
            barcode.BarHeight = obj.Height;

            PdfTemplate bars = barcode.CreateTemplateWithBarcode(content, null, null);
            content.AddTemplate(bars, obj.Width / bars.Width, 0, 0, 1, obj.Left, bottom);
        }
    }
}
