namespace ScanToSimsServer
{
    public partial class EventLogViewer
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadGrid gridEventLogs;
    }
}
