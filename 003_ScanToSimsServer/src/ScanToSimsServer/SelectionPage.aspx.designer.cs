namespace ScanToSimsServer
{
    public partial class Menu
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor scanLink;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl coversheetButton;

        protected global::System.Web.UI.WebControls.Image coversheetButtonImage;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor searchLink;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl searchButton;

        protected global::System.Web.UI.WebControls.Image searchButtonImage;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor importExportLink;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl importExportButton;

        protected global::System.Web.UI.WebControls.Image Image1;
    }
}
