using System;
using System.ComponentModel;

namespace ScanToSIMSEnums
{
    public enum ActionType
    {
        DeleteDocument = 1,
        DirectUpload = 2,
        Delete = DeleteDocument, Upload = DirectUpload, UPLOAD = DirectUpload, DocumentUploaded = DirectUpload
    }

    public enum LogAction
    {
        Upload = ActionType.DirectUpload
    }

    public enum DeviceSecurityPINMode
    {
        System = 1,
        User = 2
    }

    public enum DevicePINMode
    {
        UserPIN = DeviceSecurityPINMode.User
    }

    /// <summary>
    /// image resolution for Brother
    /// </summary>
    public enum ResolutionsBrother
    {
        /// <summary>
        /// Brother values start at 0, unlike the other resolution enums, whose values equal the
        /// dots per inch.
        /// </summary>
        Low = 0,
        Normal = 1,
        High = 2,
    }

    /// <summary>
    /// image resolution for Sharp
    /// </summary>
    public enum ResolutionsSharp
    {
        // Description attribute is used to lookup in the training databse
        [Description("100")]
        R100 = 100,
        /// <summary>
        /// The enum value equals the dots per inch given in the description.
        /// </summary>
        [Description("200")]
        R200 = 200,
        [Description("300")]
        R300 = 300,
        [Description("400")]
        R400 = 400,
        [Description("600")]
        R600 = 600,
    }

    /// <summary>
    /// image resolution for Konica Minolta
    /// </summary>
    public enum ResolutionsKM
    {
        /// <summary>
        /// Konica Minolta descriptions name both axes, as in "200x200", so lookups for this make
        /// need that form rather than the plain number.
        /// </summary>
        [Description("200x200")]
        R200 = 200,
        [Description("300x300")]
        R300 = 300,
        [Description("400x400")]
        R400 = 400,
        [Description("600x600")]
        R600 = 600
    }


    /// <summary>
    /// image resolution for HP
    /// </summary>
    public enum ResolutionsHP
    {
        [Description("100")]
        R100 = 100, 
        [Description("150")]
        R150 = 150,
        [Description("200")]
        R200 = 200,
        [Description("300")]
        R300 = 300,
        [Description("400")]
        R400 = 400,
        [Description("500")]
        R500 = 500,
        [Description("600")]
        R600 = 600
    }

    /// <summary>
    /// image resolution for Kodak
    /// </summary>
    public enum ResolutionsKodak
    {
        [Description("100")]
        R100 = 100,
        [Description("200")]
        R200 = 200,
        [Description("300")]
        R300 = 300,
        [Description("400")]
        R400 = 400,
        [Description("500")]
        R500 = 500,
        [Description("600")]
        R600 = 600
    }

    /// <summary>
    /// image resolution for Oki
    /// </summary>
    public enum ResolutionsOki
    {
        [Description("100")]
        R100 = 100,
        [Description("200")]
        R200 = 200,
        [Description("300")]
        R300 = 300,
        [Description("400")]
        R400 = 400,
        [Description("500")]
        R500 = 500,
        [Description("600")]
        R600 = 600
    }

    //Branding - Simple and generic
    public enum Branding
    { 
        /// <summary>
        /// There are no explicit values here, so inserting a member shifts the numbers of every
        /// member after it.
        /// </summary>
        BRAVENOR,
        Brother,
        Sharp
    }

    //Theme for DMS, VS, ETC
    public enum Theme 
    { 
        BRAVENOR,
        DMS,
        Default = BRAVENOR
    }

    public enum Mode
    {
        /// <summary>
        /// Explicit values mean that reordering members does not change their numbers.
        /// </summary>
        Embedded = 0, CoverSheet = 1, Both = 2, DirectUpload = 3, Barcode = 4,
        Ticket = Embedded, TicketsOnly = Embedded
    }

    /// <summary>
    /// How a batch is filed: the value stored in Batches.Mode (tickets 0, cover sheets 1, direct
    /// upload 3, mail merge barcode 4).
    /// </summary>
    public enum FilingMode
    {
        Embedded = Mode.Embedded, CoverSheet = Mode.CoverSheet, Direct = Mode.DirectUpload, Barcode = Mode.Barcode
    }

    /// <summary>
    /// The applications page's batch kinds. The page saves them in the batch's mode (Batches.Mode):
    /// applicant tickets, applicant cover sheets, mail merge.
    /// </summary>
    public enum PersonType
    {
        Applicant = Mode.Embedded, PreAdmission = Mode.CoverSheet, MailMerge = Mode.Barcode
    }

    /// <summary>
    /// The person a batch of the applications page files to, saved in Batches.PersonType: the plug-in
    /// contract's PersonType.Application (4).
    /// </summary>
    public enum CoverSheetPhotoMode
    {
        Documents = 4, MultipleDocuments = 4
    }

    /// <summary>
    /// The person a batch of the students page files to, saved in Batches.PersonType: the plug-in
    /// contract's PersonType.Student (3).
    /// </summary>
    public enum DocumentContext
    {
        Person = 3
    }

    /// <summary>
    /// scanning colour
    /// </summary>
    public enum ColourMode
    {
        [Description("Black & White")]
        BW = 1,
        [Description("Colour")]
        Colour = 2,
    };

    public enum OkiColourMode
    {
        Colour = ColourMode.Colour
    }

    /// <summary>
    /// Enum to cater for Sharp's non-standard manufacturer naming
    /// Descriptions are sued to take into account the exported CSV naming
    /// </summary>
    public enum EmbeddedManufacturers
    {
        /// <summary>
        /// KM's description is spelled out in full, so code matching by description needs "Konica
        /// Minolta" and not the member name.
        /// </summary>
        [Description("Brother")]
        Brother = 1,
        [Description("Sharp")]
        Sharp = 2,
        [Description("Konica Minolta")]
        KM = 3,
        [Description("Develop")]
        Develop = 4,
        [Description("Kodak")]
        Kodak = 5,
        [Description("Oki")]
        Oki = 6,
        [Description("HP")]
        HP = 7
    }

    public enum SelectAndScanStages
    {
        SelectBatch,
        SelectPerson
    }

    #region Reporting Dashboard

    public enum JobStatus
    {
        /// <summary>
        /// Description text differs from the member names; for example, DeleteBySystem shows
        /// "Completed". Code reading the description gets this display text.
        /// </summary>
        [Description("Completed")]
        DeleteBySystem = 1,
        [Description("Failed")]
        DeleteByUser = 2,
        [Description("Unknown")]
        PrintedAndKept = 3
    }

    /// <summary>
    /// Date ranges for the reporting
    /// </summary>
    public enum DateRanges
    {
        /// <summary>
        /// Custom is 0, so default(DateRanges) means a custom range.
        /// </summary>
        [Description("Custom Date Range")]
        Custom = 0,
        [Description("Last Week")]
        LastWeek = 1,
        [Description("Last 1 Month")]
        LastMonth = 2,
        [Description("Last 3 Months")]
        Last3Months = 3,
        [Description("Last 6 Months")]
        Last6Months = 4,
        [Description("Last 1 Year")]
        LastYear = 5,
        [Description("Last 3 Years")]
        Last3Years = 6,
        [Description("Last 5 Years")]
        Last5Years = 7
    }

    public enum ImportExportType
    {
        [Description("Export")]
        Export = 0,
        [Description("Import")]
        Import = 1,
        [Description("Bulk Import")]
        BulkImport = 2
    }

    #endregion
}
