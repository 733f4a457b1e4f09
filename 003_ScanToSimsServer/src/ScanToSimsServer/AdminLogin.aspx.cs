/*
 * Serves the local administrator sign-in page. On each load it hides the master page's admin menu,
 * sets the tab title and picks a logo from the theme and branding settings; on the first request
 * it also clears the session sign-in state. The login button compares the typed user name and
 * password with two parameters read from the database. A match marks the session active and
 * redirects to General.aspx; any other outcome shows a client-side alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Web.Script.Serialization;

namespace ScanToSimsServer
{
    public partial class AdminLogin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The inner catch ignores a master page without an "AdminMenu" RadMenu (the `as`
                // cast then yields null), so the title and branding still get set.
                try
                {
                    (Master.FindControl("AdminMenu") as RadMenu).Visible = false;
                }
                catch
                {

                }

                this.Title = Application["TabText"].ToString();
                // Reset only on the first request, not on postbacks, so the values set by a
                // successful login click survive later round trips.
                if (!IsPostBack)
                {
                    Session["Active"] = false;

                    Session["SIMSPasswordIndex"] = "";
                    Session["DBFriendlyNameIndex"] = "";
                }

                // Branding is chosen only under the default theme; a branding value not listed
                // below leaves the image URL from the markup unchanged.
                if (WebsiteUtils.GetTheme() == ScanToSIMSEnums.Theme.Default)
                {
                    switch (WebsiteUtils.GetBranding())
                    {
                        case ScanToSIMSEnums.Branding.BRAVENOR:
                            imgBranding.ImageUrl = "~/BaseImages/DRADANOR_Logo.png";
                            break;
                        case ScanToSIMSEnums.Branding.Brother:
                            imgBranding.ImageUrl = "~/BaseImages/Brother_Logo_White.gif";
                            tblBackground.Attributes.Add("Class", "tableBackgroundBrother labelsBrother");
                            break;
                        case ScanToSIMSEnums.Branding.Sharp:
                            imgBranding.ImageUrl = "~/BaseImages/Sharp_Logo.png";
                            break;
                    }

                }
                else
                {
                    imgBranding.ImageUrl = "~/BaseImages/DMS_Logo.png";
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the stack trace and the page still renders.
                WebsiteUtils.ErrorLog("AdminLogin:Page_Load - " + ex.Message + System.Environment.NewLine + ex.StackTrace);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            try
            {
                string userName = tb7676.Text;
                string password = tb8877.Text;
                bool isvalid = false;

                // Both fields must be non-empty; string.Equals is an ordinal, case-sensitive
                // comparison, and the non-short-circuit `&` evaluates both sides.
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    string connectionString = Application["connectionString"].ToString();
                    string AdminUser = DRADANOR.Common.Utils.GetParam("LocalAdminUser", null, connectionString);
                    string AdminPassword = DRADANOR.Common.Utils.GetParam("LocalAdminPassword", null, connectionString);
                    if (AdminUser.Equals(userName) & AdminPassword.Equals(password))
                    {
                        isvalid = true;
                    }

                }
                if (isvalid)
                {
                    Session["Active"] = true;
                    Session["UserName"] = userName;
                    Session["Password"] = password;
     
                    // Passing false avoids the ThreadAbortException that ending the response would
                    // raise, which the catch below would otherwise turn into a wrong-password
                    // message.
                    Response.Redirect("General.aspx",false);
                }
                else
                {
                    ShowMessageBox("Incorrect Username or Password");
                }

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("AdminLogin:LoginButton - " + ex.Message);
                // Any exception, such as one from reading the parameters, produces the same
                // message as a wrong password.
                ShowMessageBox("Incorrect Username or Password");
            }
        }

        /// <summary>
        /// The script is registered once per request under the key "MessageBox", so a second call
        /// in the same request is ignored. The client handler removes itself after running, so the
        /// alert shows once per page load.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string cstext = "<script language='javascript'>" +
                    "function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" +
                    "</script>";

                this.ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
            }
        }
    }
}
