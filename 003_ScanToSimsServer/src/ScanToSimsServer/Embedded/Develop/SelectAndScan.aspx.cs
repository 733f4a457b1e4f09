/*
 * Serves a device-embedded web page that logs a scanner user in by PIN, lists the scan batches
 * open to them, steps through a batch's people one at a time, and starts a scan job for each
 * document through the scanning service. Every request re-enters Page_Load, which reads the query
 * or form "Action" value to pick a step and then writes a whole HTML page straight to the response
 * through one of the Show methods. State between requests lives in session: the batch list, the
 * chosen batch and its flags, the ticket list, the current ticket index in Counter and the
 * per-person document count in NumberOfDocs. A batch has to be chosen with Action=BatchSelected
 * before ShowTicket or Scan, because those steps read the ticket list and batch flags that the
 * selection stored. The scanner session ID is parsed from the User-Agent header and sent to the
 * scanning service along with the client address.
 */
using System;

using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

namespace ScanToSimsServer.Embedded.Develop
{
    public class SelectAndScan : System.Web.UI.Page
    {
        /// <summary>
        /// Handles every request: it logs the user in if needed, then dispatches on Action. Any
        /// exception, such as a missing session value or a non-numeric Ticket parameter, is logged
        /// by the outer catch, and the client gets only what was written before the failure.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Sets the process-wide protocols for outgoing TLS connections to TLS 1.0, 1.1 and
                // 1.2 before later calls here reach remote services.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

                // Login is checked only while the session flag is false. Once it is true, later
                // requests go straight to the Action handling.
                if (!DRADANOR.Common.Utils.SafeStrToBoolean(Session["UserLoggedInDevelop"].ToString()))
                {
                    // txtPIN is present only when the login form posted it. Its absence means a
                    // first visit or plain navigation.
                    string TextPIN = Request.Params["txtPIN"];

                    if (TextPIN != null)
                    {
                        // Mode 2 means per-user PINs: the PIN is looked up and, on success, gives
                        // a user name and database name that are stored for batch lookup. Any
                        // other mode, with a default of "1", compares against a single device-wide
                        // PIN.
                        if (int.Parse(DRADANOR.Common.Utils.GetParam("DeviceSecurityPINMode", "1", Application["ConnectionString"].ToString())) == 2)
                        {
                            string dbNameTemp = "";
                            string userTemp = WebsiteUtils.ValidateUser(TextPIN, Application["ConnectionString"].ToString(), out dbNameTemp);

                            // A null or empty user name means the PIN matched no user, so the
                            // login page is redrawn with the error alert.
                            if (string.IsNullOrEmpty(userTemp))
                            {
                                ShowLoginScreen(true);
                                return;
                            }
                            else
                            {
                                Session["UserLoggedInDevelop"] = true;
                                Session["UserNameInDevelop"] = userTemp;
                                Session["SimsDBNameInDevelop"] = dbNameTemp;
                            }

                        }
                        else
                        {
                            // The stored device PIN is decrypted and compared using exact,
                            // case-sensitive equality. A device-PIN login leaves the user and
                            // database names empty, which hides the Logout button on the batch
                            // list.
                            string actualPIN = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("DeviceSecurityPIN", "", Application["ConnectionString"].ToString()), "ENCRYPTION_KEY_PLACEHOLDER");
                            
                            if (TextPIN.Equals(actualPIN))
                            {
                                Session["UserLoggedInDevelop"] = true;
                                Session["UserNameInDevelop"] = "";
                                Session["SimsDBNameInDevelop"] = "";
                            }
                            else
                            {
                                ShowLoginScreen(true);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // With no PIN posted, the login form appears only when device security is
                        // enabled. Otherwise the session is marked as logged in with empty names.
                        if (DRADANOR.Common.Utils.SafeStrToBoolean(DRADANOR.Common.Utils.GetParam("EnableDeviceSecurity", "", Application["ConnectionString"].ToString())))
                        {
                            ShowLoginScreen(false);
                            return;
                        }

                        Session["UserLoggedInDevelop"] = true;
                        Session["UserNameInDevelop"] = "";
                        Session["SimsDBNameInDevelop"] = "";
                    }
                }

                // Action is matched case-insensitively. A missing or unknown Action leaves
                // tempPage empty, which resets the session and shows the batch list, the same as
                // BatchSelection.
                string action = Request.Params["Action"];
                string tempPage = "";
                // Only the Scanning branch sets this to false, so the "next document" label
                // appears only on the page drawn right after a scan in a multi-document batch.
                bool firstDocPerPerson = true;

                if (string.IsNullOrEmpty(action))
                {
                    action = "";
                }

                if (action.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "BatchSelected";
                }
                else if (action.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "ShowTicket";
                    // Navigation links send one less than the ticket to show. For example, from
                    // ticket 3 the left arrow sends Ticket=1, so Counter becomes 2, and the right
                    // arrow sends Ticket=3, giving 4.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]) + 1;
                }
                else if (action.Equals("Scan", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "Scanning";
                    // Scan links carry the current index unchanged, so the scan is made for the
                    // ticket on screen.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]);
                }
                else if (action.Equals("BatchSelection", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "";
                }
                else if (action.Equals("Logout", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "";
                    // Clears the login flag and identity so the next request goes through the PIN
                    // check again.
                    Session["UserLoggedInDevelop"] = false;
                    Session["UserNameInDevelop"] = "";
                    Session["SimsDBNameInDevelop"] = "";
                    ShowLoginScreen(false);
                    return;
                }
                else if (action.Equals("MailMergeScan", StringComparison.OrdinalIgnoreCase))
                {
                    tempPage = "MailMergeScan";
                }
                

                // Returning to the batch list discards any batch in progress. The ticket list,
                // index, duplex and multi-document flags and the document count go back to their
                // starting values.
                if (tempPage == "")
                {
                    Session["BatchID"] = "";
                    Session["DeviceTickets"] = null;
                    Session["Counter"] = 0;
                    Session["DoubleSided"] = false;
                    
                    Session["MultipleDocsPerPerson"] = false;

                    Session["NumberOfDocs"] = 1;

                    // The fetched list is kept in session because BatchSelected accepts only an ID
                    // that is found in it.
                    List<Batch> Batches =  WebsiteUtils.GetBatches(Session["UserNameInDevelop"].ToString(), Session["SimsDBNameInDevelop"].ToString(), Application["ConnectionString"].ToString());
                    Session["Batches"] = Batches;
                    ShowBatchSelection(Batches);
                }
                else if (tempPage.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    bool sameDocumentToAll = false;
                    int batchMode = 0;

                    try
                    {
                        // BatchID is cleared first, so an empty or unknown requested ID, or a
                        // failure while searching such as a missing stored list, leaves it empty
                        // and no new ticket list is loaded. Errors in this block are swallowed.
                        string requestedBatchID = Request.Params["Batch"];
                        Session["BatchID"] = "";

                        if (!string.IsNullOrEmpty(requestedBatchID))
                        {
                            List<Batch> AvailableBatches = (List<Batch>)Session["Batches"];

                            // Every entry is checked without breaking out of the loop, so if two
                            // batches share an ID, the last one wins.
                            foreach (Batch TempB in AvailableBatches)
                            {
                                if (TempB.BatchID == requestedBatchID)
                                {
                                    Session["BatchID"] = TempB.BatchID;
                                    Session["DoubleSided"] = TempB.DoubleSided;
                                    Session["MultipleDocsPerPerson"] = TempB.MultipleDocsPerPerson;
                                    sameDocumentToAll = TempB.SameDocumentToAll;
                                    batchMode = TempB.Mode;
                                    Session["SelectedBatch"] = TempB;
                                }
                            }
                        }                        
                    }
                    catch (Exception)
                    {
                    }
                    
                    Session["NumberOfDocs"] = 1;
                    if (Session["BatchID"].ToString() != "")
                    {
                        // Mode 4 batches have no per-person tickets. DeviceTickets is not set
                        // here, and after the batch list reset it is null, so only the mail-merge
                        // page is written.
                        if (batchMode == 4) //Mail Merge Batch
                        {   
                            ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, null, "MailMergeScan");
                        }
                        else if (sameDocumentToAll)
                        {
                            // A batch that sends the same document to everyone is scanned as one
                            // placeholder student ticket with ID "multi". The whole batch is a
                            // single step, and file names use that ID.
                            List<DeviceTicket> AllInOne = new List<DeviceTicket>();
                            AllInOne.Add(new DeviceTicket("multi", "", "", "Multiple Students", "", "", SimsBridgeInterface.PersonType.Student, "", ""));
                            Session["DeviceTickets"] = AllInOne;
                        }
                        else
                        {
                            // Otherwise, one ticket per person is loaded for the batch.
                            Session["DeviceTickets"] = WebsiteUtils.GetDeviceTickets(Session["BatchID"].ToString(), Application["ConnectionString"].ToString());
                        }
                    }
                    if (Session["DeviceTickets"] != null)
                    {
                        // Counter is whatever the session holds, which is 0 right after the batch
                        // list reset.
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, null);
                    }
                }
                else if (tempPage == "ShowTicket")
                {
                    Session["NumberOfDocs"] = 1;
                    ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, null);
                }
                else if (tempPage == "Scanning")
                {
                    // The scanner session ID is the text after the last "OAP=" in the User-Agent,
                    // with ')' trimmed from both ends. For example, "... OAP=abc)" gives "abc".
                    // Without "OAP=", the whole trimmed header is used.
                    string[] browserArray = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                    string sessionID = browserArray[browserArray.Length - 1].Trim(new char[] { ')' });


                    // NumberOfDocs is read before it is incremented below, so a person's first
                    // document gets no suffix and the second gets "_2".
                    string scanResult = Scan((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), int.Parse(Session["NumberOfDocs"].ToString()), false, sessionID);
                    

                    // Single-document batches move to the next person after each scan.
                    // Multi-document batches stay on the same person and count up documents until
                    // the user presses Next.
                    if (!bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) + 1;
                        Session["NumberOfDocs"] = 1;
                        
                    }
                    else
                    {
                        firstDocPerPerson = false;
                        Session["NumberOfDocs"] = int.Parse(Session["NumberOfDocs"].ToString()) + 1;
                    }



                    // After the last person, the index has run past the list, so it is stepped
                    // back to keep showing the last ticket. For example, with 3 tickets, scanning
                    // at Counter 2 makes it 3, which is not below 3, so it returns to 2.
                    if (int.Parse(Session["Counter"].ToString()) < ((List<DeviceTicket>)Session["DeviceTickets"]).Count)
                    {
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, scanResult);
                    }
                    else
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) - 1;
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, scanResult);
                    }



                }
                else if (tempPage == "MailMergeScan")
                {
                    string[] browserArray = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                    string sessionID = browserArray[browserArray.Length - 1].Trim(new char[] { ')' });


                    // Mail-merge scans use no ticket list or index, and Scan builds the file name
                    // from the batch ID alone.
                    string scanResult = Scan(null, 0, 0, true, sessionID);

                    // The same mail-merge page is redrawn, with the scan's error text, if any,
                    // shown as an alert.
                    ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, scanResult, "MailMergeScan");



                }

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the page for one person: their details, Scan and Next/Finish buttons, and a
        /// progress bar with arrows to step back and forward. Counter must be a valid index into
        /// DeviceTickets. A non-empty scanResult is shown as an alert when the page loads.
        /// </summary>
        private void ShowDeviceTicket(List<DeviceTicket> DeviceTickets, int Counter, bool FirstDocPerPerson, string scanResult)
        {
            try
            {
                string leftEvent = "";
                string rightEvent = "";
                string nextText = "Next";

                // The left arrow is wired only from the second ticket on. Its link sends Counter-2
                // because ShowTicket adds one, which lands on Counter-1.
                if (Counter > 0)
                {
                    leftEvent = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "'\" ";
                }

                // On the last ticket, the forward button becomes Finish and returns to batch
                // selection instead of advancing.
                if (Counter + 1 < DeviceTickets.Count)
                {
                    rightEvent = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + Counter.ToString() + "'\" ";
                }
                else
                {
                    rightEvent = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                    nextText = "Finish";
                }

                // WebKit browsers get their own stylesheet, and all others get the NetFront one.
                string theme = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    theme = "ForWebKit";
                }

                float numericProgress = 0;
                float percentProgress = 0;

                float percentRemaining = 0;
                float fillerPosition = 0;

                float progressAdjustment = 10;

                string progressLabel = "0 of 0";

                // Width in pixels of the full progress bar. progressAdjustment shifts the label
                // arrow past the filled end.
                float maxLength = 485;
                string verticalNoLabelSpace = "";
                int ticketSpacing = 10;


                numericProgress = Counter + 1;
                progressLabel = numericProgress.ToString() + " of " + DeviceTickets.Count.ToString();


                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + theme + ".css\" type=\"text/css\" />");
                if (!string.IsNullOrEmpty(scanResult))
                {
                    string alertText = "<script language=javascript>\n";
                    // JavaScriptStringEncode keeps the message inside the quoted alert argument
                    // even when it contains quotes or line breaks.
                    alertText = alertText + "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
                    alertText = alertText + "</script>";

                    Response.Write(alertText);
                }
                Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton' km_sound='km_input_confirmation_sound'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>"  +  verticalNoLabelSpace);

                if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                {
                    if (FirstDocPerPerson)
                    {
                        Response.Write("<div class='Label2'>Please insert first document for :</div>");
                    }
                    else
                    {
                        Response.Write("<div class='Label2'>Please insert next document for :</div>");
                    }
                }
                else
                {
                    Response.Write("<div class='Label2'>Please insert document for :</div>");
                }

                // Applicants show intake group and application status, while all other person
                // types show registration and year group. The values are HTML-encoded.
                if (DeviceTickets[Counter].PersonType == SimsBridgeInterface.PersonType.Applicant)
                {
                    Response.Write(verticalNoLabelSpace + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + ticketSpacing.ToString() + "px;padding-bottom:" + ticketSpacing.ToString() + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</td></tr><tr><td class='tableLabels'>Intake Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].IntakeGroup) + "</td></tr><tr><td class='tableLabels' >Application Status:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].ApplicationStatus) + "</td></tr></table></div><br style='clear: left;' /></div><br>");
                }
                else
                {
                    Response.Write(verticalNoLabelSpace + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + ticketSpacing.ToString() + "px;padding-bottom:" + ticketSpacing.ToString() + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</td></tr><tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].RegistrationGroup) + "</td></tr><tr><td class='tableLabels' >Year Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].YearGroup) + "</td></tr></table></div><br style='clear: left;' /></div><br>");
                }
                
                // The Scan link passes the current index, so the Scanning step scans for this
                // person.
                Response.Write(verticalNoLabelSpace + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Scan&Ticket=" + Counter.ToString() + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' " + rightEvent + " > " + nextText + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");


                // The filled width is the share of tickets reached times maxLength. For example,
                // Counter 1 of 4 tickets gives 2/4 × 485 = 242.5 px filled, 242.5 px remaining and
                // the label at 252.5 px.
                percentProgress = (numericProgress / DeviceTickets.Count) * maxLength;
                percentRemaining = maxLength - percentProgress;
                fillerPosition = percentProgress + progressAdjustment;


                Response.Write("<div class='MainPanel'><div class='LeftPanel'></div>" + verticalNoLabelSpace + "<div class='ContentPanel'><div class='arrow_box' style='left:" + fillerPosition.ToString() + "px'>" + progressLabel + "</div><br /><table class='table1'><tr><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='arrow_left' " + leftEvent + "></div> </td><td class='tableCentre'><div class='BarFill' style='width:" + percentProgress.ToString() + "px'></div> <div class='Box' style='left:'></div><div class='BarContent' style='width:" + percentRemaining.ToString() + "px'></div><div class='BarShadow' ></div> </td><td><div km_sound='km_input_confirmation_sound' class='arrow_right' " + rightEvent + " > </td></tr></table></div></div>");


                string[] browserArray = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                string sessionID = browserArray[browserArray.Length - 1].Trim(new char[] { ')' });

                // Passes true for this client address and scanner session, as the mail-merge page
                // does. The batch list passes false.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionID, true);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the batch list as buttons that link to BatchSelected with the URL-encoded batch
        /// ID, grouped three to a row and six to a page. The heading differs for zero, one or
        /// several batches, and a Logout button appears only for a named PIN user.
        /// </summary>
        private void ShowBatchSelection(List<Batch> Batches)
        {
            try
            {
                string theme = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    theme = "ForWebKit";
                }
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + theme + ".css\" type=\"text/css\" />");
                Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");

                

                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" >");
                string logoutButton = "";
                if (!string.IsNullOrEmpty(Session["UserNameInDevelop"].ToString()))
                {
                    logoutButton = "<div class='LogoutButton' km_sound='km_input_confirmation_sound'><div class='LogoutButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Logout'\" >Logout " + HttpUtility.HtmlEncode(Session["UserNameInDevelop"].ToString()) + "</div><div class='LogoutButtonShadow'></div></div>";
                }

                if (Batches.Count == 0)
                {
                    Response.Write("<div class='Label'>No batches to process" + logoutButton + "</div>");
                }
                else if (Batches.Count == 1)
                {
                    Response.Write("<div class='Label'>Please Confirm Batch" + logoutButton + "</div>");
                }
                else
                {
                    Response.Write("<div class='Label'>Please Select Batch" + logoutButton + "</div>");
                }

                // buttonRows counts buttons per row: a row opens at i%3==1 and closes at i%3==0,
                // and a page opens at i%6==1 and closes at i%6==0. For example, six batches open a
                // page and a row at 1, close the row at 3, open a row at 4, and close both the row
                // and the page at 6.
                int buttonRows = 3;
                string batchIconSize = "55px";
                int numberOnFullPage = buttonRows * 2;

                Response.Write("<div>");

                string batchIcon;

                for (int i = 1; i <= Batches.Count; i++)
                {
                    Batch TempBatch = Batches[i - 1];

                    if (i % numberOnFullPage == 1)
                    {
                        // Only the first page carries the FloatLeft class.
                        if (i == 1)
                        {
                            Response.Write("<div class='BatchButtonsPage FloatLeft'> ");
                        }
                        else
                        {
                            Response.Write("<div class='BatchButtonsPage'> ");
                        }
                    }

                    if (i % buttonRows == 1) //Row
                    {
                        Response.Write("<div class='BatchButtonsRow'> ");
                    }

                    batchIcon = "../../../Icons/Embedded/folder.png";

                    // Batches that send the same document to everyone get the multi-folder icon.
                    if (TempBatch.SameDocumentToAll)
                    {
                        batchIcon = "../../../Icons/Embedded/multi_folder.png";
                    }

                    Response.Write("<div class='BatchButton' km_sound='km_input_confirmation_sound'><div class='BatchButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + HttpUtility.UrlEncode(TempBatch.BatchID) + "" + "'\" ><img src='" + batchIcon + "' width='" + batchIconSize + "' alt=''/><br /><br />" + HttpUtility.HtmlEncode(TempBatch.Summary) + " </div><div class='BatchButtonShadow'></div></div>");

                    if (i % buttonRows == 0) //Row
                    {
                        Response.Write("</div> ");
                    }

                    if (i % numberOnFullPage == 0)
                    {
                        Response.Write("</div> ");
                    }
                }



                string[] browserArray = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                string sessionID = browserArray[browserArray.Length - 1].Trim(new char[] { ')' });

                // Passes false here, since the batch list has no Scan button.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionID, false);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");


            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:ShowBatchSelection - " + ex.Message);
            }
        }

        /// <summary>
        /// Registers an alert script once under the key "MessageBox". Further calls in the same
        /// request are ignored.
        /// </summary>
        private void ShowMessage(string Message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string alertText = "<script language=javascript>\n";
                alertText = alertText + "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');\n";
                alertText = alertText + "</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", alertText);
            }

        }

        /// <summary>
        /// Starts a scan job on the scanning service and returns null, or returns the exception
        /// message if starting fails so the caller can show it. The file name is the batch ID, the
        /// trimmed ticket ID and a time stamp, or "MailM_" plus the batch ID and time stamp for
        /// mail merge.
        /// </summary>
        private string Scan(List<DeviceTicket> DeviceTickets, int Counter, int NumberOfDocs, bool IsMailMerge, string SessionID)
        {
            try
            {
                string ConnStr = Application["connectionString"].ToString();

                string fileName = "";
                // Hour, minute and millisecond are joined without padding. For example, 09:05 with
                // 42 ms gives "9542".
                string timeP = DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Millisecond.ToString();
                if (IsMailMerge)
                {
                    fileName = "MailM_" +  Session["BatchID"].ToString() + "_" + timeP;
                }
                else
                {
                    // For example, batch "B7", ticket ID " 12 " and time text "9542" give
                    // "B7_12_9542", and the person's second document adds "_2".
                    fileName = Session["BatchID"].ToString() + "_" + DeviceTickets[Counter].ID.Trim() + "_" + timeP;

                    if (NumberOfDocs > 1)
                    {
                        fileName = fileName + "_" + NumberOfDocs.ToString();
                    }
                }

                // Colour mode, resolution and rotation come from stored parameters with defaults
                // of 1, 200 and false, while duplex comes from the selected batch. A missing or
                // non-numeric value throws, and its message is returned.
                KMScanBrowserServiceWeb.serviceInstance.StartScanJob(Request.UserHostAddress, SessionID, fileName, DRADANOR.Common.Utils.GetParam("DevelopFTP", "", ConnStr), Application["FTPPort"].ToString(), "Develop", bool.Parse(Session["DoubleSided"].ToString()), (ScanToSIMSEnums.ColourMode)int.Parse(DRADANOR.Common.Utils.GetParam("DevelopColourMode", "1", ConnStr)), (ScanToSIMSEnums.ResolutionsKM)int.Parse(DRADANOR.Common.Utils.GetParam("DevelopResolution", "200", ConnStr)), IsMailMerge, bool.Parse(DRADANOR.Common.Utils.GetParam("EnableDevelopRotation", "false", ConnStr)));

                return null;
            }
            catch (Exception ex)
            {
                // The inner exception goes only into the log, not into the returned message.
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:Scan - " + ex.Message + Environment.NewLine + ex.InnerException?.ToString());
                return ex.Message;
            }
        }

        /// <summary>
        /// Writes the PIN login form, which posts txtPIN back to this page. showError adds an
        /// "Invalid PIN Code" alert on load, and the logo depends on the configured theme.
        /// </summary>
        private void ShowLoginScreen(bool showError)
        {
            try
            {

                string theme = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    theme = "ForWebKit";
                }
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + theme + ".css\" type=\"text/css\" />");
                if (showError)
                {
                    string alertText = "<script language=javascript>\n";
                    alertText = alertText + "window.onload=init;\n function init(){alert('Invalid PIN Code');}\n";
                    alertText = alertText + "</script>";

                    Response.Write(alertText);
                }
                Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");

                Response.Write("<form id='sharpForm' action=\"./SelectAndScan.aspx\" method=\"POST\" >");

                Response.Write("<div class='LoginMessage'>Please Login with your PIN Code</div>");
                Response.Write("<div class='LabelPIN'> PIN Code: </div>");
                Response.Write("<div class='DivPIN'><input type='password' class='TxtPIN' id='txtPIN' name='txtPIN' /> </div>");
                Response.Write("<div class='LoginButton' km_sound='km_input_confirmation_sound'><div class='LoginButtonContent' onclick=\"document.getElementById('sharpForm').submit();\" ><img src='../../../Icons/Embedded/key_32.gif' width='32px' alt=''/><br />Login</div><div class='LoginButtonShadow'></div></div>");

                if (WebsiteUtils.GetTheme() == ScanToSIMSEnums.Theme.DMS)
                {
                    Response.Write("<img src='../../../BaseImages/DMS_Logo.png' class='LogoDMS' alt=''/>");
                }
                else
                {
                    Response.Write("<img src='../../../BaseImages/DRADANOR_Logo.png' class='Logo' alt=''/>");
                }
                Response.Write("</form>");
                Response.Write("</body>");
                Response.Write("</html>");

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:ShowLoginScreen - " + ex.Message);
            }
        }


        /// <summary>
        /// Writes the mail-merge page: the batch summary and notes, a Scan button that requests the
        /// given command, and a Finish button back to the batch list. A non-empty scanResult
        /// becomes an alert when the page loads.
        /// </summary>
        private void ShowMailMergeBatch(Batch batch,  int Counter, string scanResult, string command)
        {
            try
            {
                string rightEvent = "";
                string nextText = "Next";

          
                rightEvent = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                nextText = "Finish";
                

                string theme = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    theme = "ForWebKit";
                }

              
                
                string verticalNoLabelSpace = "<br />";
                int ticketSpacing = 10;


                
          


                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + theme + ".css\" type=\"text/css\" />");
                if (!string.IsNullOrEmpty(scanResult))
                {
                    string alertText = "<script language=javascript>\n";
                    alertText = alertText + "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
                    alertText = alertText + "</script>";

                    Response.Write(alertText);
                }
                Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton' km_sound='km_input_confirmation_sound'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + verticalNoLabelSpace);
                Response.Write("<div class='Label2'>Please insert mail merge documents:</div>");
               

                Response.Write(verticalNoLabelSpace + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + ticketSpacing.ToString() + "px;padding-bottom:" + ticketSpacing.ToString() + "px'><table class='table1'><tr><td class='tableLabelsEmbedded'>Summary:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Summary) + "</td></tr><tr><td class='tableLabelsEmbedded'>Notes:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Notes) + "</td></tr><tr><td class='tableLabelsEmbedded' > </td><td class='tableValues'></td></tr></table></div><br style='clear: left;' /></div><br>");


              

                // The scan itself takes its batch from the session BatchID, which was set when the
                // batch was selected.
                Response.Write(verticalNoLabelSpace + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=" + command + "&BatchID=" + HttpUtility.UrlEncode(batch.BatchID)  + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' " + rightEvent + " > " + nextText + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");

          
              

                string[] browserArray = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                string sessionID = browserArray[browserArray.Length - 1].Trim(new char[] { ')' });

                // As on the ticket page, true is passed because this page offers a Scan button.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionID, true);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Develop.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }
        }

    }
}
