namespace ScanToSimsServer
{
    public partial class ContactsSearchScreen
    {
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
        protected global::System.Web.UI.WebControls.TextBox searchText;
        protected global::System.Web.UI.WebControls.Button searchButton;
        protected global::Telerik.Web.UI.RadGrid gridSearchResults;
    }
}
