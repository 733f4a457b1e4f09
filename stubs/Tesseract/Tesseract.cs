// Stand-in for the Tesseract OCR wrapper (TesseractEngine, Pix, Page): the members ImagingInterface
// calls (ImagingFunctions.PerformTesseractOcr). Not handed on: only OcrAreas and OcrDocument use
// it, and no job of the service calls those, so the engine cannot be made.
using System;

namespace Tesseract
{
    public enum EngineMode
    {
        Default
    }

    public class TesseractEngine : IDisposable
    {
        public TesseractEngine(string datapath, string language, EngineMode engineMode)
        {
            throw new NotSupportedException("Tesseract OCR is not part of this build (stand-in).");
        }

        public Page Process(Pix image) => throw new NotSupportedException();
        public void Dispose() { }
    }

    public class Pix : IDisposable
    {
        public static Pix LoadFromFile(string filename) => throw new NotSupportedException();
        public void Dispose() { }
    }

    public class Page : IDisposable
    {
        public string GetText() => throw new NotSupportedException();
        public string GetHOCRText(int pageNum) => throw new NotSupportedException();
        public void Dispose() { }
    }
}
