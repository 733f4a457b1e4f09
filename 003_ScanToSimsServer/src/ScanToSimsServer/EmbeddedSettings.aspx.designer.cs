namespace ScanToSimsServer
{
    public partial class EmbeddedSettings
    {
        protected global::Telerik.Web.UI.RadScriptBlock RadScriptBlock1;

        protected global::System.Web.UI.WebControls.Panel panelManufacturers;

        protected global::System.Web.UI.WebControls.Label lblGeneralGroupName;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trManufacturer;

        protected global::System.Web.UI.WebControls.DropDownList cmbManufacturers;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPath;

        protected global::System.Web.UI.WebControls.TextBox txtPath;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trServer;

        protected global::System.Web.UI.WebControls.TextBox txtServer;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trFolder;

        protected global::System.Web.UI.WebControls.TextBox txtFolder;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trFTPPhysical;

        protected global::System.Web.UI.WebControls.TextBox txtFTPPhysical;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUsername;

        protected global::System.Web.UI.WebControls.Label lblUserName;

        protected global::System.Web.UI.WebControls.TextBox txtEmbedUsername;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPassword;

        protected global::System.Web.UI.WebControls.Label lblPassword;

        protected global::System.Web.UI.WebControls.TextBox txtEmbedPassword;

        protected global::System.Web.UI.WebControls.DropDownList cmbColourMode;

        protected global::System.Web.UI.WebControls.DropDownList cmbResolutions;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trSharpRotation;

        protected global::System.Web.UI.WebControls.CheckBox chkSharpRotate;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmbeddedPaths;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnClear;
    }
}
