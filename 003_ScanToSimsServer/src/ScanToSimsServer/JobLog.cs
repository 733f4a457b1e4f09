/*
 * Holds one row of job history for display, with every field, the date included, kept as text.
 */
using System.Data.Linq;
using System.Web;
using SimsBridgeInterface;


namespace ScanToSimsServer
{
    public class JobLog
    {
        public string JobID { get; set; }
        public string JobStatus { get; set; }
        public string Summary { get; set; }
        public string Notes { get; set; }
        public string Mode { get; set; }
        public string UserName { get; set; }
        public string PersonType { get; set; }
        /// <summary>
        /// Kept as a string here, whereas ActionLog and SearchHistory hold their dates as DateTime.
        /// </summary>
        public string ActionDate { get; set; }
        public string PersonName { get; set; }
    }
}
