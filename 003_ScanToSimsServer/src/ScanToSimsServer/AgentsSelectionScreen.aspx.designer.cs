namespace ScanToSimsServer
{
    public partial class AgentsSelectionScreen
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden lblSelectedPeople;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden lblMultipleCoversheets;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden lblMode;
        protected global::Telerik.Web.UI.RadGrid gridOthers;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelectAll;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnClearAll;
        protected global::System.Web.UI.WebControls.CheckBox cbMulti;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUploadDocs;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGenerateCoverSheets;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGenerateTickets;
        protected global::Telerik.Web.UI.RadWindow windowConfirm;
        protected global::System.Web.UI.WebControls.DropDownList cmbDocType;
        protected global::System.Web.UI.WebControls.DropDownList cmbDocStatus;
        protected global::System.Web.UI.WebControls.TextBox txtSummary;
        protected global::System.Web.UI.WebControls.TextBox txtNotes;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowStickers;
        protected global::System.Web.UI.WebControls.CheckBox cbStickers;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowSingleDoubleSided;
        protected global::System.Web.UI.WebControls.CheckBox cbDoubleSided;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowMultipleDocuments;
        protected global::System.Web.UI.WebControls.CheckBox cbMultipleDocs;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowSameToAll;
        protected global::System.Web.UI.WebControls.CheckBox cbSameToAll;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow rowPrivate;
        protected global::System.Web.UI.WebControls.CheckBox cbPrivate;
        protected global::System.Web.UI.WebControls.Button btnOk;
        protected global::System.Web.UI.WebControls.Button btnOkUpload;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button5;
        protected global::Telerik.Web.UI.RadWindow windowMultipleSheets;
        protected global::Telerik.Web.UI.RadGrid gridMultiCoverSheets;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button2;
        protected global::AjaxControlToolkit.ModalPopupExtender pdfPopup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl popupDiv;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton hiddenBtn;
        protected global::Telerik.Web.UI.RadWindow windowUploadDocs;
        protected global::Telerik.Web.UI.RadAsyncUpload AsyncUpload1;
    }
}
