/*
 * Landing page after user sign-in that offers the scan, search and import/export entry points.
 * Page_Load checks the SIMSActive flag, hides the master menu, clears the admin flag on the first
 * load and calls CheckPermissions. CheckPermissions asks the session's plugin which record types
 * the user may see and builds one label-to-page map per area. Each map is stored in session for
 * other pages' menus, and its first page becomes that area's link target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web;
using Telerik.Web.UI;


namespace ScanToSimsServer
{
    public partial class Menu : System.Web.UI.Page
    {
        /// <summary>
        /// Both values are set on every request, postbacks included; the logout text carries the
        /// session user name.
        /// </summary>
        public string TicketTypeText = "";
        public string LogoutButtonText = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    ClientScriptManager cs = Page.ClientScript;
                    RadMenu mainMenu;
                    try
                    {
                        // A master page without MainMenu makes the next line throw; the outer
                        // catch logs this, and the rest of Page_Load is skipped.
                        mainMenu = Master.FindControl("MainMenu") as RadMenu;
                        mainMenu.Visible = false;
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // Browsers not reported as "IE" get the beveled class on all three buttons.
                    if (Request.Browser.Browser != "IE")
                    {
                        searchButton.Attributes.Add("class", "beveled");
                        coversheetButton.Attributes.Add("class", "beveled");
                        importExportButton.Attributes.Add("class", "beveled");
                    }

                    Title = Application["TabText"].ToString();

                    if (!IsPostBack)
                    {
                        // Clearing Active on the first load ends any admin session, so admin pages
                        // such as EmbeddedSettings then redirect to AdminLogin.aspx.
                        Session["Active"] = false;                     
                    }

                    TicketTypeText = "Scan Documents";
                    LogoutButtonText = "Logout " + Session["SIMSUserName"].ToString();

                    CheckPermissions();
                }
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("SelectionPage:Page_Load - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void CheckPermissions()
        {
            try
            {
                string[] domainPlusUser = Session["SIMSUserName"].ToString().Split('\\');
                if (domainPlusUser.Length == 2)
                {
                    Impersonator imp = new Impersonator(domainPlusUser[1], domainPlusUser[0], Session["SIMSPassword"].ToString());
                }

                // If Session "Plugin" is missing, the calls below throw, and the catch leaves the
                // links as they were.
                GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin selectedPlugin = (GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin)Session["Plugin"];

                bool canSeeAgencies = selectedPlugin.Instance.CanSeeAgencyDocuments();
                bool canSeeContacts = selectedPlugin.Instance.CanSeeContactDocuments();
                bool canSeeStaffs = selectedPlugin.Instance.CanSeeStaffDocuments();
                bool canSeeStudents = selectedPlugin.Instance.CanSeeStudentDocuments();

                // The search link is hidden when none of the four record types is visible.
                if (!canSeeStaffs && !canSeeAgencies && !canSeeContacts && !canSeeStudents)
                {
                    searchLink.Visible = false;
                }

                // Keys are menu labels and values are page URLs; Add throws on a repeated label,
                // so each label appears only once per map.
                Dictionary<string, string> scanAccess = new Dictionary<string, string>();
                Dictionary<string, string> searchAccess = new Dictionary<string, string>();
                Dictionary<string, string> importExportAccess = new Dictionary<string, string>();

                if (canSeeStudents)
                {
                    scanAccess.Add("Students", "StudentsSelectionScreen.aspx");
                    searchAccess.Add("Students", "StudentsSearchScreen.aspx");
                    importExportAccess.Add("Export", "StudentsExportScreen.aspx");
                    importExportAccess.Add("Import", "StudentsImportScreen.aspx");
                    scanAccess.Add("Applications", "PreAdmissionSelectionScreen.aspx");
                }

                if (canSeeStaffs)
                {
                    scanAccess.Add("Staff", "StaffSelectionScreen.aspx");
                    searchAccess.Add("Staff", "StaffSearchScreen.aspx");
                }

                if (canSeeContacts)
                {
                    scanAccess.Add("Contacts", "ContactsSelectionScreen.aspx");
                    searchAccess.Add("Contacts", "ContactsSearchScreen.aspx");
                }

                if (canSeeAgencies)
                {
                    scanAccess.Add("Agents", "AgentsSelectionScreen.aspx");
                    searchAccess.Add("Agents", "AgentsSearchScreen.aspx");
                }

                // These fixed entries are added whatever the permissions, so every map has at
                // least one entry and First() cannot throw. With no permissions, search links to
                // DeleteActionLog.aspx and import/export to ImportExportLog.aspx.
                scanAccess.Add("Batch Manager", "BatchManager.aspx");
                scanAccess.Add("Audit Trail", "JobLogs.aspx");
                searchAccess.Add("Action Log", "DeleteActionLog.aspx");
                importExportAccess.Add("Action Log", "ImportExportLog.aspx");

                scanLink.HRef = scanAccess.Values.First();
                // JobLogs reads ScanAccessList in its PreRender step to build its menu.
                Session["ScanAccessList"] = scanAccess;

                searchLink.HRef = searchAccess.Values.First();
                Session["SearchAccessList"] = searchAccess;

                importExportLink.HRef = importExportAccess.Values.First();
                Session["ImportExportAccessList"] = importExportAccess;
            }
            catch (Exception ex)
            {
                ScanToSimsServer.WebsiteUtils.ErrorLog("SelectionPage:CheckPermissions - " + ex.Message);
            }
        }
    }
}
