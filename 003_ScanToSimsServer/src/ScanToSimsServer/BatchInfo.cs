/*
 * Plain data holder for one cover row; btnOkMultiple_Click fills it from client JSON by property
 * name, and lists of it feed the multiple cover-sheet report.
 */
namespace ScanToSimsServer
{
    public class BatchInfo
    {
        public string BatchID { get; set; }
        public string DocType { get; set; }
        public string DocStatus { get; set; }
        public string Summary { get; set; }
        public string Notes { get; set; }
        public string DocName { get; set; }
        public string UserName { get; set; }
        public string PersonType { get; set; }
        public string ActionDate { get; set; }
        public string Mode { get; set; }
        public string BarcodeBatchID { get; set; }
    }
}
