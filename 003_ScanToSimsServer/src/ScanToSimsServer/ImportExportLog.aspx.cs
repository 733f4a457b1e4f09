/*
 * Code-behind for a page that sends a visitor back to Login.aspx unless the session is flagged
 * active. Before rendering, it rebuilds the master page's menu from the session entry
 * "ImportExportAccessList".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ScanToSimsServer
{
    public partial class ImportExportLog : System.Web.UI.Page
    {
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Rebuild the menu.
            Master.BuildMenu((System.Collections.Generic.Dictionary<String, String>)Session["ImportExportAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Boolean active;
                Object sessionActive = Session["SIMSActive"];
                // The stored value passes only if its ToString text parses as true. A stored
                // Boolean true gives "True", which passes.
                if (sessionActive == null || !Boolean.TryParse(sessionActive.ToString(), out active) || !active)
                {
                    Response.Redirect("Login.aspx", false);
                }
            }
            catch (Exception ex)
            {
                // to error log
                WebsiteUtils.ErrorLog("ImportExportLog:Page_Load - " + ex.Message);
                // Any exception during the check is logged and also ends in a redirect, so a
                // failed check never leaves the visitor on the page.
                Response.Redirect("Login.aspx", false);
            }
        }

        public Main Master
        {
            get { return (Main)base.Master; }
        }

    }
}
