/*
 * Defines the enumerations that the zone classes use for page ranges, read directions, barcode
 * types, clean-up steps and OCR languages, plus page size, compression, image type, colour mode
 * and a word-position struct. The enums that carry a LocalizedEnumTypeConverter give their members
 * LocalizedDescription strings; PageSize, ScanCompressionType, ImageType, ColorModeType and
 * WordInfo have neither.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using gmseImaging20;
using LoggingUtilities;
using StringResources;

namespace ImagingInterface
{
    #region enumeration definitions

    /// <summary>
    /// Directions are single bravenor and may be combined; All is 0x0F, the OR of all four.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum ScanDirection
    {
        [LocalizedDescription("ALL")]
        All = 0x0F,
        /// <summary>
        /// Combined directions are ORs of these bits, so LeftToRight | TopToBottom is 0x05, a value
        /// with no name of its own.
        /// </summary>
        [LocalizedDescription("LEFT_TO_RIGHT")]
        LeftToRight = 0x01,
        [LocalizedDescription("RIGHT_TO_LEFT")]
        RightToLeft = 0x02,
        [LocalizedDescription("TOP_TO_BOTTOM")]
        TopToBottom = 0x04,
        [LocalizedDescription("BOTTOM_TO_TOP")]
        BottomToTop = 0x08
    }


    /// <summary>
    /// This enum is not marked [Flags], and All is its own bit 0x08 rather than First | Odd | Even
    /// (0x07), so all pages is a separate choice, not a combination.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum PageRange
    {
        [LocalizedDescription("ALL_PAGES")]
        All = 0x08,
        [LocalizedDescription("FIRST_PAGE")]
        First = 0x01,
        [LocalizedDescription("ODD_PAGES")]
        Odd = 0x02,
        [LocalizedDescription("EVEN_PAGES")]
        Even = 0x04
    }

    /// <summary>
    /// Each language is a single bit from 1 to 32, but without [Flags] an OR such as English |
    /// French (3) has no member name.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum OcrLanguage
    {
        [LocalizedDescription("ENGLISH")]
        English = 1,
        [LocalizedDescription("FRENCH")]
        French = 2,
        [LocalizedDescription("ITALIAN")]
        Italian = 4,
        [LocalizedDescription("GERMAN")]
        German = 8,
        [LocalizedDescription("SPANISH")]
        Spanish = 16,
        [LocalizedDescription("DUTCH")]
        Dutch = 32
    }

    public enum PageSize
    {
        Letter = 0x80,
        Legal = 0x40,
        Ledger = 0x20,
        A5 = 0x10,
        B5 = 0x08,
        A4 = 0x04,
        B4 = 0x02,
        A3 = 0x01
    }

    [Flags]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum BarcodeType
    {
        [LocalizedDescription("ALL")]
        All = 0x7F,
        [LocalizedDescription("CODE_39")]
        Code39 = 0x40,
        [LocalizedDescription("CODE_11")]
        Code11 = 0x20,
        [LocalizedDescription("CODE_93")]
        Code93 = 16,
        [LocalizedDescription("CODE_128")]
        Code128 = 8,
        [LocalizedDescription("EAN_8")]
        Ean8 = 4,
        [LocalizedDescription("EAN_13")]
        Ean13 = 2,
        [LocalizedDescription("I_2_OF_5")]
        I2of5 = 1,
        // Names the service uses (ScanDocument.ReturnBarcodesByType); 0x80 is the reader's "any
        // other type" (ImagingFunctions.gmseBarcodeTypeConvert), which takes in the 2D codes.
        OneDimensional = All, OneDimensionalUPC = Ean13, OneDimensionalGS1_128 = Code128, CodeEAN = Ean8 | Ean13,
        /// <summary>
        /// These three share 0x80, so the value alone cannot tell them apart, and since All is
        /// 0x7F, masking with All drops them.
        /// </summary>
        Code25 = I2of5, PDF417 = 0x80, QRCode = 0x80, DataMatrix = 0x80
    }

    /// <summary>
    /// None is 0 and All is 0x7F; steps are chosen by OR-ing bravenor, such as Deskew | Despeckle =
    /// 0x50.
    /// </summary>
    [Flags]
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum ImageEnhancement
    {
        /// <summary>
        /// Being 0, None sets no bit, so (e &amp; Deskew) != 0 is false for it, while
        /// Enum.HasFlag(None) is true for every value.
        /// </summary>
        [LocalizedDescription("NONE")]
        None = 0,
        [LocalizedDescription("ALL")]
        All = 0x7F,
        [LocalizedDescription("DESKEW")]
        Deskew = 0x40,
        [LocalizedDescription("SHARPEN")]
        Sharpen = 0x20,
        [LocalizedDescription("DESPECKLE")]
        Despeckle = 16,
        [LocalizedDescription("SMOOTH")]
        Smooth = 8,
        [LocalizedDescription("EDGE_DETECTION")]
        EdgeDetect = 4,
        [LocalizedDescription("INVERT")]
        Invert = 2,
        [LocalizedDescription("AUTO_CROP")]
        AutoCrop = 1
    }

    public enum ScanCompressionType
    {
        /// <summary>
        /// Low to High run from 0 to 2 in order, so they compare in that order, and Unknown at -1
        /// sorts below them.
        /// </summary>
        Unknown = -1, Low = 0, Medium = 1, High = 2
    }
    public enum ImageType
    {
        /// <summary>
        /// Unknown is 0, so an ImageType field that was never set reads as Unknown.
        /// </summary>
        Unknown = 0,
        Tiff = 1,
        Jpeg = 2,
        MultipageTiff = 3
    }
    /// <summary>
    /// BlackAndWhite is a second name for Monochrome; both are 0, the default value of the type.
    /// </summary>
    public enum ColorModeType { Monochrome, Grayscale, Color, BlackAndWhite = Monochrome };
    #endregion

    /// <summary>
    /// Pairs a word with bottom, left and height values but no top or width; as a struct, its word
    /// is null until assigned.
    /// </summary>
    public struct WordInfo
    {
        public double bottom, left, height;
        public string word;
    }
}
