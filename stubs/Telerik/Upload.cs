// Stand-in for Telerik.Web.UI RadAsyncUpload and the upload progress controls.
// RadAsyncUpload is a file input (posted as "<UniqueID>$file"; the form is sent as multipart/form-data):
// on the postback that carries files (from one of PostbackTriggers, when given) it fills UploadedFiles with the
// files whose extension is allowed and raises FileUploaded for each of them before the click events.
// RadProgressManager / RadProgressArea render no live progress: RadProgressContext.Current keeps the values
// a long request reports for the length of that request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI.Upload
{
    [Flags]
    public enum ProgressIndicators
    {
        None = 0,
        TotalProgressBar = 1,
        TotalProgress = 2,
        TotalProgressPercent = 4,
        RequestSize = 8,
        FilesCountBar = 16,
        FilesCount = 32,
        FilesCountPercent = 64,
        SelectedFilesCount = 128,
        CurrentFileName = 256,
        TimeElapsed = 512,
        TimeEstimated = 1024,
        TransferSpeed = 2048,
        All = 4095
    }
}

namespace Telerik.Web.UI
{
    public enum AsyncUploadMultipleFileSelection
    {
        Disabled,
        Automatic
    }

    public class UploadedFile
    {
        private readonly HttpPostedFile file;

        internal UploadedFile(HttpPostedFile file)
        {
            this.file = file;
        }

        public string FileName
        {
            get { return Path.GetFileName(file.FileName.Replace('\\', '/')); }
        }

        public long ContentLength
        {
            get { return file.ContentLength; }
        }

        public string GetExtension()
        {
            return Path.GetExtension(FileName);
        }

        public void SaveAs(string fileName)
        {
            file.SaveAs(fileName);
        }
    }

    public class UploadedFileCollection : List<UploadedFile>
    {
    }

    public class FileUploadedEventArgs : EventArgs
    {
        public FileUploadedEventArgs(UploadedFile file)
        {
            File = file;
            IsValid = true;
        }

        public UploadedFile File { get; private set; }
        public bool IsValid { get; set; }
    }

    public delegate void FileUploadedEventHandler(object sender, FileUploadedEventArgs e);

    public class RadAsyncUpload : WebControl, IPostBackDataHandler
    {
        private readonly UploadedFileCollection uploadedFiles = new UploadedFileCollection();
        private readonly UploadedFileCollection invalidFiles = new UploadedFileCollection();

        public RadAsyncUpload() : base(HtmlTextWriterTag.Div)
        {
        }

        public UploadedFileCollection UploadedFiles
        {
            get { return uploadedFiles; }
        }

        public UploadedFileCollection InvalidFiles
        {
            get { return invalidFiles; }
        }

        /// <summary>Extensions with or without the dot, e.g. "zip,xml"; empty: any.</summary>
        [TypeConverter(typeof(StringArrayConverter))]
        public string[] AllowedFileExtensions { get; set; }

        /// <summary>Largest file in bytes; 0: any size.</summary>
        public long MaxFileSize { get; set; }

        public AsyncUploadMultipleFileSelection MultipleFileSelection { get; set; }
        /// <summary>
        /// MaxFileInputsCount is only stored: it is neither rendered nor checked when files are
        /// posted, unlike Telerik, where it limits how many files can be chosen.
        /// </summary>
        public int MaxFileInputsCount { get; set; }

        /// <summary>IDs of the controls whose postback carries the files; empty: any postback.</summary>
        [TypeConverter(typeof(StringArrayConverter))]
        public string[] PostbackTriggers { get; set; }

        /// <summary>When set, each valid file is also saved there (a virtual or physical folder).</summary>
        public string TargetFolder { get; set; }

        public string OnClientFileUploaded { get; set; }
        public string OnClientFilesUploaded { get; set; }
        public string Skin { get; set; }

        public event FileUploadedEventHandler FileUploaded;

        private string FileFieldName
        {
            get { return UniqueID + "$file"; }
        }

        private bool Allowed(UploadedFile f)
        {
            if (MaxFileSize > 0 && f.ContentLength > MaxFileSize)
                return false;
            if (AllowedFileExtensions == null || AllowedFileExtensions.Length == 0)
                return true;
            foreach (string ext in AllowedFileExtensions)
            {
                string e = ext.Trim();
                if (e.Length > 0 && string.Equals("." + e.TrimStart('.'), f.GetExtension(), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private bool Triggered()
        {
            if (PostbackTriggers == null || PostbackTriggers.Length == 0)
                return true;
            NameValueCollection form = Page.Request.Form;
            string target = form["__EVENTTARGET"] ?? "";
            foreach (string id in PostbackTriggers)
            {
                Control c = NamingContainer.FindControl(id.Trim()) ?? Page.FindControl(id.Trim());
                if (c != null && (target == c.UniqueID || form[c.UniqueID] != null || form[c.UniqueID + ".x"] != null))
                    return true;
            }
            return false;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            uploadedFiles.Clear();
            invalidFiles.Clear();
            HttpFileCollection files = Page.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                if (files.GetKey(i) != FileFieldName || files[i] == null || string.IsNullOrEmpty(files[i].FileName))
                    continue;
                UploadedFile f = new UploadedFile(files[i]);
                (Allowed(f) ? uploadedFiles : invalidFiles).Add(f);
            }
            // Files posted by a postback that is not one of the triggers are dropped for good,
            // unlike Telerik, whose files stay in a temporary folder until a trigger posts back;
            // files that fail the checks stay in InvalidFiles either way.
            if (uploadedFiles.Count > 0 && !Triggered())
                uploadedFiles.Clear();
            return uploadedFiles.Count > 0;
        }

        public void RaisePostDataChangedEvent()
        {
            foreach (UploadedFile f in uploadedFiles.ToArray())
            {
                FileUploadedEventArgs e = new FileUploadedEventArgs(f);
                if (FileUploaded != null)
                    FileUploaded(this, e);
                if (e.IsValid && !string.IsNullOrEmpty(TargetFolder))
                {
                    string folder = TargetFolder.StartsWith("~") || TargetFolder.StartsWith("/") ? Page.Server.MapPath(TargetFolder) : TargetFolder;
                    f.SaveAs(Path.Combine(folder, f.FileName));
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page.Form != null)
                Page.Form.Enctype = "multipart/form-data";
            RadScript.Init(this, "upload", new { id = ClientID, onFileUploaded = OnClientFileUploaded, onFilesUploaded = OnClientFilesUploaded });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            RadScript.WithClass(this, "RadAsyncUpload", () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" value=\"1\" />");
            writer.Write("<input type=\"file\" name=\"" + FileFieldName + "\" id=\"" + ClientID + "_file\"" +
                (MultipleFileSelection == AsyncUploadMultipleFileSelection.Automatic ? " multiple=\"multiple\"" : ""));
            if (AllowedFileExtensions != null && AllowedFileExtensions.Length > 0)
            {
                List<string> accept = new List<string>();
                foreach (string ext in AllowedFileExtensions)
                    accept.Add("." + ext.Trim().TrimStart('.'));
                writer.Write(" accept=\"" + HttpUtility.HtmlAttributeEncode(string.Join(",", accept)) + "\"");
            }
            writer.Write(" />");
        }
    }

    public class ProgressAreaStrings
    {
        public string Uploaded { get; set; }
        public string UploadedFiles { get; set; }
        public string CurrentFileName { get; set; }
        public string Total { get; set; }
        public string TotalFiles { get; set; }
        public string ElapsedTime { get; set; }
        public string EstimatedTime { get; set; }
        public string TransferSpeed { get; set; }
        public string Cancel { get; set; }
    }

    public class RadProgressManager : WebControl
    {
        public string Skin { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    public class RadProgressArea : WebControl
    {
        private readonly ProgressAreaStrings localization = new ProgressAreaStrings();

        public RadProgressArea() : base(HtmlTextWriterTag.Div)
        {
            ProgressIndicators = Upload.ProgressIndicators.All;
        }

        /// <summary>
        /// ProgressIndicators and Localization are only stored: the area renders as a hidden div
        /// with no indicators, unlike Telerik's, which shows the chosen indicators with these
        /// labels while a request runs.
        /// </summary>
        public Upload.ProgressIndicators ProgressIndicators { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ProgressAreaStrings Localization
        {
            get { return localization; }
        }

        public string Skin { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute("display", "none");
            RadScript.WithClass(this, "RadProgressArea", () => base.AddAttributesToRender(writer));
        }
    }

    /// <summary>The progress a long request reports (values are numbers or text, as the caller sets them).</summary>
    public class RadProgressContext
    {
        private static readonly object Key = new object();

        public static RadProgressContext Current
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                    return new RadProgressContext();
                RadProgressContext current = context.Items[Key] as RadProgressContext;
                if (current == null)
                    context.Items[Key] = current = new RadProgressContext();
                return current;
            }
        }

        public object PrimaryTotal { get; set; }
        public object PrimaryValue { get; set; }
        public object PrimaryPercent { get; set; }
        public object SecondaryTotal { get; set; }
        public object SecondaryValue { get; set; }
        public object SecondaryPercent { get; set; }
        public object CurrentOperationText { get; set; }
        public object TimeEstimated { get; set; }
        public object TimeElapsed { get; set; }
        public object Speed { get; set; }
        public bool OperationComplete { get; set; }
    }
}
