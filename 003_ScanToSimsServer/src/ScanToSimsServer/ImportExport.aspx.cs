/*
 * Declares two plain result shapes, one holding a per-student total and one describing an uploaded
 * document, plus the Admin master page that frames the administration screens. On each load the
 * master applies the application's theme skin, adds a theme stylesheet and sets the footer. It
 * builds the settings menu on the first request of an active session. It also registers a browser
 * timer that sends the user to the admin login once the session timeout has passed. Errors are
 * logged, except in the stylesheet step, which ignores them.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Data.SqlClient;
using DRADANOR.Common;

namespace ScanToSimsServer
{
    /// <summary>
    /// Holds a student's name, UPN and total. Total is a string, so whoever fills it decides the
    /// formatting.
    /// </summary>
    public class ImportExportResult
    { 
        public string Name { get; set; }
        public string UPN { get; set; }
        public string Total { get; set; }
    }

    /// <summary>
    /// Describes one uploaded document: the student identifiers, the file name, the PersonID it was
    /// matched to, and the document's type and status as text.
    /// </summary>
    public class BulkImportResult
    {
        public string Name { get; set; }
        public string UPN { get; set; }
        public string AdmissionNumber { get; set; }
        public string UploadedFile { get; set; }
        public int PersonID { get; set; }
        public string DocumentType { get; set; }
        public string DocumentStatus { get; set; }
    }
      
    public class Admin : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder myPlaceholder;
        protected RadWindowManager RadWindowManager1;
        protected RadSkinManager RadSkinManager1;
        protected RadFormDecorator RadFormDecorator1;
        protected HtmlForm form1;
        protected RadMenu AdminMenu;
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected ContentPlaceHolder ContentPlaceHolder1;
        protected Label lblFooter;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both skin names come from Application["Theme"]. A missing entry throws, and the
                // catch then skips everything after it, including the expiry script.
                this.RadSkinManager1.Skin = this.Application["Theme"].ToString(); 
                this.RadFormDecorator1.Skin = this.Application["Theme"].ToString(); 
                AddStyles();
                this.lblFooter.Text = this.Application["Footer"].ToString();
                // The single & evaluates both sides, so Session["Active"] is parsed on postbacks
                // too and a missing value throws there as well. The menu itself is built only on
                // the first request.
                if (!IsPostBack & bool.Parse(this.Session["Active"].ToString()))
                    this.BuildMenu();

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("function expireSession(){ \n");
                sb.Append(string.Format(" window.location = '{0}';\n", "AdminLogin.aspx"));
                sb.Append("} \n");
                // Session.Timeout is in minutes, so a value of 20 becomes 20 × 60000 = 1,200,000
                // ms. The timer starts when the browser runs the page's script, and each postback
                // re-registers it from zero.
                sb.Append(string.Format("setTimeout('expireSession()', {0}); \n", (this.Session.Timeout * 60000)));
                // The page type plus the "expirescript" key register the block only once per page,
                // and true makes ASP.NET wrap it in script tags.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "expirescript", sb.ToString(), true);
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Admin.Master:Page_Load - " + ex.Message);
            }
        }

        private void AddStyles()
        {
            try
            {
                // The theme comes from WebsiteUtils.GetTheme, not from Application["Theme"]. Only
                // BRAVENOR and DMS add a stylesheet, and any other value leaves the header
                // unchanged. Exceptions, for example from a head without runat=server, are
                // ignored.
                ScanToSIMSEnums.Theme theme = WebsiteUtils.GetTheme();

                switch (theme)
                {
                    case ScanToSIMSEnums.Theme.BRAVENOR:
                        {
                            HtmlLink link = new HtmlLink();
                            link.Href = "/themes/theme.css";
                            link.Attributes["rel"] = "stylesheet";
                            link.Attributes["type"] = "text/css";
                            this.Page.Header.Controls.Add(link);
                        }
                        break;
                    case ScanToSIMSEnums.Theme.DMS:
                        {
                            HtmlLink link = new HtmlLink();
                            link.Href = "/themes/themeDMS.css";
                            link.Attributes["rel"] = "stylesheet";
                            link.Attributes["type"] = "text/css";
                            this.Page.Header.Controls.Add(link);
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        public void BuildMenu()
        {
            try
            {
                // Checks the same session flag as Page_Load, since BuildMenu is public and can be
                // called on its own. When the flag is false the user is redirected and the menu is
                // left as it was.
                if (!bool.Parse(this.Session["Active"].ToString()))            
                   this.Response.Redirect("AdminLogin.aspx", false);           
                else
                {
                    // Clearing first keeps repeated calls from duplicating the eight items, which
                    // are shown in the order they are added.
                    this.AdminMenu.Items.Clear();

                    RadMenuItem menuItem = new RadMenuItem();
                    menuItem.Text = "General Settings";
                    menuItem.NavigateUrl = "General.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "License Settings";
                    menuItem.NavigateUrl = "License.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "Account Settings";
                    menuItem.NavigateUrl = "Account.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "Device Setup";
                    menuItem.NavigateUrl = "EmbeddedSettings.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "Security Settings";
                    menuItem.NavigateUrl = "SecuritySettings.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "Email Settings";
                    menuItem.NavigateUrl = "EmailSettings.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    menuItem.Text = "Event Log Viewer";
                    menuItem.NavigateUrl = "EventLogViewer.aspx";
                    this.AdminMenu.Items.Add(menuItem);

                    menuItem = new RadMenuItem();
                    // The logout entry shows the session's user name. If UserName is missing, the
                    // exception is logged after the first seven items have already been added.
                    menuItem.Text = "Logout " + this.Session["UserName"].ToString();
                    menuItem.NavigateUrl = "AdminLogin.aspx";
                    this.AdminMenu.Items.Add(menuItem);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Admin.Master:BuildMenu - " + ex.Message);
            }
        }
    }
}
