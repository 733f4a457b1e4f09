namespace ScanToSimsServer
{
    public partial class ImportExportLog
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadGrid gridLogs;
    }
}
