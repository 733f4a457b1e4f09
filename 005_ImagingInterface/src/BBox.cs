using System;
using System.Collections.Generic;
using System.Globalization;

namespace ImagingInterface
{
    /// <summary>
    /// A box from an hOCR title ("bbox x0 y0 x1 y1; x_wconf 93"): Left and Top are x0 and y0, Height
    /// is y1 - y0, in pixels of the OCR'd image, or in points after ConvertBBoxToPoints. Confidence is
    /// the word's x_wconf, set by the parser.
    /// </summary>
    public class BBox
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Height { get; set; }
        public int Confidence { get; set; }

        private BBox()
        {
        }

        /// <summary>
        /// Reads "x0 y0 x1 y1", the part of a title that follows "bbox". What follows a ';' is not
        /// part of the box, and a word that is no number is passed over, e.g. the "x" left of
        /// " bbox" when a title field is cut without trimming.
        /// </summary>
        public BBox(string coordinates)
        {
            List<double> values = new List<double>();
            foreach (string part in coordinates.Split(';')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double value;
                if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    values.Add(value);
            }
            Left = values[0];
            Top = values[1];
            Height = values[3] - values[1];
        }

        /// <summary>
        /// Turns a box in pixels at the given dpi into points (1/72 inch). For example, Top 300 at
        /// 300 dpi gives 72.
        /// </summary>
        public static BBox ConvertBBoxToPoints(BBox box, int resolution)
        {
            return new BBox
            {
                Left = box.Left / resolution * 72,
                Top = box.Top / resolution * 72,
                Height = box.Height / resolution * 72,
                Confidence = box.Confidence
            };
        }
    }
}
