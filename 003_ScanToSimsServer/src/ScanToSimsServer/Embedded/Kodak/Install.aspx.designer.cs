namespace ScanToSimsServer.Embedded.Kodak
{
    public partial class Install
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form3;

        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}
