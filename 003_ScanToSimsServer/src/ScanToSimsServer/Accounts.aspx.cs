/*
 * Serves an admin page with two credential forms and a grid of database entries, all behind the
 * session's Active flag checked in Page_Load. The SIMS form stores the user name and an encrypted
 * password as rows in the Params table through one update-or-insert command. The admin form
 * compares the typed current password with the one held in session and overwrites the
 * LocalAdminPassword row. Results reach the browser through ShowMessageBox, which shows at most
 * one alert per response. The combo box lists database descriptions read from connect.ini, and the
 * grid handlers mask passwords and keep an encrypted password in session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Telerik.Web.UI;
using DRADANOR.Common;

namespace ScanToSimsServer
{
    public partial class Account : System.Web.UI.Page
    {
        /// <summary>
        /// If Session["Active"] is missing or is not text that bool.Parse accepts, the exception is
        /// logged by the general catch and the rest of the load is skipped.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!bool.Parse(Session["Active"].ToString()))
                {
                    // Redirect with endResponse true ends the request by throwing
                    // ThreadAbortException, so the return after it is reached only if no exception
                    // is thrown.
                    Response.Redirect("AdminLogin.aspx",true);
                    return;
                }

                // The SIMS user name is loaded only on the first request, so a postback keeps
                // whatever the user typed; the password boxes are not filled here.
                if (!IsPostBack)
                {
                    tbSimsUser.Text = DRADANOR.Common.Utils.GetParam("SimsUser","",Application["connectionString"].ToString());
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrowing lets the redirect finish the request instead of having it logged as
                // an error by the handler below.
                throw;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Account:Page_Load - " + ex.Message + System.Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only clears the three SIMS text boxes; nothing stored in the database changes.
        /// </summary>
        protected void btnSimsClear_Click(object sender, EventArgs e)
        {
            try
            {
                tbSimsUser.Text = "";
                tbSimsPass.Text = "";
                tbSimsPassConfirm.Text = ""; 
            }
            catch (Exception exc)
            {
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtCurrentPass.Text = "";
                txtNewPass.Text = "";
                txtConfirmNew.Text = "";                
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Saves both SIMS values with one command object, SimsPass first and then SimsUser,
        /// reusing the same two parameters, and ends with one message box.
        /// </summary>
        protected void btnSimsSave_Click(object sender, EventArgs e)
        {
            try
            {
                string simsUser = tbSimsUser.Text;
                string simsPassword = tbSimsPass.Text;
                string simsPasswordConfirm = tbSimsPassConfirm.Text;

                // All three boxes must be non-empty, otherwise nothing is written.
                if (string.IsNullOrEmpty(simsUser) || string.IsNullOrEmpty(simsPassword) || string.IsNullOrEmpty(simsPasswordConfirm))
                {
                    ShowMessageBox("Please fill all details");
                }
                else
                {
                    // string.Equals is ordinal and case-sensitive, so "Abc" and "abc" count as a
                    // mismatch.
                    if (simsPassword.Equals(simsPasswordConfirm))
                    {
                        // Only the encrypted form is stored; reading it back needs decrypt with
                        // the same key argument, as TestEmailSettings does for MailPassword.
                        simsPassword = DRADANOR.Common.Utils.encrypt(simsPasswordConfirm, "ENCRYPTION_KEY_PLACEHOLDER");
                        SqlConnection conn = new SqlConnection(Application["connectionString"].ToString());
                        using (conn)
                        {
                            conn.Open();
                            // Updates the row when Name already exists and otherwise inserts it
                            // with an empty Description, so the affected count is positive
                            // whenever a row was written.
                            SqlCommand cmd = new SqlCommand("IF EXISTS (SELECT Name FROM Params WHERE Name=@Name) " +
                                                            " UPDATE Params SET Value = @Value WHERE Name = @Name " +
                                                            " ELSE INSERT INTO Params (Name,Value,Description) VALUES (@Name,@Value,'') ", conn);
                            cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = "SimsPass";
                            cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar).Value = simsPassword;
                            int ret1 = cmd.ExecuteNonQuery();
                            bool success1 = false;
                            if (ret1 > 0)
                            {
                                success1 = true;
                            }
                            else
                            {
                                // ShowMessageBox keeps only the first message in a response, so
                                // when this "Error" alert is registered it is the one the browser
                                // sees, even though the user-name write below still runs and
                                // builds another message.
                                ShowMessageBox("Error");
                            }

                            // Changing only the parameter values reruns the same update-or-insert
                            // for the SimsUser row.
                            cmd.Parameters["@Name"].Value = "SimsUser";
                            cmd.Parameters["@Value"].Value = simsUser;
                            int ret2 = cmd.ExecuteNonQuery();
                            bool success2 = false;
                            // The non-short-circuit & evaluates both sides; success2 becomes true
                            // only when both writes touched a row, so a failed first write also
                            // sends control to the else branch.
                            if (ret2 > 0 & success1)
                            {
                                success2 = true;
                                tbSimsUser.Text = "";
                                tbSimsPass.Text = "";
                                tbSimsPassConfirm.Text = "";
                                ShowMessageBox("Sims User & Password changed successfully");
                            }
                            else
                            {
                                // success2 is always false in this branch, so its sentence is
                                // always part of the message, and the other one is added when
                                // success1 is false too.
                                string str = "";
                                if(!success1)
                                    str += "Error changing SIMS User. ";
                                if(!success2)
                                    str += "Error changing SIMS Password. ";
                                ShowMessageBox(str);
                            }
                        }
                        conn.Close();
                    }
                    else
                    {
                        ShowMessageBox("New passwords do not match");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, without the stack trace that
                // Page_Load records.
                WebsiteUtils.ErrorLog("Change SIMS Details - " + ex.Message);
            }
        }
        /// <summary>
        /// Changes the local admin password after checking the current one against
        /// Session["Password"] and the two new entries against each other.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string currentPass = txtCurrentPass.Text;
                string newPass = txtNewPass.Text;
                string confirmPass = txtConfirmNew.Text;

                if (string.IsNullOrEmpty(currentPass) || string.IsNullOrEmpty(newPass) || string.IsNullOrEmpty(confirmPass))
                {
                    ShowMessageBox("Please fill all details");
                }
                else
                {
                    // The check compares against the value held in session, not the database row,
                    // and is case-sensitive; a missing session value throws and is logged below.
                    if (currentPass.Equals(Session["Password"].ToString()))
                    {
                        if (newPass.Equals(confirmPass))
                        {
                            SqlConnection conn = new SqlConnection(Application["connectionString"].ToString());
                            using (conn)
                            {
                                conn.Open();

                                // Unlike the SIMS form this is a plain UPDATE, so if no
                                // LocalAdminPassword row exists the count is zero and "Error" is
                                // shown; the new value is written as typed, without encrypt.
                                SqlCommand cmd = new SqlCommand("UPDATE Params SET Value=@Value WHERE Name='LocalAdminPassword'", conn);
                                cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar).Value = newPass;

                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    txtCurrentPass.Text = "";
                                    txtNewPass.Text = "";
                                    txtConfirmNew.Text = "";
                                    ShowMessageBox("Password changed successfully");
                                }
                                else
                                {
                                    ShowMessageBox("Error");
                                }
                            }
                            conn.Close();
                        }
                        else
                        {
                            ShowMessageBox("New passwords do not match");
                        }
                    }
                    else
                    {
                        ShowMessageBox("Current password is incorrect");
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Change password - " + ex.Message);
            }
        }
        /// <summary>
        /// Registers a startup script under the fixed key "MessageBox", so only the first call in a
        /// response has any effect. The script hooks the client load event, shows a 300 by 150
        /// radalert titled Information, then unhooks itself so it runs once.
        /// </summary>
        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string msg = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", msg);
            }
        }

        /// <summary>
        /// Rebuilds the combo box items on each request from connect.ini in the process's current
        /// directory, using each dictionary key as both text and value; an empty dictionary leaves
        /// the list empty.
        /// </summary>
        protected void cmbDBs_ItemsRequested(object sender, RadComboBoxItemsRequestedEventArgs e)
        {
            try
            {
                RadComboBox rcb = (RadComboBox)sender;
                // Clearing first keeps repeated item requests from appending duplicates.
                rcb.Items.Clear();

                RadComboBoxItem rcbItem;
                Dictionary<string, SIMSDBInfo> dbList = DRADANOR.Common.Utils.ReadConnectIniForMultipleDBs((Environment.CurrentDirectory + "\\connect.ini"));
                if (dbList.Count > 0)
                {
                    foreach (KeyValuePair<string, SIMSDBInfo> dbDescAndConn in dbList)
                    {
                        rcbItem = new RadComboBoxItem();
                        rcbItem.Text = dbDescAndConn.Key;
                        rcbItem.Value = dbDescAndConn.Key;
                        rcb.Items.Add(rcbItem);
                        rcbItem.DataBind();
                    }

                }
            }
            catch(Exception ex)
            {
                WebsiteUtils.ErrorLog("AccountSettings:cmbDBs_ItemsRequested - " + ex.Message);
            }
        }
        protected void OnSelectedIndexChangedHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            try
            {
                // Stores the selected value, which is the description key read from connect.ini,
                // in session under DBFriendlyNameIndex.
                Session["DBFriendlyNameIndex"] = e.Value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// In edit mode the SIMSPassword cell's first control becomes a password box so typed text
        /// is hidden. In display rows a non-empty cell is replaced with four asterisks; the
        /// "&amp;nbsp;" check covers an empty value rendered as that entity.
        /// </summary>
        protected void RadGrid1_ItemDataBound(object sender, GridItemEventArgs e)
        {
            try
            {
                if ((e.Item is GridEditableItem) && (e.Item.IsInEditMode))
                {
                    GridEditableItem item = (GridEditableItem)e.Item;
                    TextBox passwordControl = (TextBox)item["SIMSPassword"].Controls[0];
                    passwordControl.TextMode = TextBoxMode.Password;
                }
                else
                    if (e.Item is GridDataItem)
                    {
                        GridDataItem item = (GridDataItem)e.Item;
                        if (!String.IsNullOrEmpty(item["SIMSPassword"].Text) && !item["SIMSPassword"].Text.Equals("&nbsp;"))
                        {
                            item["SIMSPassword"].Text = "****";
                        }
                    }
            }
            catch { }
        }
        /// <summary>
        /// Encrypts the SIMSPassword value of the new row and keeps it in session under
        /// SIMSPasswordIndex; this handler writes nothing to the database, and any exception is
        /// swallowed by the empty catch.
        /// </summary>
        protected void gridDBs_InsertCommand(object sender, GridCommandEventArgs e)
        {
            try
            {
                GridEditableItem dataItem = e.Item as GridEditableItem;
                Hashtable table = new Hashtable();
                dataItem.ExtractValues(table);

                Session["SIMSPasswordIndex"] = DRADANOR.Common.Utils.encrypt((string)table["SIMSPassword"], "ENCRYPTION_KEY_PLACEHOLDER");
            }
            catch { }
        }
        /// <summary>
        /// Same as the insert handler for edited rows, writing the same session key, so only the
        /// latest edit's encrypted password is kept.
        /// </summary>
        protected void gridDBs_UpdateCommand(object sender, GridCommandEventArgs e)
        {
            try
            {
                GridEditableItem dataItem = e.Item as GridEditableItem;
                Hashtable table = new Hashtable();
                dataItem.ExtractValues(table);

                Session["SIMSPasswordIndex"] = DRADANOR.Common.Utils.encrypt((string)table["SIMSPassword"], "ENCRYPTION_KEY_PLACEHOLDER");
            }
            catch { }
        }
    }
}
