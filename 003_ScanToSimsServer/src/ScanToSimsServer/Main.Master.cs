/*
 * Master page shared by the site's pages. On each load it applies the Application theme to the
 * Telerik skin and form decorator, adds a theme stylesheet link and sets the footer. It also
 * registers a client timer that sends the browser to Login.aspx once the session timeout has
 * passed, and shows the demo label in demo mode. The public BuildMenu rebuilds MainMenu with Home
 * first, then entries from a given or default link map, then Logout; it redirects to Login.aspx
 * when Session["SIMSActive"] is not true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using Telerik.Web.UI;

namespace ScanToSimsServer
{
    public class Main : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder myPlaceholder;
        protected Telerik.Web.UI.RadWindowManager RadWindowManager1;
        protected Telerik.Web.UI.RadSkinManager RadSkinManager1;
        protected Telerik.Web.UI.RadFormDecorator RadFormDecorator1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblDemoMode;
        protected Telerik.Web.UI.RadMenu MainMenu;
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.WebControls.Label lblFooter;

        /// <summary>
        /// All steps share one try block. A missing Application or Session entry, such as Theme,
        /// stops every step after it, including the timer script and the demo label, and is only
        /// logged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                RadSkinManager1.Skin = Application["Theme"].ToString();
                RadFormDecorator1.Skin = Application["Theme"].ToString();
                AddStyles();

                lblFooter.Text = Application["Footer"].ToString();

                //add script
                StringBuilder sb = new StringBuilder();
                sb.Append("function expireSession(){ \n");
                sb.Append(String.Format(" window.location = '{0}';\n","Login.aspx"));
                sb.Append("} \n");
                // Session.Timeout is in minutes and setTimeout takes milliseconds, so 20 minutes
                // gives 1200000. The redirect happens in the browser only; it does not end the
                // server session.
                sb.Append(String.Format("setTimeout('expireSession()', {0}); \n", Session.Timeout * 60000));
                // Passing true wraps the text in script tags, and the type/key pair stops it from
                // being registered twice in one request.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "expirescript", sb.ToString(), true);

                // This is a direct unboxing cast, so a missing DemoMode entry throws and is
                // logged, leaving lblDemoMode as the markup set it.
                if ((bool)Session["DemoMode"])
                {
                    lblDemoMode.Visible = true;
                }
                else
                {
                    lblDemoMode.Visible = false;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Main.Master:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a stylesheet link to the page head for the BRAVENOR and DMS themes; any other theme
        /// adds no link. This needs a server-side head (Page.Header), and any error is ignored.
        /// </summary>
        private void AddStyles()
        {
            try
            {
                ScanToSIMSEnums.Theme theme = WebsiteUtils.GetTheme();
                switch (theme)
                {
                    case ScanToSIMSEnums.Theme.BRAVENOR:
                        {
                            HtmlLink gridCss = new HtmlLink();
                            gridCss.Href = "/themes/theme.css";
                            gridCss.Attributes["rel"] = "stylesheet";
                            gridCss.Attributes["type"] = "text/css";
                            Page.Header.Controls.Add(gridCss);
                            break;
                        }                       
                    case ScanToSIMSEnums.Theme.DMS:
                        {
                            HtmlLink gridCss = new HtmlLink();
                            gridCss.Href = "/themes/themeDMS.css";
                            gridCss.Attributes["rel"] = "stylesheet";
                            gridCss.Attributes["type"] = "text/css";
                            Page.Header.Controls.Add(gridCss);
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds MainMenu from linkUrls, where each key picks the icon; a null argument uses the
        /// default seven-entry map. Items follow the order in which the dictionary enumerates,
        /// between Home and Logout. A key not in the recognised list, such as "Reports", gets no
        /// item, so a page appears only if its key matches exactly. The method needs
        /// Session["SIMSActive"] as bool text and Session["SIMSUserName"] for the Logout caption.
        /// </summary>
        public void BuildMenu(Dictionary<string, string> linkUrls)
        {
            try
            {
                if (linkUrls == null)
                {
                    linkUrls = new Dictionary<string, string>
                    {
                        {"Students","StudentsSelectionScreen.aspx"},
                        {"Applications","PreAdmissionSelectionScreen.aspx"},
                        {"Staff","StaffSelectionScreen.aspx"},
                        {"Contacts","ContactsSelectionScreen.aspx"},
                        {"Agents","AgentsSelectionScreen.aspx"},
                        {"Batch Manager","BatchManager.aspx"},
                        {"Audit Trail","JobLogs.aspx"}
                    };
                }

                // Any value other than case-insensitive "True" redirects. A missing entry throws
                // and is logged without redirecting.
                if (bool.Parse(Session["SIMSActive"].ToString()))
                {
                    // Clearing first means that calling BuildMenu again does not duplicate items.
                    MainMenu.Items.Clear();
                    RadMenuItem item;

                    item = new RadMenuItem();
                    item.Text = "Home";
                    item.ImageUrl = "Icons/home_32.png";
                    item.NavigateUrl = "Menu.aspx";
                    MainMenu.Items.Add(item);

                    foreach (var pair in linkUrls)
                    {
                        if (pair.Key.Equals("Students"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/student_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Staff"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/staff_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Contacts"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/contacts_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Agents"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/agents_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Batch Manager"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/data_management_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Audit Trail") || pair.Key.Equals("Action Log"))
                        {
                            // "Audit Trail" and "Action Log" share this icon, so callers may use
                            // either label.
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/job_list_zoom_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Export"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/export_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Import"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/import_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                        else if (pair.Key.Equals("Applications"))
                        {
                            item = new RadMenuItem();
                            item.Text = pair.Key;
                            item.ImageUrl = "Icons/admissions_32.png";
                            item.NavigateUrl = pair.Value;
                            MainMenu.Items.Add(item);
                        }
                    }

                    item = new RadMenuItem();
                    // If SIMSUserName is missing, this throws after Home and the links have been
                    // added, so the menu ends up with no Logout item.
                    item.Text = "Logout " + Session["SIMSUserName"].ToString();
                    item.ImageUrl = "Icons/lock_32.png";
                    item.NavigateUrl = "Login.aspx";
                    MainMenu.Items.Add(item);
                }
                else
                {
                    //forward to login page
                    Response.Redirect("Login.aspx", true);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A redirect with endResponse true ends the request by raising
                // ThreadAbortException. Rethrowing it keeps it out of the general catch, so a
                // normal redirect is not logged as an error.
                throw;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Main.Master:BuildMenu - " + ex.Message);
            }
        }

    }
}
