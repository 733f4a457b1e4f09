/*
 * Shows and updates the licence state kept in the Params table. On first load of the page,
 * GetLicenseDetails fills the auth-code, serial and expiry controls from the stored rows. A serial
 * goes through checkSerialKeys, which calls AuthService.GetCode2 and validates the returned code
 * locally. A typed auth code goes through checkAuthCode, which validates it locally against this
 * machine's domain and name. Once a code passes, both paths call UpdateDB to upsert the rows for
 * product 48 or 21, then GetLicenseDetails to refresh the controls, and report the result through
 * ShowMessageBox; exceptions are written with WebsiteUtils.ErrorLog.
 */
using DRADANOR.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ScanToSimsServer.AuthService;
using Telerik.Web.UI;
using CodeValidator;
using System.Text;

namespace ScanToSimsServer
{
    public class License : System.Web.UI.Page
    {
        /// <summary>
        /// Server controls from the page markup, bound by matching ID. The auth-code and serial
        /// boxes work both ways: GetLicenseDetails writes into them, and the click handlers read
        /// them back.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblLicenseSettings;
        protected System.Web.UI.WebControls.TextBox txtServerSerial;
        protected System.Web.UI.WebControls.Button btnValidateServer;
        protected System.Web.UI.WebControls.TextBox txtSimsSerial;
        protected System.Web.UI.WebControls.Button btnValidateSIMS;
        protected System.Web.UI.WebControls.TextBox txtServerAuthCode;
        protected System.Web.UI.WebControls.Button btnAuthServer;
        protected System.Web.UI.WebControls.TextBox txtSIMSAuthCode;
        protected System.Web.UI.WebControls.Button btnAuthSIMS;
        protected System.Web.UI.WebControls.ImageButton helpIcon;
        protected Telerik.Web.UI.RadToolTip RadToolTip1;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.Button btnSaveEmail;
        protected System.Web.UI.WebControls.Label lblComputerName;
        protected System.Web.UI.WebControls.Label lblDomainName;
        protected System.Web.UI.WebControls.Label lblServerExpiry;
        protected System.Web.UI.WebControls.Label lblSIMSExpiry;
        protected System.Web.UI.WebControls.Label lblVersion;

        /// <summary>
        /// Sends an inactive session to AdminLogin.aspx. Otherwise, on the first request only (not
        /// on postbacks), it fills the machine and domain labels, the licence details, the version
        /// and the notification email. Skipping this on postbacks keeps what the user typed into
        /// the text boxes from being overwritten before the click handlers read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string connectionString = Application["connectionString"].ToString();
            SqlConnection conn = new SqlConnection(connectionString);
            
            try
            {
                // Session["Active"] must hold bool text such as "True". A missing entry or other
                // text throws, and the catch below logs it without redirecting.
                if (!bool.Parse(Session["Active"].ToString()))
                {
                    // Passing false lets the request finish instead of aborting the thread, so no
                    // ThreadAbortException reaches the catch.
                    Response.Redirect("AdminLogin.aspx", false);
                }
                else
                {
                    if (!IsPostBack)
                    {
                        lblDomainName.Text = WebsiteUtils.GetDomain();
                        lblComputerName.Text = Environment.MachineName;

                        GetLicenseDetails(connectionString);

                        //get the version number
                        lblVersion.Text = Application["Version"].ToString();

                        // btnSaveEmail_Click keeps this Application value in step with the saved
                        // email, so the box shows the last saved address without a database read.
                        txtEmail.Text = Application["NotificationEmail"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("LicenseSettings_PageLoad - " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Reads licence rows from Params over one open connection in four separate try blocks:
        /// SIMS code and expiry, server code and expiry, SIMS serial, server serial. A failure in
        /// one block is logged and the later blocks still run. It is called on first load and again
        /// after each successful validation, so the controls show what UpdateDB just wrote.
        /// </summary>
        private void GetLicenseDetails(string connectionString)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                using (conn)
                {
                    conn.Open();

                    //read the current settings from the database
                    //SIMS
                    try
                    {
                        SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSAuthCode'", conn);
                        // ExecuteScalar gives null when no SIMSAuthCode row exists, which leads to
                        // the "Not Licensed" label below.
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            // The stored value is decrypted only to test for the "Trial" marker.
                            // Any other code is shown exactly as stored, which is the raw code
                            // UpdateDB writes.
                            if (Utils.decrypt(obj.ToString(), "").Equals("Trial"))
                            {
                                txtSIMSAuthCode.Text = "Trial";
                            }
                            else
                            {
                                txtSIMSAuthCode.Text = obj.ToString();
                            }
                        
                            cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSExpiryDate'", conn);
                            obj = cmd.ExecuteScalar();
                            if (obj != null)
                            {
                                // UpdateDB stores ExpiryDate.ToString() encrypted, and this parses
                                // it back; both use the server's current culture. A parse failure
                                // jumps to this block's catch and leaves the expiry label unset.
                                DateTime expiry = DateTime.Parse(Utils.decrypt(obj.ToString(), ""));

                                cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSExpiryPeriod'", conn);
                                obj = cmd.ExecuteScalar();
                                if (obj != null)
                                {
                                    // A period of 0 or less means the licence never expires:
                                    // period 0 shows "Expiry Date: Never" whatever the stored
                                    // date, and period 30 shows the stored date. A value outside
                                    // the short range throws and is logged. If the date or period
                                    // row is missing, the label keeps its markup text.
                                    if (short.Parse(obj.ToString()) > 0)
                                    {
                                        lblSIMSExpiry.Text = "Expiry Date: " + expiry.ToShortDateString();
                                    }
                                    else
                                    {
                                        lblSIMSExpiry.Text = "Expiry Date: Never";
                                    }
                                }
                            }
                        }
                        else
                        {
                            lblSIMSExpiry.Text = "Not Licensed";
                        }

                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("License Settings:GetLicenseDetails(SIMS) - " + ex.Message);
                    }

                    //SERVER
                    try
                    {
                        SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerAuthCode'", conn);
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            string rawAuthCode = Utils.decrypt(obj.ToString(), "");
                     
                            // Same decoding as the SIMS block, plus a "FirstRun" marker, which
                            // leaves the box empty so no code is shown until one has been entered.
                            if(rawAuthCode.Equals("Trial"))
                            {
                                txtServerAuthCode.Text = "Trial";
                            }
                            else if (rawAuthCode.Equals("FirstRun"))
                            {
                                txtServerAuthCode.Text = "";
                            }
                            else
                            {
                                txtServerAuthCode.Text = obj.ToString();
                            }

                            cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerExpiryDate'", conn);
                            obj = cmd.ExecuteScalar();
                            if (obj != null)
                            {
                                DateTime expiry = DateTime.Parse(Utils.decrypt(obj.ToString(), ""));

                                cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerExpiryPeriod'", conn);
                                obj = cmd.ExecuteScalar();
                                if (obj != null)
                                {
                                    if (short.Parse(obj.ToString()) > 0)
                                    {
                                        lblServerExpiry.Text = "Expiry Date: " + expiry.ToShortDateString();
                                    }
                                    else
                                    {
                                        lblServerExpiry.Text = "Expiry Date: Never";
                                    }
                                }
                            }
                        }
                        else
                        {
                            lblServerExpiry.Text = "Not Licensed";
                        }
                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("License Settings:GetLicenseDetails(Server) - " + ex.Message);
                    }

                    //get serial numbers
                    try
                    {
                        // Serials are written unencrypted by UpdateDB and shown as stored. With no
                        // row, the box is left unchanged.
                        SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSSerialNumber'", conn);
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            txtSimsSerial.Text = obj.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("License Settings:GetSerialNumber(SIMS) - " + ex.Message);
                    }

                    try
                    {
                        SqlCommand cmd = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerSerialNumber'", conn);
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            txtServerSerial.Text = obj.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        WebsiteUtils.ErrorLog("License Settings:GetSerialNumber(SIMS) - " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("License Settings:GetLicenseDetails - " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// checkAuthCode picks the product from the decoded code itself. A code typed into this box
        /// is therefore stored under the Server rows if it decodes as product 48.
        /// </summary>
        protected void btnAuthSIMS_Click(object sender, EventArgs e)
        {
            string authCode = txtSIMSAuthCode.Text;
            if (string.IsNullOrEmpty(authCode))
            {
                ShowMessageBox("Authentication code is not valid.");
                return;
            }

            checkAuthCode(authCode);
        }

        /// <summary>
        /// Queues a single client-side radalert that runs on the ASP.NET AJAX load event and then
        /// unhooks itself, so it fires once. The "MessageBox" key is registered only once per
        /// request, so later calls in the same request show nothing. The message is HTML-encoded
        /// and then JavaScript-string-encoded before it is placed inside the single-quoted script
        /// string.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string script = "<script language='javascript'>" +
                            "function f(){radalert('" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(message)) + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);" +
                            "</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", script);
            }
        }

        private void UpdateDB(string authCode, string serial, FullCodeDetails codeValues, string connectionString)
        {
            try
            {
                SqlConnection conn = new SqlConnection(connectionString);
                using (conn)
                {
                    conn.Open();

                    // The IF EXISTS / UPDATE / ELSE INSERT statement keeps one row per Name, and
                    // new rows get an empty Description.
                    string strQuery = "IF EXISTS (SELECT Name FROM Params WHERE Name=@Name) " +
                                        " UPDATE Params SET Value = @Value WHERE Name = @Name " +
                                        " ELSE INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ";

                    SqlCommand cmd = new SqlCommand(strQuery, conn);
                    cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                    cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);

                    if (codeValues.ProductCode == 21)
                    {
                        cmd.Parameters["@Name"].Value = "SIMSAuthCode";
                        cmd.Parameters["@Value"].Value = authCode;
                        cmd.ExecuteNonQuery();

                        cmd.Parameters["@Name"].Value = "SIMSExpiryDate";
                        cmd.Parameters["@Value"].Value = Utils.encrypt(codeValues.ExpiryDate.ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                        cmd.ExecuteNonQuery();

                        cmd.Parameters["@Name"].Value = "SIMSExpiryPeriod";
                        // The NVarChar parameter turns the period into text, which
                        // GetLicenseDetails reads back with short.Parse.
                        cmd.Parameters["@Value"].Value = codeValues.ExpiryPeriod;
                        cmd.ExecuteNonQuery();

                        // An empty serial comes from checkAuthCode and leaves any stored serial
                        // row unchanged.
                        if(serial != "")
                        {
                            cmd.Parameters["@Name"].Value = "SIMSSerialNumber";
                            cmd.Parameters["@Value"].Value = serial;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else if (codeValues.ProductCode == 48)
                    {
                        cmd.Parameters["@Name"].Value = "ServerAuthCode";
                        cmd.Parameters["@Value"].Value = authCode;
                        cmd.ExecuteNonQuery();

                        cmd.Parameters["@Name"].Value = "ServerExpiryDate";
                        cmd.Parameters["@Value"].Value = Utils.encrypt(codeValues.ExpiryDate.ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                        cmd.ExecuteNonQuery();

                        cmd.Parameters["@Name"].Value = "ServerExpiryPeriod";
                        cmd.Parameters["@Value"].Value = codeValues.ExpiryPeriod;
                        cmd.ExecuteNonQuery();

                        if (serial != "")
                        {
                            cmd.Parameters["@Name"].Value = "ServerSerialNumber";
                            cmd.Parameters["@Value"].Value = serial;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WebsiteUtils.ErrorLog("License Settings:UpdateDB - " + e.Message);
            }
        }

        /// <summary>
        /// As with the auth buttons, the product is taken from the serial's own code, not from the
        /// box it was typed into.
        /// </summary>
        protected void btnValidateServer_Click(object sender, EventArgs e)
        {
            string serial = txtServerSerial.Text;
            if(string.IsNullOrEmpty(serial))
            {
                ShowMessageBox("Serial number is not valid.");
                return;
            }

            checkSerialKeys(serial);
        }

        /// <summary>
        /// Same flow as btnValidateServer_Click, reading the SIMS serial box instead.
        /// </summary>
        protected void btnValidateSIMS_Click(object sender, EventArgs e)
        {
            string serial = txtSimsSerial.Text;
            if (string.IsNullOrEmpty(serial))
            {
                ShowMessageBox("Serial number is not valid.");
                return;
            }

            checkSerialKeys(serial);
        }

        /// <summary>
        /// Turns a serial into an auth code online. ValidateSerialCode yields the product code,
        /// which is sent to AuthService.GetCode2 along with the upper-cased domain and machine
        /// name. A reply starting "0:" carries the code; for any other reply, the first two
        /// characters are dropped and the rest is shown as the message. The code is then validated
        /// locally with ValidateCodeV6 against the same upper-cased names and stored together with
        /// the serial.
        /// </summary>
        private void checkSerialKeys(string serial)
        {
            try
            {
                //determine product type        
                ShortCodeDetails codeData = CodeValidator.Validator.ValidateSerialCode(serial);

                // The names are upper-cased here and the same strings are passed to
                // ValidateCodeV6, so the issued code is checked against identical bytes.
                // checkAuthCode uses the names without changing their case.
                string domainName = WebsiteUtils.GetDomain().ToUpper();

                string compName = Environment.MachineName.ToUpper();

                AuthService.AuthService authsrv = new AuthService.AuthService();
                string outputCode = authsrv.GetCode2(serial, codeData.ProductCode, domainName, compName);

                if (string.IsNullOrEmpty(outputCode))
                {
                    // The exception goes to the catch, which logs it; no message box is shown.
                    throw new Exception("Invalid return value");
                }
                else
                {
                    // For example, the reply "0:ABCD" becomes the code "ABCD".
                    if (outputCode.StartsWith("0:"))       //success
                    {
                        //remove the first 2 characters
                        outputCode = outputCode.Substring(2);

                        //validate the code against the server
                        FullCodeDetails codeValues = CodeValidator.Validator.ValidateCodeV6(
                            Encoding.ASCII.GetBytes(domainName),
                            Encoding.ASCII.GetBytes(compName),
                            Encoding.ASCII.GetBytes(outputCode));


                        // ReturnCode 0 means the code passed. A past expiry date then fails only
                        // when ExpiryPeriod is above 0, so a period of 0 passes even with an old
                        // date.
                        if (codeValues.ReturnCode == 0)
                        {
                            //check against expirydate
                            if (codeValues.ExpiryDate < DateTime.Now && codeValues.ExpiryPeriod > 0)
                            {
                                ShowMessageBox("Serial number is not valid.");
                                return;
                            }

                            // Only products 48 and 21 have Params rows in UpdateDB; any other
                            // product is rejected before anything is written.
                            if (codeValues.ProductCode == 48 || codeValues.ProductCode == 21)
                            {
                                //valid - update the database
                                string connectionString = Application["connectionString"].ToString();
                                UpdateDB(outputCode, serial, codeValues, connectionString);
                                // Refreshing here updates the boxes and labels in this same
                                // postback, because Page_Load fills them only on first load.
                                GetLicenseDetails(connectionString);

                                if (codeValues.ProductCode == 48)
                                {
                                    ShowMessageBox("Document Management Server Assistant for SIMS serial code successfully validated.");
                                }
                                else if (codeValues.ProductCode == 21)
                                {
                                    ShowMessageBox("Scan to SIMS .Net serial code successfully validated.");
                                }

                            }
                            else
                            {
                                ShowMessageBox("Authentication code is not valid.");
                                return;
                            }
                        }
                        else
                        {
                            ShowMessageBox("Serial number is not valid.");
                        }
                    }
                    else
                    {
                        // For example, the reply "1:xyz" shows "xyz". A reply shorter than two
                        // characters throws and is logged.
                        ShowMessageBox(outputCode.Substring(2));
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("License Settings:checkSerialKeys - " + ex.Message);
            }
        }

        /// <summary>
        /// Validates a typed code offline against this machine's domain and name, choosing the
        /// validator by length: exactly 29 characters uses ValidateCode, and any other length uses
        /// ValidateCodeV6. The expiry and product checks match checkSerialKeys. A passing code is
        /// stored with an empty serial, then the display is refreshed and a success message is
        /// shown.
        /// </summary>
        private void checkAuthCode(string inputCode)
        {
            try
            {
                if (string.IsNullOrEmpty(inputCode))
                {
                    ShowMessageBox("Authentication code is not valid.");
                    return;
                }
                else
                {
                    //determine product type
                    FullCodeDetails codeValues;
                    if (inputCode.Length == 29)
                    {
                        codeValues = CodeValidator.Validator.ValidateCode(
                            Encoding.ASCII.GetBytes(WebsiteUtils.GetDomain()),
                            Encoding.ASCII.GetBytes(Environment.MachineName),
                            Encoding.ASCII.GetBytes(inputCode));
                    }
                    else
                    {
                        codeValues = CodeValidator.Validator.ValidateCodeV6(
                            Encoding.ASCII.GetBytes(WebsiteUtils.GetDomain()),
                            Encoding.ASCII.GetBytes(Environment.MachineName),
                            Encoding.ASCII.GetBytes(inputCode));
                    }

                    if (codeValues.ReturnCode == 0)
                    {
                        //check against expirydate
                        if (codeValues.ExpiryDate < DateTime.Now && codeValues.ExpiryPeriod > 0)
                        {
                            ShowMessageBox("Authentication code is not valid.");
                            return;
                        }

                        if (codeValues.ProductCode == 48 || codeValues.ProductCode == 21)
                        {
                            //valid - update the database
                            string connectionString = Application["connectionString"].ToString();
                            UpdateDB(inputCode, "", codeValues, connectionString);
                            GetLicenseDetails(connectionString);
                            
                            if (codeValues.ProductCode == 48)
                            {
                                ShowMessageBox("Document Management Server Assistant for SIMS Authentication code successfully validated.");
                            }
                            else if (codeValues.ProductCode == 21)
                            {
                                ShowMessageBox("Scan to SIMS .Net Authentication code successfully validated.");
                            }

                        }
                        else
                        {
                            ShowMessageBox("Authentication code is not valid.");
                            return;
                        }
                    }
                    else
                    {
                        ShowMessageBox("Authentication code is not valid.");
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("License Settings:btnAuth_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnAuthSIMS_Click, reading the Server auth-code box.
        /// </summary>
        protected void btnAuthServer_Click(object sender, EventArgs e)
        {
            string authCode = txtServerAuthCode.Text;
            if (string.IsNullOrEmpty(authCode))
            {
                ShowMessageBox("Authentication code is not valid.");
                return;
            }
            
            checkAuthCode(authCode);
        }

        /// <summary>
        /// Saves the email to Params through Utils.SetParam and then copies it into Application
        /// state, which Page_Load reads. If SetParam throws, the Application value keeps the old
        /// address, and the exception is discarded with no log entry or message.
        /// </summary>
        protected void btnSaveEmail_Click(object sender, EventArgs e)
        {
            try
            {
                string connectionString = Application["connectionString"].ToString();
                Utils.SetParam("NotificationEmail",txtEmail.Text,connectionString);
                Application["NotificationEmail"] = txtEmail.Text;
            }
            catch
            {

            }
        }
    }
}
