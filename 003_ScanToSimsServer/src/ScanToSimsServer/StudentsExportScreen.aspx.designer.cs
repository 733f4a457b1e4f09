namespace ScanToSimsServer
{

    public partial class StudentsExportScreen
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;

        protected global::Telerik.Web.UI.RadAjaxLoadingPanel LoadingPanel1;

        protected global::Telerik.Web.UI.RadAjaxPanel RadAjaxPanel1;

        protected global::System.Web.UI.WebControls.Label lblName;

        protected global::System.Web.UI.WebControls.CheckBox cbConfidential;

        protected global::System.Web.UI.WebControls.CheckBox cbMedical;

        protected global::System.Web.UI.WebControls.CheckBox cbSEN;

        protected global::System.Web.UI.WebControls.RadioButtonList rbZipType;

        protected global::Telerik.Web.UI.RadAsyncUpload AsyncUpload1;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Button btnExportZip;

        protected global::System.Web.UI.WebControls.CheckBox cbSummary;

        protected global::System.Web.UI.WebControls.CheckBox cbNote;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl panelResults;

        protected global::Telerik.Web.UI.RadGrid gridResults;

        protected global::Telerik.Web.UI.RadProgressManager RadProgressManager1;

        protected global::Telerik.Web.UI.RadProgressArea RadProgressArea1;

        protected global::Telerik.Web.UI.RadWindow windowZipPasssword;

        protected global::System.Web.UI.WebControls.TextBox txtZipPassword;

        protected global::System.Web.UI.WebControls.TextBox txtZipPasswordConfirm;
    }
}
