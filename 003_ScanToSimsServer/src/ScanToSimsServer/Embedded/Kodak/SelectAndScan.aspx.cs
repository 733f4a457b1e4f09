/*
 * Handles each request from the Kodak panel's browser in Page_Load: after the session login check
 * it branches on the Action parameter, where BatchSelected builds the tickets, ShowTicket moves
 * between them, Scan starts a scan and anything else lists the batches. The session carries state
 * between requests: the login flag, user and database, the listed batches, the chosen batch and
 * its flags, the tickets, the counter and the document number. BatchSelected needs the batches
 * stored by a list, and ShowTicket and Scan need what BatchSelected stored. An exception is only
 * logged, and nothing further is written.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DRADANOR.Common;
using ScanToSimsServer.Embedded.Oki;
using SimsBridgeInterface;

namespace ScanToSimsServer.Embedded.Kodak
{
    /// <summary>
    /// Device-browser page of a Kodak scanner: PIN login, batch choice, a ticket per person (one for a batch with the
    /// same document to all or a mail-merge batch) and the scan, which the device at the panel's address sends to the
    /// FTP site's Kodak folder (KodakScanBrowserServiceWeb.Scan). Every screen is written straight to Response.
    /// </summary>
    public class SelectAndScan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string connStr = Application["ConnectionString"].ToString();
                // A missing Action counts as empty and so falls through to the batch list at the
                // end.
                string action = Request.Params["Action"] ?? "";

                // Logout clears only the login flag. User, database and batch state stay in the
                // session until the next login overwrites user and database.
                if (action.Equals("Logout", StringComparison.OrdinalIgnoreCase))
                {
                    Session["UserLoggedInKodak"] = false;
                    ShowLoginScreen(false);
                    return;
                }

                if (!Utils.SafeStrToBoolean(Session["UserLoggedInKodak"].ToString()))
                {
                    string pin = Request.Params["txtPIN"];
                    string user = "", database = "";
                    // Without a PIN, the login screen shows only when device security is on. With
                    // security off, the request goes on and the session is logged in with an empty
                    // user and database.
                    if (pin == null && Utils.SafeStrToBoolean(Utils.GetParam("EnableDeviceSecurity", "", connStr)))
                    {
                        ShowLoginScreen(false);
                        return;
                    }
                    // In PIN mode 2 the PIN identifies a user, whose name and SIMS database are
                    // kept. In any other mode the PIN is compared with the single stored device
                    // PIN.
                    if (pin != null && int.Parse(Utils.GetParam("DeviceSecurityPINMode", "1", connStr)) == 2)
                    {
                        user = WebsiteUtils.ValidateUser(pin, connStr, out database);
                        if (string.IsNullOrEmpty(user))
                        {
                            ShowLoginScreen(true);
                            return;
                        }
                    }
                    else if (pin != null && !pin.Equals(Utils.decrypt(Utils.GetParam("DeviceSecurityPIN", "", connStr), "ENCRYPTION_KEY_PLACEHOLDER")))
                    {
                        ShowLoginScreen(true);
                        return;
                    }
                    // Reached with a correct PIN, or with no PIN while security is off. The login
                    // POST carries no Action, so the same request goes on to the batch list.
                    Session["UserLoggedInKodak"] = true;
                    Session["UserNameInKodak"] = user;
                    Session["SimsDBNameInKodak"] = database;
                }

                if (action.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    // Batch IDs are matched as strings against the batches stored by the last
                    // list. When none matches, nothing is written.
                    Session["BatchID"] = Request.Params["Batch"];
                    Session["Counter"] = 0;
                    Session["NumberOfDocs"] = 1;
                    foreach (Batch batch in (List<Batch>)Session["Batches"])
                    {
                        if (batch.BatchID == Session["BatchID"].ToString())
                        {
                            Session["SelectedBatch"] = batch;
                            Session["DoubleSided"] = batch.DoubleSided;
                            Session["MultipleDocsPerPerson"] = batch.MultipleDocsPerPerson;
                            List<DeviceTicket> tickets = new List<DeviceTicket>();
                            // A mail-merge batch (mode 4) and a same-document-to-all batch get one
                            // ticket standing for the whole batch. Other batches get one ticket
                            // per person from the database.
                            if (batch.Mode == 4) //Mail Merge Batch
                                tickets.Add(new DeviceTicket("MailM", "", "", batch.Summary, "", "", PersonType.Unknown, "", ""));
                            else if (batch.SameDocumentToAll)
                                tickets.Add(new DeviceTicket("multi", "", "", "Multiple Students", "", "", PersonType.Unknown, "", ""));
                            else
                                tickets = WebsiteUtils.GetDeviceTickets(batch.BatchID, connStr);
                            Session["DeviceTickets"] = tickets;
                            ShowDeviceTicket(tickets, 0, null);
                        }
                    }
                }
                else if (action.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
                {
                    // Choosing a ticket starts again at its first document.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]);
                    Session["NumberOfDocs"] = 1;
                    ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], (int)Session["Counter"], null);
                }
                else if (action.Equals("Scan", StringComparison.OrdinalIgnoreCase))
                {
                    List<DeviceTicket> tickets = (List<DeviceTicket>)Session["DeviceTickets"];
                    // The ticket index comes from the Scan link, not from the session counter.
                    int counter = int.Parse(Request.Params["Ticket"]);
                    ResponseModel response = Scan(tickets[counter], (int)Session["NumberOfDocs"], connStr);
                    if (response.status == StatusCode.Success)
                    {
                        // On success with several documents per person, the next scan is for the
                        // same person, numbered one higher. Otherwise it moves to the next person
                        // but stays on the last one, e.g. with 3 tickets at index 2 the counter
                        // stays 2. On failure nothing moves and the message is shown as an alert.
                        if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                            Session["NumberOfDocs"] = (int)Session["NumberOfDocs"] + 1;
                        else if (counter + 1 < tickets.Count)
                            counter++;
                    }
                    Session["Counter"] = counter;
                    ShowDeviceTicket(tickets, counter, response.status == StatusCode.Success ? null : response.message);
                }
                else
                {
                    // Also reached by Back and Finish, whose links carry Action=BatchSelection.
                    // The list stored here is what BatchSelected searches later.
                    List<Batch> batches = WebsiteUtils.GetBatches(Session["UserNameInKodak"].ToString(), Session["SimsDBNameInKodak"].ToString(), connStr);
                    Session["Batches"] = batches;
                    ShowBatchSelection(batches);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Kodak.SelectAndScan:Page_Load - " + ex.Message);
            }
        }

        // The file is named as the other panels name theirs: <BatchID>_<PersonID>_<time>[_<n>], or MailM_<BatchID>_<time>.
        private ResponseModel Scan(DeviceTicket ticket, int numberOfDocs, string connStr)
        {
            // Hour, minute and millisecond are joined without padding, e.g. 9:05 with 7 ms gives
            // "957".
            string time = DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Millisecond.ToString();
            // E.g. BatchID 12, ticket ID " 345 " and document 2 give "12_345_957_2". The first
            // document gets no number suffix.
            string fileName = Session["BatchID"].ToString() + "_" + ticket.ID.Trim() + "_" + time + (numberOfDocs > 1 ? "_" + numberOfDocs.ToString() : "");
            if (((Batch)Session["SelectedBatch"]).Mode == 4)
                fileName = "MailM_" + Session["BatchID"].ToString() + "_" + time;

            // The device is addressed by the requesting host, the panel whose browser shows this
            // page, through a static property set before Scan is called.
            KodakScanBrowserServiceWeb.IpAddress = Request.UserHostAddress;
            // Sends the scan to the KodakFTP host on the application's FTP port, into the Kodak
            // folder as PDF. It passes the batch's sides flag, the colour mode parameter (default
            // 1) turned into its enum name, and the resolution parameter (default 200).
            return new KodakScanBrowserServiceWeb().Scan(fileName, Utils.GetParam("KodakFTP", "", connStr), Application["FTPPort"].ToString(), "Kodak", "PDF",
                Session["DoubleSided"].ToString(), ((ScanToSIMSEnums.ColourMode)int.Parse(Utils.GetParam("KodakColourMode", "1", connStr))).ToString(), Utils.GetParam("KodakResolution", "200", connStr));
        }

        /// <summary>
        /// The alert text is JavaScript-encoded so that quotes in a message cannot end the script
        /// string.
        /// </summary>
        private void WriteHead(string alert)
        {
            Response.Write("<!DOCTYPE html><html><head><title>DRADANOR for SIMS</title>");
            if (!string.IsNullOrEmpty(alert))
                Response.Write("<script type='text/javascript'>window.onload=function(){alert('" + HttpUtility.JavaScriptStringEncode(alert) + "');}</script>");
            Response.Write("</head><body>");
        }

        private void ShowLoginScreen(bool showError)
        {
            WriteHead(showError ? "Invalid PIN Code" : null);
            // The form posts txtPIN back to this page without an Action.
            Response.Write("<form id='kodakForm' action='./SelectAndScan.aspx' method='POST'><div class='LoginMessage'>Please Login with your PIN Code</div>");
            Response.Write("<div class='LabelPIN'>PIN Code:</div><div class='DivPIN'><input type='password' class='TxtPIN' id='txtPIN' name='txtPIN' /></div>");
            Response.Write("<div class='LoginButton'><div class='LoginButtonContent' onclick=\"document.getElementById('kodakForm').submit();\">Login</div></div></form></body></html>");
        }

        private void ShowBatchSelection(List<Batch> batches)
        {
            WriteHead(null);
            Response.Write("<div class='Label'>" + (batches.Count == 0 ? "No batches to process" : batches.Count == 1 ? "Please Confirm Batch" : "Please Select Batch") + "</div>");
            // The Logout button shows only for a named user, which happens only in PIN mode 2.
            if (!string.IsNullOrEmpty(Session["UserNameInKodak"].ToString()))
                Response.Write("<div class='LogoutButton'><div class='LogoutButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Logout'\">Logout " + HttpUtility.HtmlEncode(Session["UserNameInKodak"].ToString()) + "</div></div>");
            foreach (Batch batch in batches)
                Response.Write("<div class='BatchButton'><div class='BatchButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + HttpUtility.UrlEncode(batch.BatchID) + "'\">" + HttpUtility.HtmlEncode(batch.Summary) + "</div></div>");
            Response.Write("</body></html>");
        }

        private void ShowDeviceTicket(List<DeviceTicket> tickets, int counter, string scanResult)
        {
            // counter must be a valid index into tickets. Scan keeps it there by never moving past
            // the last ticket.
            DeviceTicket ticket = tickets[counter];
            WriteHead(scanResult);
            Response.Write("<div class='BackButton'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\">Back</div></div>");
            // With several documents per person, the prompt says "first" for document 1 and "next"
            // after that.
            Response.Write("<div class='Label2'>Please insert " + (bool.Parse(Session["MultipleDocsPerPerson"].ToString()) ? ((int)Session["NumberOfDocs"] == 1 ? "first" : "next") + " document for :" : "document for :") + "</div><table class='table1'>");
            Response.Write("<tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(ticket.FullName) + "</td></tr>");
            // Applicants show intake group and application status. All other people show
            // registration and year group.
            if (ticket.PersonType == PersonType.Applicant)
                Response.Write("<tr><td class='tableLabels'>Intake Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(ticket.IntakeGroup) + "</td></tr><tr><td class='tableLabels'>Application Status:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(ticket.ApplicationStatus) + "</td></tr>");
            else
                Response.Write("<tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(ticket.RegistrationGroup) + "</td></tr><tr><td class='tableLabels'>Year Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(ticket.YearGroup) + "</td></tr>");
            Response.Write("</table><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Scan&Ticket=" + counter.ToString() + "'\">Scan</div>");
            if (counter > 0)
                Response.Write("<div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (counter - 1).ToString() + "'\">Previous</div>");
            // Next links to the following ticket. On the last ticket, Finish goes back to the
            // batch list instead, e.g. 3 tickets at index 2 show Finish and "3 of 3".
            Response.Write("<div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=" + (counter + 1 < tickets.Count ? "ShowTicket&Ticket=" + (counter + 1).ToString() : "BatchSelection") + "'\">" + (counter + 1 < tickets.Count ? "Next" : "Finish") + "</div>");
            Response.Write("<div>" + (counter + 1).ToString() + " of " + tickets.Count.ToString() + "</div></body></html>");
        }
    }
}
