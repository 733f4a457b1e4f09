namespace ScanToSimsServer
{
    public partial class DeleteActionLog
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadGrid gridLogs;

        protected global::Telerik.Web.UI.RadGrid gridSearchHistory;
    }
}
