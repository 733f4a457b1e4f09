namespace ScanToSimsServer
{
    public partial class AdminLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable tblBackground;
        protected global::System.Web.UI.WebControls.TextBox tb7676;
        protected global::System.Web.UI.WebControls.TextBox tb8877;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label lblError;
        protected global::System.Web.UI.WebControls.Image imgBranding;
    }
}
