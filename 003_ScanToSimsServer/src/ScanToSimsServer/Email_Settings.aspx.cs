/*
 * Serves the email settings page: the first load fills the form from values cached in Application
 * state, and Save writes each field to the Params table and refreshes the matching Application
 * entry. The mail password is written only when a new one is typed, encrypted, and is not cached
 * in Application or shown back. TestEmailSettings is a page method called from script. It reads
 * the stored values back from Params, decrypts the password and sends one test message, returning
 * a text result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Web.Services;
using System.Data.SqlClient;

namespace ScanToSimsServer
{
    public partial class EmailSettings : System.Web.UI.Page
    {
        /// <summary>
        /// The Application entries must already exist; a missing one makes ToString throw, the
        /// remaining fields stay unfilled and the error is logged.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!bool.Parse(Session["Active"].ToString()) )
                {
                    // With endResponse false the redirect does not stop execution, so the return
                    // is what keeps the form from being filled for an inactive session.
                    Response.Redirect("AdminLogin.aspx",false);
                    return;
                }


                // Filling only on the first request keeps values typed before a postback; the
                // password box stays empty, so saving without typing one keeps the stored
                // password.
                if (!IsPostBack)
                {
                    txtMailServer.Text = Application["MailServer"].ToString();
                    txtMailPort.Text = Application["MailServerPort"].ToString();
                    txtMailUser.Text = Application["MailUser"].ToString();
                    // btnSave caches this as a bool, whose ToString gives "True" or "False", both
                    // accepted by bool.Parse.
                    cbMailSSL.Checked = bool.Parse(Application["MailServerUseSSL"].ToString());
                    txtFromAddress.Text = Application["FromAddress"].ToString();
                    txtFreeText.Text = Application["AdditionalEmailText"].ToString();
                }
                

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("EmailSettings:Page_Load - " + ex.Message + System.Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only resets the form; saving after Clear writes empty strings for every field except the
        /// password, which is skipped when empty.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtMailServer.Text = "";
                txtMailPort.Text = "";
                txtMailUser.Text = "";
                txtMailPassword.Text = "";
                txtFromAddress.Text = "";
                cbMailSSL.Checked = false;
                txtFreeText.Text = "";
            }
            catch (Exception exc)
            {
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Page_Load's redirect does not end the request, so postback events still run
            // afterwards; this check keeps an inactive session from saving.
            if (!bool.Parse(Session["Active"].ToString()))
                return;
            // Created outside the try so the finally block can reach it; a malformed connection
            // string throws here and is not logged.
            SqlConnection conn = new SqlConnection(Application["connectionString"].ToString());
            try
            {
                using (conn)
                {
                    conn.Open();
                    // One command is reused for every setting; each run updates the named row if
                    // present or inserts it with an empty Description.
                    SqlCommand cmd = new SqlCommand("IF EXISTS (SELECT Name FROM Params WHERE Name=@Name) " +
                                                    " UPDATE Params SET Value = @Value WHERE Name = @Name " +
                                                    " ELSE INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ", conn);
                    cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                    cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);

                    cmd.Parameters["@Name"].Value = "MailServer";
                    cmd.Parameters["@Value"].Value = txtMailServer.Text;
                    cmd.ExecuteNonQuery();
                    // Each Application entry is refreshed right after its row is written, so if a
                    // later write throws, the earlier settings are already both stored and cached.
                    Application["MailServer"] = txtMailServer.Text;
                    
                    cmd.Parameters["@Name"].Value = "MailServerPort";
                    cmd.Parameters["@Value"].Value = txtMailPort.Text;
                    cmd.ExecuteNonQuery();
                    Application["MailServerPort"] = txtMailPort.Text;

                    cmd.Parameters["@Name"].Value = "MailUser";
                    cmd.Parameters["@Value"].Value = txtMailUser.Text;
                    cmd.ExecuteNonQuery();
                    Application["MailUser"] = txtMailUser.Text;

                    // An empty password box leaves the stored MailPassword row untouched, so
                    // saving the other settings does not erase it.
                    if (!string.IsNullOrEmpty(txtMailPassword.Text))
                    {
                        cmd.Parameters["@Name"].Value = "MailPassword";
                        cmd.Parameters["@Value"].Value = DRADANOR.Common.Utils.encrypt(txtMailPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                        cmd.ExecuteNonQuery();
                    }
                    cmd.Parameters["@Name"].Value = "MailServerUseSSL";
                    // Stored as "True" or "False", the text bool.Parse reads back in
                    // TestEmailSettings.
                    cmd.Parameters["@Value"].Value = cbMailSSL.Checked.ToString();
                    cmd.ExecuteNonQuery();
                    Application["MailServerUseSSL"] = cbMailSSL.Checked;

                    cmd.Parameters["@Name"].Value = "FromAddress";
                    cmd.Parameters["@Value"].Value = txtFromAddress.Text;
                    cmd.ExecuteNonQuery();
                    Application["FromAddress"] = txtFromAddress.Text;

                    cmd.Parameters["@Name"].Value = "AdditionalEmailText";
                    cmd.Parameters["@Value"].Value = txtFreeText.Text;
                    cmd.ExecuteNonQuery();
                    Application["AdditionalEmailText"] = txtFreeText.Text;

                    
                }

                // Reached only when every write succeeded; on an exception the error is logged and
                // no message box is shown.
                ShowMessageBox("Email settings saved successfully");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Save Email Settings - " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// EnableSession gives this static page method access to Session, so the Active check works
        /// when it is called from script.
        /// </summary>
        [WebMethod(EnableSession = true)]       // for pageMethods
        public static string TestEmailSettings(string DestEmailAddress)
        {
            string creationRetMsg = "Message sent successfully";
            try
            {
                // An inactive session gets "Not authorized" as text; a missing Active value throws
                // and is reported through the catch below.
                if (!bool.Parse(System.Web.HttpContext.Current.Session["Active"].ToString()))
                {
                    return "Not authorized";
                }
                string connectionString = System.Web.HttpContext.Current.Application["connectionString"].ToString();

                string MailServerName = DRADANOR.Common.Utils.GetParam("MailServer", "", connectionString);
                // A stored port that is not an integer makes int.Parse throw, and the caller
                // receives the error text from the catch.
                int MailServerPort = int.Parse(DRADANOR.Common.Utils.GetParam("MailServerPort", "25", connectionString));
                string MailUserName = DRADANOR.Common.Utils.GetParam("MailUser", "", connectionString);
                // Decrypted with the same key argument btnSave used to encrypt MailPassword.
                string MailUserPassword = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("MailPassword", "", connectionString), "ENCRYPTION_KEY_PLACEHOLDER");
                bool UseSSL = bool.Parse(DRADANOR.Common.Utils.GetParam("MailServerUseSSL", "False", connectionString));
                string emailFrom = DRADANOR.Common.Utils.GetParam("FromAddress", "", connectionString);

                List<string> lstToAddresses = new List<string>();
                lstToAddresses.Add(DestEmailAddress);
                string emailSubject = "DRADANOR for SIMS Test Email";
                string emailBody = "Test message from DRADANOR for SIMS";
                string error="";
                // A false return only replaces the success text with a failure message; exceptions
                // are handled by the catch instead.
                if (!DRADANOR.Common.Utils.SendEmailSMTP(UseSSL, MailServerName, MailServerPort, MailUserName, MailUserPassword,
                                                     emailSubject, emailBody, emailFrom, lstToAddresses,"",out error))
                {
                    creationRetMsg = "Sending message failed!";   
                }

            }
            catch (Exception exc)
            {
                // The returned text puts each message on its own line, for example "Error sending
                // email", then the outer message, then the inner one when present.
                creationRetMsg = "Error sending email" + "\r\n" + exc.Message;
                if (exc.InnerException != null)
                {
                    creationRetMsg = creationRetMsg + "\r\n" + exc.InnerException.Message;
                }
            }

            return creationRetMsg;

        }

        /// <summary>
        /// Same one-alert-per-response behaviour as the account page: with the fixed key
        /// "MessageBox", a second call in the same response is ignored.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string msg = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", msg);
            }
        }
    }
}
