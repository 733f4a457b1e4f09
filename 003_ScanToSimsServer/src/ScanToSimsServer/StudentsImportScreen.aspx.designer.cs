namespace ScanToSimsServer
{

    public partial class StudentsImportScreen
    {
        protected global::Telerik.Web.UI.RadToolTip RadToolTip1;

        protected global::Telerik.Web.UI.RadToolTip RadToolTip2;

        protected global::Telerik.Web.UI.RadProgressArea RadProgressArea1;

        protected global::System.Web.UI.WebControls.DropDownList cmbDocType;

        protected global::System.Web.UI.WebControls.DropDownList cmbDocStatus;

        protected global::System.Web.UI.WebControls.TextBox txtSummary;

        protected global::System.Web.UI.WebControls.TextBox txtNotes;

        protected global::System.Web.UI.WebControls.RadioButton rbOption2;

        protected global::System.Web.UI.WebControls.RadioButton rbUPN;

        protected global::System.Web.UI.WebControls.RadioButton rbAdmission;

        protected global::System.Web.UI.WebControls.RadioButton rbUPNAdmission;

        protected global::System.Web.UI.WebControls.DropDownList cmbSeparator;

        protected global::System.Web.UI.WebControls.DropDownList cmbFieldValue;

        protected global::Telerik.Web.UI.RadGrid gridResults;

        protected global::System.Web.UI.WebControls.Label labelFailed;
    }
}
