// Stand-in for the FastReport report engine: the members the web site calls. It reads a plain .frx
// template (ReportPage elements holding DataBand elements with TextObject and BarcodeObject children),
// fills it from the registered data and the parameters, and lays out the pages; PDFExport writes them.
// Units are those of the .frx format: paper size and margins in millimetres, bands and objects in
// pixels at 96 dpi, object positions relative to their band.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Export.Pdf;

namespace FastReport
{
    public class Report : IDisposable
    {
        private const float PointsPerMm = 72f / 25.4f;
        private const float PointsPerUnit = 72f / 96f;

        private XDocument template;
        private readonly Dictionary<string, IEnumerable> data = new Dictionary<string, IEnumerable>();
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly Dictionary<string, object> currentRows = new Dictionary<string, object>();
        private readonly List<PreparedPage> preparedPages = new List<PreparedPage>();

        public void Load(string fileName)
        {
            template = XDocument.Load(fileName);
            data.Clear();
            parameters.Clear();
        }

        public void RegisterData(IEnumerable data, string name)
        {
            this.data[name] = data;
        }

        public void SetParameterValue(string complexName, object value)
        {
            parameters[complexName] = value;
        }

        public bool Prepare()
        {
            return Prepare(false);
        }

        /// <summary>
        /// Lays out the loaded template; with append the new pages follow those already prepared.
        /// </summary>
        public bool Prepare(bool append)
        {
            if (!append)
                preparedPages.Clear();

            foreach (XElement page in template.Root.Elements("ReportPage"))
            {
                float pageHeight = Mm(page, "PaperHeight", 297);
                float leftMargin = Mm(page, "LeftMargin", 10);
                float topMargin = Mm(page, "TopMargin", 10);
                float printableHeight = pageHeight - topMargin - Mm(page, "BottomMargin", 10);
                PreparedPage current = NewPage(page);
                float y = 0;

                // Only data bands are laid out; headers, footers and other bands are skipped
                // silently, unlike FastReport, which prints them.
                foreach (XElement band in page.Elements("DataBand"))
                {
                    string source = (string)band.Attribute("DataSource");
                    IEnumerable rows = source == null ? new object[] { null } : data[source];
                    float bandHeight = Units(band, "Height");
                    int columns = (int)Number(band, "Columns.Count", 1);
                    float columnWidth = Units(band, "Columns.Width");
                    bool startNewPage = (string)band.Attribute("StartNewPage") == "true";
                    int column = 0;
                    bool first = true;

                    foreach (object row in rows)
                    {
                        if (!first)
                        {
                            if (startNewPage)
                            {
                                current = NewPage(page);
                                y = 0;
                                column = 0;
                            }
                            else if (++column == columns)
                            {
                                column = 0;
                                y += bandHeight;
                            }
                        }
                        if (y > 0 && y + bandHeight > printableHeight)
                        {
                            current = NewPage(page);
                            y = 0;
                        }
                        first = false;
                        if (source != null)
                            currentRows[source] = row;

                        float left = leftMargin + column * columnWidth;
                        foreach (XElement obj in band.Elements())
                        {
                            PreparedObject prepared = new PreparedObject();
                            prepared.Left = left + Units(obj, "Left");
                            prepared.Top = topMargin + y + Units(obj, "Top");
                            prepared.Width = Units(obj, "Width");
                            prepared.Height = Units(obj, "Height");
                            if (obj.Name == "TextObject")
                            {
                                prepared.Text = Evaluate((string)obj.Attribute("Text"));
                                prepared.Font = (string)obj.Attribute("Font") ?? "Arial, 10pt";
                                prepared.HorzAlign = (string)obj.Attribute("HorzAlign");
                            }
                            else if (obj.Name == "BarcodeObject")
                            {
                                string dataColumn = (string)obj.Attribute("DataColumn");
                                prepared.Text = dataColumn != null ? Convert.ToString(Value(dataColumn)) : Evaluate((string)obj.Attribute("Text"));
                                prepared.Barcode = (string)obj.Attribute("Barcode") ?? "Code128";
                            }
                            else
                            {
                                // Any other object, such as a picture or shape, stops Prepare
                                // here, where FastReport would draw it.
                                throw new NotSupportedException("Report object " + obj.Name + " is not supported.");
                            }
                            current.Objects.Add(prepared);
                        }
                    }
                    if (!first)
                        y += bandHeight;
                }
            }
            return true;
        }

        public void Export(PDFExport export, string fileName)
        {
            export.Export(preparedPages, fileName);
        }

        public void Dispose()
        {
            template = null;
            data.Clear();
            parameters.Clear();
            currentRows.Clear();
            preparedPages.Clear();
        }

        private PreparedPage NewPage(XElement page)
        {
            PreparedPage prepared = new PreparedPage();
            prepared.Width = Mm(page, "PaperWidth", 210);
            prepared.Height = Mm(page, "PaperHeight", 297);
            preparedPages.Add(prepared);
            return prepared;
        }

        /// <summary>
        /// Replaces each [Source.Column] or [Parameter] in the text by its value.
        /// </summary>
        private string Evaluate(string text)
        {
            if (text == null)
                return "";
            // Only plain names are filled in; an expression such as [a + b] is looked up as one
            // name, where FastReport evaluates it.
            return Regex.Replace(text, @"\[([^\[\]]+)\]", m => Convert.ToString(Value(m.Groups[1].Value), CultureInfo.CurrentCulture));
        }

        private object Value(string name)
        {
            int dot = name.IndexOf('.');
            if (dot < 0)
            {
                object value;
                parameters.TryGetValue(name, out value);
                return value;
            }
            object row = currentRows[name.Substring(0, dot)];
            return row.GetType().GetProperty(name.Substring(dot + 1)).GetValue(row, null);
        }

        private static double Number(XElement element, string attribute, double defaultValue)
        {
            string value = (string)element.Attribute(attribute);
            return value == null ? defaultValue : double.Parse(value, CultureInfo.InvariantCulture);
        }

        private static float Mm(XElement element, string attribute, double defaultValue)
        {
            return (float)Number(element, attribute, defaultValue) * PointsPerMm;
        }

        private static float Units(XElement element, string attribute)
        {
            return (float)Number(element, attribute, 0) * PointsPerUnit;
        }
    }

    /// <summary>
    /// One laid-out page, in points from its top left corner.
    /// </summary>
    internal class PreparedPage
    {
        public float Width;
        public float Height;
        public readonly List<PreparedObject> Objects = new List<PreparedObject>();
    }

    /// <summary>
    /// A filled text or barcode object (Barcode names the symbology; null for text).
    /// </summary>
    internal class PreparedObject
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;
        public string Text;
        public string Font;
        public string HorzAlign;
        public string Barcode;
    }
}
