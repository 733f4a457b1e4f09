/*
 * Holds the settings for one barcode read: a named zone, either a rectangle or the whole page,
 * which pages, which barcode types, which read directions and which image clean-up steps. The two
 * shorter constructors pass the widest choices (All for pages, types and directions, None for
 * clean-up) on to the longer ones. Every setting can be changed afterwards through its property,
 * and no member checks the values or links them to each other.
 */
namespace ImagingInterface
{
    using System;
    using System.Drawing;

    public class BarcodeZoneScan
    {
        #region default constructor

        /// <summary>
        /// Leaves every field at its default: zoneName is null, WholePage is false and Dimensions
        /// is empty. Each enum is 0, and for BarcodeTypes, BarcodeScanDirection and Range that
        /// matches no named member, so the zone names no type, direction or page range until those
        /// properties are set.
        /// </summary>
        public BarcodeZoneScan()
        {
        }

        #endregion

        #region constructors

        public BarcodeZoneScan(string zoneName, Rectangle dimensions, ImageEnhancement enhancements, PageRange range,
                               BarcodeType barcodeTypes, ScanDirection barcodeScanDirection)
        {
            this.barcodeTypes = barcodeTypes;
            this.dimensions = dimensions;
            this.enhancements = enhancements;
            this.range = range;
            this.zoneName = zoneName;
            // A rectangle was given, so the zone is that area and not the whole page.
            wholePage = false;
            this.barcodeScanDirection = barcodeScanDirection;
        }

        public BarcodeZoneScan(string zoneName, ImageEnhancement enhancements, PageRange range, BarcodeType barcodeTypes,
                               ScanDirection barcodeScanDirection)
        {
            this.barcodeTypes = barcodeTypes;
            this.enhancements = enhancements;
            this.range = range;
            this.zoneName = zoneName;
            // No rectangle is taken here, so dimensions stays Rectangle.Empty (0, 0, 0, 0);
            // WholePage, not the size, is what marks the zone as covering the page.
            wholePage = true;
            this.barcodeScanDirection = barcodeScanDirection;
        }

        /// <summary>
        /// A zone as the service names it: every page, every barcode type, read in every direction,
        /// no clean-up.
        /// </summary>
        public BarcodeZoneScan(string zoneName, Rectangle dimensions)
            : this(zoneName, dimensions, ImageEnhancement.None, PageRange.All, BarcodeType.All, ScanDirection.All)
        {
        }

        /// <summary>
        /// The whole page, read as the two-argument zone is.
        /// </summary>
        public BarcodeZoneScan(string zoneName)
            : this(zoneName, ImageEnhancement.None, PageRange.All, BarcodeType.All, ScanDirection.All)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// This is not tied to Dimensions: setting a rectangle later leaves it true, and setting it
        /// to true keeps whatever rectangle was stored.
        /// </summary>
        public bool WholePage
        {
            get { return wholePage; }
            set { wholePage = value; }
        }

        public string ZoneName
        {
            get { return zoneName; }
            set { zoneName = value; }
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

        public BarcodeType BarcodeTypes
        {
            get { return barcodeTypes; }
            set { barcodeTypes = value; }
        }

        public ScanDirection BarcodeScanDirection
        {
            get { return barcodeScanDirection; }
            set { barcodeScanDirection = value; }
        }

        #endregion

        #region private member variables

        private bool wholePage;
        private string zoneName;
        private Rectangle dimensions;
        private ImageEnhancement enhancements;
        private PageRange range;
        private BarcodeType barcodeTypes;
        private ScanDirection barcodeScanDirection;
        #endregion
    }
}
