namespace ScanToSimsServer
{
    public partial class SecuritySettings
    {
        protected global::System.Web.UI.WebControls.Panel panelSettings;

        protected global::System.Web.UI.WebControls.Label lblName;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox cbEnableSecurity;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPIN;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rbPINSystem;

        protected global::System.Web.UI.WebControls.TextBox txtPIN;

        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton rbPINUser;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel LoadingPanel1;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::Telerik.Web.UI.RadGrid gridUsers;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnClear;

        protected global::System.Web.UI.WebControls.SqlDataSource DataSourceUsers;
    }
}
