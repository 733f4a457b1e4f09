/*
 * Admin page holding the event-log grid; its code only sends sessions without the Active flag to
 * AdminLogin.aspx.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;

namespace ScanToSimsServer
{
    public partial class EventLogViewer : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!bool.Parse(Session["Active"].ToString()))
                {
                    // Passing false lets the request finish without a thread abort; the redirect
                    // takes effect when the response is sent.
                    Response.Redirect("AdminLogin.aspx", false);
                }
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("EventLogViewer:Page_Load - " + ex.Message);
            }
        }
    }
}
