// Stand-in for the gmse imaging library's bitmap: an image (every frame of a file, or one frame)
// held as a GDI+ Bitmap, with the members ImagingInterface calls. Frames, crops, rotation and saving
// are GDI+; ReadBarcodes hands on to ZXing.Net. The clean-up filters are not handed on: no job of
// the service asks for image clean-up.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;

namespace gmse.Imaging
{
    public class gmseBitmap : IDisposable
    {
        private Bitmap image;

        // Frames keep the numbers they have in the file they came from: a frame taken out as frame 3
        // is frame 3 of its own bitmap too (ImagingFunctions.ParseBarcodes asks the one-frame copy
        // of page N for frame N again).
        private int firstFrame;
        private int activeFrame;

        /// <summary>
        /// Reads the file into memory, so the file is not held open.
        /// </summary>
        public gmseBitmap(string path)
        {
            image = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>
        /// A copy of the frame that is selected in the source.
        /// </summary>
        public gmseBitmap(gmseBitmap source)
        {
            image = source.CopyOfActiveFrame();
            firstFrame = activeFrame = source.activeFrame;
        }

        /// <summary>
        /// A copy of the image; the callers pass 1 and go on to dispose their image.
        /// </summary>
        public gmseBitmap(Bitmap source, int copyMode)
        {
            image = source.Clone(new Rectangle(0, 0, source.Width, source.Height), source.PixelFormat);
        }

        private static gmseBitmap Frame(Bitmap image, int frame)
        {
            return new gmseBitmap { image = image, firstFrame = frame, activeFrame = frame };
        }

        private gmseBitmap()
        {
        }

        public Bitmap Image
        {
            get { return image; }
        }

        public int Width
        {
            get { return image.Width; }
        }

        public int Height
        {
            get { return image.Height; }
        }

        public float HorizontalResolution
        {
            get { return image.HorizontalResolution; }
        }

        public float VerticalResolution
        {
            get { return image.VerticalResolution; }
        }

        public PixelFormat PixelFormat
        {
            get { return image.PixelFormat; }
        }

        public int GetFrameCount()
        {
            return image.GetFrameCount(FrameDimension.Page);
        }

        public void SelectActiveFrame(int frame)
        {
            if (frame != activeFrame)
            {
                image.SelectActiveFrame(FrameDimension.Page, frame - firstFrame);
                activeFrame = frame;
            }
        }

        public gmseBitmap ExtractFrame(int frame)
        {
            SelectActiveFrame(frame);
            return Frame(CopyOfActiveFrame(), frame);
        }

        /// <summary>
        /// Redraws the image in the new format (GDI+ cannot draw on an indexed format: that one is a
        /// GDI+ clone).
        /// </summary>
        public void ChangePixelFormat(PixelFormat format)
        {
            if (image.PixelFormat != format)
            {
                Bitmap converted;
                if ((format & PixelFormat.Indexed) != 0)
                {
                    converted = image.Clone(new Rectangle(0, 0, image.Width, image.Height), format);
                }
                else
                {
                    converted = new Bitmap(image.Width, image.Height, format);
                    // An image read without a resolution has 0 dpi here, which SetResolution refuses.
                    if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                        converted.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    using (Graphics graphics = Graphics.FromImage(converted))
                        graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                }
                image.Dispose();
                image = converted;
            }
        }

        /// <summary>
        /// The part of the rectangle (in pixels) that lies on the image.
        /// </summary>
        public gmseBitmap CopyRectangle(Rectangle rectangle)
        {
            Rectangle place = Rectangle.Intersect(rectangle, new Rectangle(0, 0, image.Width, image.Height));
            return Frame(image.Clone(place, image.PixelFormat), activeFrame);
        }

        public void RotateFlip(RotateFlipType type)
        {
            image.RotateFlip(type);
        }

        public void SetResolution(float horizontal, float vertical)
        {
            image.SetResolution(horizontal, vertical);
        }

        public void Save(string path, ImageCodecInfo codec, EncoderParameters parameters)
        {
            image.Save(path, codec, parameters);
        }

        public void SaveAdd(gmseBitmap frame, EncoderParameters parameters)
        {
            image.SaveAdd(frame.image, parameters);
        }

        public void SaveAdd(EncoderParameters parameters)
        {
            image.SaveAdd(parameters);
        }

        /// <summary>
        /// Every barcode ZXing finds in the image, of the types the parameter selects.
        /// </summary>
        public gmseBarcodeInfoCollection ReadBarcodes(gmseBarcodeReaderParameter parameter)
        {
            gmseBarcodeInfoCollection collection = new gmseBarcodeInfoCollection();
            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = parameter.ZXingFormats();
            if (reader.Options.PossibleFormats != null && reader.Options.PossibleFormats.Count == 0)
                return collection;
            // ZXing is always asked to try harder: without it, it looks only near the middle of the
            // image, and a whole-page read must find a barcode anywhere on the page.
            reader.Options.TryHarder = true;
            reader.Options.AssumeCode39CheckDigit = parameter.IgnoreCheckSum == 0;
            Result[] results = reader.DecodeMultiple(image);
            if (results != null)
            {
                foreach (Result result in results)
                {
                    collection.Add(new gmseBarcodeInfo { Text = result.Text, BarcodeType = gmseBarcodeReaderParameter.TypeOf(result.BarcodeFormat) });
                }
            }
            return collection;
        }

        public void Resample(int width, int height)
        {
            throw NotHandedOn();
        }

        public double GetDeskewAngle()
        {
            throw NotHandedOn();
        }

        public gmseBitmap Rotate(double angle)
        {
            throw NotHandedOn();
        }

        public gmseBitmap ConvertTo1bbpIndexed()
        {
            throw NotHandedOn();
        }

        public gmseBitmap DotRemoval()
        {
            throw NotHandedOn();
        }

        public gmseBitmap Autocrop()
        {
            throw NotHandedOn();
        }

        public gmseBitmap Sharpen()
        {
            throw NotHandedOn();
        }

        public gmseBitmap Smooth()
        {
            throw NotHandedOn();
        }

        public gmseBitmap EdgeDetect()
        {
            throw NotHandedOn();
        }

        public gmseBitmap Invert()
        {
            throw NotHandedOn();
        }

        public void Dispose()
        {
            image.Dispose();
        }

        private static Exception NotHandedOn()
        {
            return new NotSupportedException("Image clean-up is not part of the gmse imaging stand-in.");
        }

        /// <summary>
        /// A GDI+ copy of the selected frame, with its resolution.
        /// </summary>
        private Bitmap CopyOfActiveFrame()
        {
            return image.Clone(new Rectangle(0, 0, image.Width, image.Height), image.PixelFormat);
        }
    }
}
