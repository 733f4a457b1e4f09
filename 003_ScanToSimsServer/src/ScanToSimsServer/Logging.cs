/*
 * Plain data records for the server's logs: event log entries, document actions, search history
 * and import/export results. The classes hold properties only, with no behaviour; each pairs
 * numeric codes such as person type with a separate description string, so readers can show text
 * without a lookup of their own.
 */
using System;
using System.Data.Linq;
using System.Web;
using SimsBridgeInterface;


namespace ScanToSimsServer
{
    /// <summary>
    /// Carries the time twice: once as display text in DateTime and once as a DateTime value in
    /// eventtime.
    /// </summary>
    public class EventLogRecord
    {
        public int EventID { get; set; }
        public string DateTime { get; set; }
        public string Description { get; set; }
        public DateTime eventtime { get; set; }


    }

    /// <summary>
    /// One document action; SIMSDBFriendlyName is the same kind of database name that keys the
    /// document, person and link rows in the index.
    /// </summary>
    public class ActionLog
    {
        public int ActionType { get; set; }
        public int PersonID { get; set; }
        public string PersonName { get; set; }
        public int PersonType { get; set; }          
        public string DocumentType { get; set; }    
        public string DocumentStatus { get; set; }
        public string Summary { get; set; }
        public string Notes { get; set; }
        public string DocumentName { get; set; }
        public string UserName { get; set; }
        public DateTime ActionDate { get; set; }
        public string Comments { get; set; }
        public string PersonTypeDescription { get; set; }
        public string Action { get; set; }
        public string SIMSDBFriendlyName { get; set; }
    }

    /// <summary>
    /// One recorded search, with the text entered, who ran it and when.
    /// </summary>
    public class SearchHistory
    {
        public int PersonType { get; set; }
        public string SearchText { get; set; }
        public string UserName { get; set; }
        public DateTime ActionDate { get; set; }
        public string PersonTypeDescription { get; set; }
    }

    /// <summary>
    /// One import or export result, with its numeric Type beside TypeDescription and the outcome as
    /// text in Result.
    /// </summary>
    public class ImportExportLogs
    {
        public int Type { get; set; }
        public string TypeDescription { get; set; }
        public int PersonID { get; set; }
        public string PersonName { get; set; }
        public int PersonType { get; set; }
        public string DocumentType { get; set; }
        public string DocumentStatus { get; set; }
        public string DocumentName { get; set; }
        public string UserName { get; set; }
        public DateTime ProcessDate { get; set; }
        public string PersonTypeDescription { get; set; }
        public string Result { get; set; }
    }
}
