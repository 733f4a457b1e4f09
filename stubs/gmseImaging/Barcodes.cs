// Stand-in for the gmse imaging library's barcode types: the reader parameters, the barcode types
// and the results that ImagingInterface (ImagingFunctions.ParseBarcodes) uses. The reading itself is
// handed on to ZXing.Net (gmseBitmap.ReadBarcodes).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZXing;

namespace gmse.Imaging
{
    /// <summary>
    /// One bit per type, so the caller can OR them into gmseBarcodeReaderParameter.BarcodeType.
    /// </summary>
    public enum gmseBarcodeType
    {
        I2of5 = 0x01,
        Ean13 = 0x02,
        Ean8 = 0x04,
        Code128 = 0x08,
        Code93 = 0x10,
        Code11 = 0x20,
        Code39 = 0x40
    }

    public enum gmseBarcodeReadMode
    {
        Performance
    }

    public class gmseBarcodeReaderParameter
    {
        /// <summary>
        /// OR of gmseBarcodeType bits; -1 (every bit) reads every type.
        /// </summary>
        public short BarcodeType { get; set; }

        /// <summary>
        /// 1 reads Code 39 without checking a check digit; 0 expects one.
        /// </summary>
        public short IgnoreCheckSum { get; set; }

        public gmseBarcodeReadMode ReadMode { get; set; }

        private static readonly Dictionary<gmseBarcodeType, BarcodeFormat> formats = new Dictionary<gmseBarcodeType, BarcodeFormat>
        {
            { gmseBarcodeType.I2of5, BarcodeFormat.ITF },
            { gmseBarcodeType.Ean13, BarcodeFormat.EAN_13 },
            { gmseBarcodeType.Ean8, BarcodeFormat.EAN_8 },
            { gmseBarcodeType.Code128, BarcodeFormat.CODE_128 },
            { gmseBarcodeType.Code93, BarcodeFormat.CODE_93 },
            { gmseBarcodeType.Code39, BarcodeFormat.CODE_39 }
            // ZXing has no Code 11 reader: that bit alone reads nothing.
        };

        /// <summary>
        /// The ZXing formats to look for; null (all that ZXing reads) for -1.
        /// </summary>
        internal IList<BarcodeFormat> ZXingFormats()
        {
            if (BarcodeType == -1)
                return null;
            List<BarcodeFormat> list = new List<BarcodeFormat>();
            foreach (KeyValuePair<gmseBarcodeType, BarcodeFormat> pair in formats)
                if ((BarcodeType & (short)pair.Key) != 0)
                    list.Add(pair.Value);
            return list;
        }

        /// <summary>
        /// The type of a ZXing result; a format without a type of its own here gives 0.
        /// </summary>
        internal static gmseBarcodeType TypeOf(BarcodeFormat format)
        {
            foreach (KeyValuePair<gmseBarcodeType, BarcodeFormat> pair in formats)
                if (pair.Value == format)
                    return pair.Key;
            return 0;
        }
    }

    public class gmseBarcodeInfo
    {
        public string Text { get; set; }
        public gmseBarcodeType BarcodeType { get; set; }
    }

    public class gmseBarcodeInfoCollection : Collection<gmseBarcodeInfo>
    {
    }

    /// <summary>
    /// The library's licence string. The stand-in only keeps it: it checks nothing.
    /// </summary>
    public static class gmseLicense
    {
        public static string License { get; set; }
    }
}
