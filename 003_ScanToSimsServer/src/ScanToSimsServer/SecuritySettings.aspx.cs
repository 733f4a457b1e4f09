/*
 * Runs the admin page for device security. Visitors without an active admin session are redirected
 * away. On first load the page shows the current settings from application state, and on save it
 * checks the PIN, writes three Name/Value rows to the Params table and copies them into
 * application state. Page_Load reads that shared state, btnSave_Click writes it, and the static
 * GetPINLoginType reads the PIN mode back for client script. Messages reach the browser as a
 * one-time startup script. A database combo lists connect.ini entries and keeps the chosen one in
 * session.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using DRADANOR.Common;
using Telerik.Web.UI;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ScanToSimsServer
{
    public partial class SecuritySettings : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                object active = Session["Active"];
                bool isActive;

                // A missing or non-boolean Active session value counts as logged out.
                if (active == null || !bool.TryParse(active.ToString(), out isActive) || !isActive)
                {
                    // Passing true ends the response here, so no other page code runs for a
                    // visitor who is not logged in.
                    Response.Redirect("AdminLogin.aspx", true);
                }
                else
                {
                    // Controls are filled only on the first request, because on a postback this
                    // would overwrite what the admin typed before btnSave_Click reads it.
                    if (!IsPostBack)
                    {
                        txtPIN.Text = Application["DeviceSecurityPIN"].ToString();
                        // Calling ToString and then Parse accepts both a stored bool and its text
                        // form, such as "True".
                        cbEnableSecurity.Checked = bool.Parse(Application["EnableDeviceSecurity"].ToString());
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Ending the response in Response.Redirect raises this exception, so it is
                // rethrown and a normal redirect is not logged as an error.
                throw;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("SecuritySettings:Page_Load - " + ex.Message);
            }
        }

        //Save the settings
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string connString = Application["connectionString"].ToString();
            SqlConnection conn = new SqlConnection(HttpContext.Current.Application["connectionString"].ToString());

            try
            {
                string PIN = txtPIN.Text;

                bool EnableSecurity = cbEnableSecurity.Checked;

                //If system PIN and security enabled, ensure its a valid PIN
                if (EnableSecurity && rbPINSystem.Checked)
                {
                    // The length must be 4 to 8 inclusive. "123" is rejected here, while "1234"
                    // and "12345678" go on to the numeric check, where for example "12a4" fails.
                    if (PIN.Length > 3 && PIN.Length < 9)
                    {
                        int PINValue;

                        //check its a number
                        if (!int.TryParse(PIN, out PINValue))
                        {
                            ShowMessageBox("PIN has to contain numeric characters");

                            return;
                        }
                    }
                    else
                    {
                        ShowMessageBox("PIN has to contain 4-8 characters");

                        return;
                    }
                }

                using (conn)
                {
                    conn.Open();

                    // Works as an upsert: the UPDATE runs first, and the pair is inserted with the
                    // Description parameter only when no row matched.
                    SqlCommand comm = new SqlCommand("UPDATE Params " +
                        "SET Value=@Value " +
                        "WHERE Name=@Name " +
                        " IF @@ROWCOUNT=0 " +
                        " INSERT INTO params (Name,Value,Description) " +
                        " VALUES (@Name,@Value,@Description )", conn);

                    // One command is reused for all three settings. Only @Name and @Value change
                    // between runs, and @Description stays empty.
                    comm.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                    comm.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);
                    comm.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar).Value = "";

                    comm.Parameters["@Name"].Value = "EnableDeviceSecurity";
                    comm.Parameters["@Value"].Value = EnableSecurity.ToString();
                    comm.ExecuteNonQuery();
                    // Application state is set only after its row is written, so a failed write
                    // keeps the old cached value for that setting, while settings written earlier
                    // in this method stay saved.
                    Application["EnableDeviceSecurity"] = EnableSecurity;

                    comm.Parameters["@Name"].Value = "DeviceSecurityPIN";
                    // The database gets the encrypted PIN, while application state keeps the plain
                    // text, which Page_Load puts back into the box.
                    comm.Parameters["@Value"].Value = Utils.encrypt(PIN, "ENCRYPTION_KEY_PLACEHOLDER");
                    comm.ExecuteNonQuery();
                    Application["DeviceSecurityPIN"] = PIN;

                    ScanToSIMSEnums.DeviceSecurityPINMode mode = ScanToSIMSEnums.DeviceSecurityPINMode.System;

                    if (rbPINUser.Checked)
                    {
                        mode = ScanToSIMSEnums.DeviceSecurityPINMode.User;
                    }

                    comm.Parameters["@Name"].Value = "DeviceSecurityPINMode";
                    // The database stores the enum's integer, but application state holds the enum
                    // value itself, which GetPINLoginType casts back.
                    comm.Parameters["@Value"].Value = (int)mode;
                    comm.ExecuteNonQuery();
                    Application["DeviceSecurityPINMode"] = mode;

                    ShowMessageBox("Settings Saved");
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("SecuritySettings:btnSave_Click - " + ex.Message);
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the text box is emptied; nothing is stored until btnSave_Click runs.
                txtPIN.Text = "";
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("SecuritySettings:btnClear_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// This is a static page method called from client script. It has no page instance, so it
        /// reads application state through HttpContext.Current.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetPINLoginType()
        {
            string mode = "";

            try
            {
                // If the setting is missing, the cast throws, the error is logged and an empty
                // string is returned.
                if ((ScanToSIMSEnums.DeviceSecurityPINMode)HttpContext.Current.Application["DeviceSecurityPINMode"] == ScanToSIMSEnums.DeviceSecurityPINMode.User)
                {
                    mode = "User";
                }
                else
                {
                    mode = "System";
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("SecuritySettings:GetPINLoginType - " + ex.Message);
            }

            return mode;
        }

        protected void ShowMessageBox(string message)
        {
            // Because the key is fixed, only the first message in a request is registered and
            // later calls in that request are dropped.
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                // The function f runs when the client AJAX framework finishes loading, then
                // removes itself so that later partial loads don't show the alert again.
                String cstext1 = "<script language='javascript'>function f(){radalert('" +
                    message +
                    "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";

                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext1);
            }
        }

        //Populate the combo with available databases
        protected void cmbDBs_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox combo = (RadComboBox)sender;
                // The list is cleared first so that repeated item requests don't add duplicate
                // entries.
                combo.Items.Clear();
                RadComboBoxItem item;

                //Read the databases listed in connect.ini
                Dictionary<string, SIMSDBInfo> inidbs = Utils.ReadConnectIniForMultipleDBs(System.Environment.CurrentDirectory + "\\connect.ini");

                if (inidbs.Count > 0)
                {
                    foreach (KeyValuePair<string, SIMSDBInfo> kvp in inidbs)
                    {
                        item = new Telerik.Web.UI.RadComboBoxItem();

                        // Each connect.ini key becomes both the shown text and the value, and
                        // OnSelectedIndexChangedHandler later stores that value in session.
                        item.Text = kvp.Key;
                        item.Value = kvp.Key;
                        combo.Items.Add(item);
                        item.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("SecuritySettings:cmbDBs_ItemsRequested - " + ex.Message);
            }
        }

        protected void OnSelectedIndexChangedHandler(object sender, Telerik.Web.UI.RadComboBoxSelectedIndexChangedEventArgs e)
        {
            //Remember the DB which was selected
            try
            {
                // The session key keeps the chosen database across later requests in this session.
                Session["DBNameUserSetup"] = e.Value;
            }
            catch { }
        }
    }
}
