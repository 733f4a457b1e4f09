namespace ScanToSimsServer
{
    public partial class JobLogs
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadGrid gridLogs;
    }
}
