/*
 * Audit-trail page that shows the job-log grid to signed-in users and builds the master page's
 * menu from the scan links stored in session.
 */
using System;
using System.Collections.Generic;

using System.Web.UI;


namespace ScanToSimsServer
{
    public partial class JobLogs : System.Web.UI.Page
    {
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // ScanAccessList is the label-to-page map that the selection page's CheckPermissions
            // saves.
            Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                }
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("JobLogs:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Gives typed access to the Main master page, so BuildMenu can be called.
        /// </summary>
        public new Main Master
        {
            get { return ((Main)base.Master); }
        }
    }
}
