using System;

namespace SimsBridgeInterface
{
    /// <summary>
    /// Provides the option to exclude sub categories when the export
    /// all students documentation utility is being used.
    /// 
    /// Can be combined with Flags
    /// </summary>
    [Flags]
    public enum DocumentExportFlags
    {
        /// <summary>
        /// Zero leaves out every optional part; combine the others with bitwise OR, for example 0x1
        /// | 0x8 = 0x9 includes confidential items and summaries.
        /// </summary>
        None = 0x0,
        IncludeConfidential = 0x1,
        IncludeMedical = 0x2,
        IncludeSEN = 0x4,
        IncludeSummary = 0x8,
        IncludeNote = 0x10,
        // Names the export page and the plug-in use for the flags above.
        Confidential = IncludeConfidential, MedicalEducation = IncludeMedical, SENStatement = IncludeSEN,
        ExportConfidential = IncludeConfidential, ExportMedical = IncludeMedical, ExportSEN = IncludeSEN,
        ExportSummary = IncludeSummary, ExportNote = IncludeNote
    }
}
