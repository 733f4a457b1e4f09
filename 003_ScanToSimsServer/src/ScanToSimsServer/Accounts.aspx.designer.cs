namespace ScanToSimsServer
{
    public partial class Account
    {
        protected global::System.Web.UI.WebControls.Panel ChngAdminPass;
        protected global::System.Web.UI.WebControls.Label lblGeneralGroupName;
        protected global::System.Web.UI.WebControls.TextBox txtCurrentPass;
        protected global::System.Web.UI.WebControls.TextBox txtNewPass;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmNew;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.WebControls.Panel ChngSimsUserPass;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox tbSimsUser;
        protected global::System.Web.UI.WebControls.TextBox tbSimsPass;
        protected global::System.Web.UI.WebControls.TextBox tbSimsPassConfirm;
        protected global::System.Web.UI.WebControls.Button simsSave;
        protected global::System.Web.UI.WebControls.Button simsClear;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel LoadingPanel1;
        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;
        protected global::Telerik.Web.UI.RadGrid gridDBs;
        protected global::System.Web.UI.WebControls.SqlDataSource DataSourceDBUsers;
    }
}
