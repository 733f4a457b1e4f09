namespace ScanToSimsServer
{
    public partial class EmailSettings
    {
        protected global::System.Web.UI.WebControls.Panel pnlEmailSettings;
        protected global::System.Web.UI.WebControls.Label lblGeneralGroupName;
        protected global::System.Web.UI.WebControls.TextBox txtMailServer;
        protected global::System.Web.UI.WebControls.TextBox txtMailPort;
        protected global::System.Web.UI.WebControls.TextBox txtMailUser;
        protected global::System.Web.UI.WebControls.TextBox txtMailPassword;
        protected global::System.Web.UI.WebControls.CheckBox cbMailSSL;
        protected global::System.Web.UI.WebControls.TextBox txtFromAddress;
        protected global::System.Web.UI.WebControls.ImageButton helpIcon;
        protected global::Telerik.Web.UI.RadToolTip RadToolTip1;
        protected global::System.Web.UI.WebControls.TextBox txtFreeText;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnClear;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnTestEmail;
        protected global::Telerik.Web.UI.RadWindow windowTestEmailSettings;
        protected global::System.Web.UI.WebControls.Literal Literal17;
        protected global::System.Web.UI.WebControls.TextBox tbDestEmailAddress;
        protected global::System.Web.UI.WebControls.Literal Literal18;
        protected global::System.Web.UI.WebControls.TextBox tbTestEmailAddressResult;
        protected global::Telerik.Web.UI.RadButton RadButton2;
        protected global::Telerik.Web.UI.RadButton RadButton3;
    }
}
