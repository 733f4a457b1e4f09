/*
 * Holds the settings for one text-recognition zone: its name, language, rectangle, page range,
 * image clean-up steps, an optional expected character count and a digits-only switch. The one
 * full constructor sets everything except the digits-only switch, which stays false until
 * NumericsOnly is set. All values can be changed later through the properties.
 */
namespace ImagingInterface
{
    using System.Drawing;

    public class OcrZoneScan
    {
        #region default constructor

        /// <summary>
        /// Language and Range stay 0, which no OcrLanguage or PageRange member names, and
        /// ExpectedCharacters stays null.
        /// </summary>
        public OcrZoneScan()
        {
        }

        #endregion

        #region constructors

        public OcrZoneScan(string zoneName, OcrLanguage language, Rectangle dimensions, ImageEnhancement enhancements,
                           PageRange range, int? expectedCharacters)
        {
            this.language = language;
            this.dimensions = dimensions;
            this.enhancements = enhancements;
            this.range = range;
            this.zoneName = zoneName;

            // Both branches store the argument as given, through the property, so null still means
            // no count was supplied and 12 is stored as 12.
            if (expectedCharacters != null)
            {
                ExpectedCharacters = expectedCharacters;
            }
            else
            {
                ExpectedCharacters = null;
            }
                
        }
        #endregion

        #region properties

        public int? ExpectedCharacters
        {
            get { return expectedCharacters; }
            set { expectedCharacters = value; }
        }

        public string ZoneName
        {
            get { return zoneName; }
            set { zoneName = value; }
        }

        public OcrLanguage Language
        {
            get { return language; }
            set { language = value; }
        }

        public Rectangle Dimensions
        {
            get { return dimensions; }
            set { dimensions = value; }
        }

        public ImageEnhancement Enhancements
        {
            get { return enhancements; }
            set { enhancements = value; }
        }

        public PageRange Range
        {
            get { return range; }
            set { range = value; }
        }

        public bool NumericsOnly
        {
            get { return numericsOnly; }
            set { numericsOnly = value; }
        }

        #endregion

        #region private member variables

        private string zoneName;
        private OcrLanguage language;
        private Rectangle dimensions;
        private ImageEnhancement enhancements;
        private PageRange range;
        private bool numericsOnly;
        private int? expectedCharacters;

        #endregion
    }
}
