// Stand-in for the Debenu PDF library (DebenuPDFLibraryDLL0914.PDFLibrary, a wrapper that loads the
// native DebenuPDFLibraryDLL0914.dll): the members ImagingInterface calls. No native library is
// loaded here, so LibraryLoaded() is false and the library's own key is neither needed nor accepted
// (UnlockKey/Unlocked refuse). The PDF calls are not handed on: only ImagingFunctions.OcrDocument
// and PdfForSplitting use them, and no job of the service calls those.
using System;

namespace DebenuPDFLibraryDLL0914
{
    public class PDFLibrary
    {
        public PDFLibrary(string dllFileName)
        {
        }

        public bool LibraryLoaded() => false;
        public int UnlockKey(string licenseKey) => 0;
        public int Unlocked() => 0;

        public int NewDocument() => throw NotLoaded();
        public int NewPage() => throw NotLoaded();
        public int GetImagePageCount(string fileName) => throw NotLoaded();
        public int AddImageFromFile(string fileName, int index) => throw NotLoaded();
        public int SelectImage(int imageId) => throw NotLoaded();
        public int ImageWidth() => throw NotLoaded();
        public int ImageHeight() => throw NotLoaded();
        public int ImageHorizontalResolution() => throw NotLoaded();
        public int ImageVerticalResolution() => throw NotLoaded();
        public int SetPageDimensions(double width, double height) => throw NotLoaded();
        public int SetOrigin(int origin) => throw NotLoaded();
        public int DrawImage(double left, double top, double width, double height) => throw NotLoaded();
        public int NewOptionalContentGroup(string groupName) => throw NotLoaded();
        public int SelectPage(int pageNumber) => throw NotLoaded();
        public int NewContentStream() => throw NotLoaded();
        public int SelectContentStream(int index) => throw NotLoaded();
        public int SetTextMode(int textMode) => throw NotLoaded();
        public int SetTextSize(double textSize) => throw NotLoaded();
        public int DrawText(double left, double top, string text) => throw NotLoaded();
        public int SetContentStreamOptional(int optionalContentGroupId) => throw NotLoaded();
        public int SetOptionalContentGroupVisible(int optionalContentGroupId, int visible) => throw NotLoaded();
        public int SaveToFile(string fileName) => throw NotLoaded();
        public int SelectedDocument() => throw NotLoaded();
        public int RemoveDocument(int documentId) => throw NotLoaded();
        public int LoadFromFile(string fileName, string password) => throw NotLoaded();
        public int PageCount() => throw NotLoaded();
        public int CopyPageRanges(int documentId, string rangeList) => throw NotLoaded();
        public int MovePage(int newPosition) => throw NotLoaded();
        public int DeletePages(int startPage, int pageCount) => throw NotLoaded();

        private static Exception NotLoaded()
        {
            return new NotSupportedException("The Debenu PDF library is not loaded (stand-in).");
        }
    }
}
