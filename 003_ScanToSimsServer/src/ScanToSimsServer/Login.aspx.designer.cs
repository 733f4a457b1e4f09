namespace ScanToSimsServer
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlTable tblBackground;

        protected global::System.Web.UI.WebControls.TextBox tb7676;

        protected global::System.Web.UI.WebControls.ImageButton helpIcon;

        protected global::Telerik.Web.UI.RadToolTip RadToolTip1;

        protected global::System.Web.UI.WebControls.TextBox tb8877;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowDBsGap;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowDBs;

        protected global::System.Web.UI.WebControls.DropDownList cmbDBs;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label lblErrorSIMS;

        protected global::System.Web.UI.WebControls.Label lblErrorServer;

        protected global::System.Web.UI.WebControls.Image imgBranding;
    }
}
