/*
 * Runs the scan workflow shown in a scanner panel's browser: PIN login, choosing a batch, stepping
 * through that batch's people, and starting scan jobs. Page_Load checks or sets the login flags in
 * session state, reads the Action request parameter and picks one branch, and each branch ends by
 * calling one of the Show* methods, which writes a full HTML page with Response.Write. The pages
 * link back to this page with a new Action, so each button press is a new request. State lives
 * only in Session: the batch list, selected batch, ticket list, current index and document count.
 * That state must be filled in order: batch selection caches the batches, BatchSelected then finds
 * the chosen one and loads its tickets, and ShowTicket and Scan read both. Scans are started
 * through KMScanBrowserServiceWeb.serviceInstance, keyed by the client IP address and a session
 * token taken from the User-Agent header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using DRADANOR.Common;
using SimsBridgeInterface;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Security.Policy;

namespace ScanToSimsServer.Embedded.KM
{
    /// <summary>
    /// Page that handles every step of the device workflow through one URL, with the Action
    /// parameter choosing the step.
    /// </summary>
    public class SelectAndScan : System.Web.UI.Page
    {
        /// <summary>
        /// Finds the user's step and renders it. Every exception is logged with its message and not
        /// rethrown, so a failure partway through leaves whatever HTML has already been written to
        /// the response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager is process-wide, so this enables TLS 1.0, 1.1 and 1.2 for
                // every outgoing connection the application makes, not only for this request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                //get security pin code and check login
                if (!Utils.SafeStrToBoolean(Session["UserLoggedInKM"].ToString()))
                {
                    // The PIN arrives as the txtPIN field posted by the form in ShowLoginScreen.
                    // Request.Params also searches the query string, cookies and server variables.
                    if (Request.Params["txtPIN"] != null)
                    {
                        //legacy-embedded-use-user-password
                        if (int.Parse(Utils.GetParam("DeviceSecurityPINMode", "1", (String)Application["ConnectionString"])) == 2)
                        {

                            // Mode 2 treats the PIN as a user credential. Any other mode,
                            // including the default "1", compares it with a single device PIN.
                            string storedName;
                            // ValidateUser returns the user name on success, or an empty string on
                            // failure. It also returns a second name through storedName, which is
                            // kept as the session's SIMS database name.
                            string msg = WebsiteUtils.ValidateUser(Request.Params["txtPIN"], (String)Application["ConnectionString"], out storedName);
                            // An empty result means the credential was rejected, so the login page
                            // is shown again with the "Invalid PIN Code" alert.
                            if (String.IsNullOrEmpty(msg))
                            {
                                ShowLoginScreen(true);
                                return;
                            }
                            else
                            {
                                // The returned user name is stored so that GetBatches can limit
                                // the batch list to this user, and so that ShowBatchSelection can
                                // show a Logout button.
                                Session["UserLoggedInKM"] = true;
                                Session["UserNameInKM"] = msg;
                                Session["SimsDBNameInKM"] = storedName;
                            }
                        }
                        else
                        {
                            // The device PIN is kept encrypted in the DeviceSecurityPIN setting
                            // and is decrypted on each login attempt.
                            string decryptedPin = Utils.decrypt(Utils.GetParam("DeviceSecurityPIN", "", (String)Application["ConnectionString"]), "ENCRYPTION_KEY_PLACEHOLDER");
                            // String.Equals is ordinal and case-sensitive, so the typed PIN must
                            // match exactly. An empty user name and database name mark a
                            // device-level login, which gets no Logout button.
                            if (Request.Params["txtPIN"].Equals(decryptedPin))
                            {
                                Session["UserLoggedInKM"] = true;
                                Session["UserNameInKM"] = "";
                                Session["SimsDBNameInKM"] = "";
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
                        // With no PIN posted, the EnableDeviceSecurity setting decides. If it is
                        // true, a blank login page is shown. Otherwise the session is logged in
                        // anonymously.
                        if (Utils.SafeStrToBoolean(Utils.GetParam("EnableDeviceSecurity", "", (String)Application["ConnectionString"])))
                        {
                            ShowLoginScreen(false);
                            return;
                        }
                        else
                        {
                            // Anonymous login uses the same empty names as a device-PIN login, so
                            // GetBatches is called with empty user and database names.
                            Session["UserLoggedInKM"] = true;
                            Session["UserNameInKM"] = "";
                            Session["SimsDBNameInKM"] = "";
                        }
                    }
                }

                // Maps the Action parameter to an internal command. Matching ignores case, and an
                // unknown action leaves _command empty, which is treated like BatchSelection.
                String action = Request.Params["Action"];
                string _command = "";
                bool _firstDocPerPerson = true;

                // A missing Action (first visit or after login) becomes "" so that the Equals
                // calls below cannot throw.
                if (String.IsNullOrEmpty(action))
                {
                    action = "";
                }
                if (action.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    _command = "BatchSelected";
                }
                else if (action.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
                {
                    // The Ticket parameter is one less than the index to show. ShowDeviceTicket
                    // builds Next as Ticket=Counter and Previous as Ticket=Counter-2. For example,
                    // at index 3 Next sends 3 and lands on 4, and Previous sends 1 and lands on 2.
                    _command = "ShowTicket";
                    //device is being paginated, need to increment counter
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]) + 1;
                }
                else if (action.Equals("Scan", StringComparison.OrdinalIgnoreCase))
                {
                    _command = "Scanning";
                    // Unlike ShowTicket, Scan passes the index of the current ticket itself, so no
                    // +1 is applied here.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]);
                }
                else if (action.Equals("BatchSelection", StringComparison.OrdinalIgnoreCase))
                {
                    // Going back to batch selection goes through the reset branch below, which
                    // clears all per-batch session state.
                    _command = "";
                }
                else if (action.Equals("Logout", StringComparison.OrdinalIgnoreCase))
                {
                    _command = "";
                    // Clears the login flags so the next request goes through the PIN check again.
                    // The login page is shown without an error.
                    Session["UserLoggedInKM"] = false;
                    Session["UserNameInKM"] = "";
                    Session["SimsDBNameInKM"] = "";
                    ShowLoginScreen(false);
                    return;
                }
                else if (action.Equals("MailMergeScan", StringComparison.OrdinalIgnoreCase))
                {
                    _command = "MailMergeScan";
                }

                //works out what to show default values
                if (_command == "")
                {
                    // Resets every per-batch value to its starting state. Counter 0 points at the
                    // first ticket, and NumberOfDocs 1 is the first document for that person.
                    Session["BatchID"] = "";
                    Session["DeviceTickets"] = null;
                    Session["Counter"] = 0;
                    Session["DoubleSided"] = false;
                    Session["MultipleDocsPerPerson"] = false;
                    Session["NumberOfDocs"] = 1;
                    // Batches are fetched for the logged-in user and database names. Both are
                    // empty after a device-PIN or anonymous login.
                    List<Batch> activeBatches = WebsiteUtils.GetBatches((String)Session["UserNameInKM"],(String)Session["SimsDBNameInKM"], (String)Application["ConnectionString"]);

                    // The list is cached so that BatchSelected can resolve the posted batch ID
                    // without another database call.
                    Session["Batches"] = activeBatches;
                    ShowBatchSelection(activeBatches);
                }
                else if (_command.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    // SameDocToAll and mode are copied from the matched batch and control which
                    // ticket list is built below.
                    bool SameDocToAll = false;
                    bool batchFound = false;
                    int mode = 0;
                    // Any exception here (for example no cached batch list) is swallowed. It
                    // leaves batchFound false, so BatchID is cleared below.
                    try
                    {
                        Session["BatchID"] = Request.Params["Batch"];

                        if (!String.IsNullOrEmpty(Session["BatchID"].ToString()))
                        {
                            foreach (Batch batch in (List<Batch>)Session["Batches"])
                            {
                                // Compares against every cached batch. If two batches had the same
                                // ID, the later one's settings would be used.
                                if (batch.BatchID == Session["BatchID"].ToString())
                                {
                                    //selected batch
                                    Session["DoubleSided"] = batch.DoubleSided;
                                    Session["MultipleDocsPerPerson"] = batch.MultipleDocsPerPerson;
                                    SameDocToAll = batch.SameDocumentToAll;
                                    mode = batch.Mode;
                                    Session["SelectedBatch"] = batch;
                                    batchFound = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // An unknown or empty batch ID clears BatchID, so no tickets are loaded and,
                    // with DeviceTickets still null from the reset, nothing is rendered.
                    if (!batchFound)
                    {
                        Session["BatchID"] = "";
                    }
                    // Every new batch starts at document 1. Counter is not reset here; it keeps
                    // the 0 set by the batch selection step.
                    Session["NumberOfDocs"] = 1;

                    if (Session["BatchID"].ToString() != "")
                    {
                        // Mode 4 batches go to the mail merge page, which has no per-person
                        // tickets and so no Counter or DeviceTickets.
                        if (mode == 4)
                        {
                            //mail merge
                            ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, null, "MailMergeScan");
                        }
                        else
                        {
                            if (SameDocToAll)
                            {
                                // A batch that sends the same document to everyone gets one
                                // placeholder ticket with the ID "multi". The flow then shows a
                                // single step, and scans are named with "multi" in place of a
                                // person ID.
                                List<DeviceTicket> dt1 = new List<DeviceTicket>();
                                DeviceTicket dt2 = new DeviceTicket("multi", "","", "Multiple Students", "", "", PersonType.Pupil, "","");
                                dt1.Add(dt2);

                                Session["DeviceTickets"] = dt1;
                            }
                            else
                            {
                                // In any other case, the ticket list holds one entry per person in
                                // the batch, in the order GetDeviceTickets returns them.
                                Session["DeviceTickets"] = WebsiteUtils.GetDeviceTickets(Session["BatchID"].ToString(), (String)Application["ConnectionString"]);
                            }
                        }
                    }

                    // DeviceTickets is still null for mail merge batches and unmatched batches,
                    // and this check stops those from reaching ShowDeviceTicket.
                    if (Session["DeviceTickets"] != null)
                    {
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), _firstDocPerPerson,null);
                    }
                }
                else if (_command == "ShowTicket")
                {
                    // Browsing to another person always restarts at document 1, and
                    // _firstDocPerPerson is still true on this request.
                    Session["NumberOfDocs"] = 1;
                    ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), _firstDocPerPerson, null);
                }
                else if (_command == "Scanning")
                {
                    // The device's session token is the text after the last "OAP=" in the
                    // User-Agent, with trailing ')' characters removed. For "...OAP=abc)" it is
                    // "abc". Without "OAP=", the whole header is used.
                    string[] itemSplit = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                    string sessionTemp = itemSplit[itemSplit.Length - 1].Trim(')');

                    // Scan returns null if the job started and the exception message if it did
                    // not. The result is passed to ShowDeviceTicket, which shows it as an alert.
                    string scanResult = Scan((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), int.Parse(Session["NumberOfDocs"].ToString()), false, sessionTemp);

                    // MultipleDocsPerPerson is parsed from its string form; it was stored as a
                    // bool by the reset or BatchSelected branch.
                    if (!bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                    {
                        //move onto next person
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) + 1;
                        Session["NumberOfDocs"] = 1;
                    }
                    else
                    {
                        // For multi-document batches the same person stays current. NumberOfDocs
                        // counts up and is added to the file name so that later scans get separate
                        // names.
                        _firstDocPerPerson = false;
                        //last one nope new tickt
                        Session["NumberOfDocs"] = int.Parse(Session["NumberOfDocs"].ToString()) + 1;
                    }

                    // After the last person, Counter has moved past the end. For example, with 5
                    // tickets, scanning index 4 gives 5, which is not less than 5, so it is set
                    // back to 4 and the last ticket is shown again.
                    if (int.Parse(Session["Counter"].ToString()) < ((List<DeviceTicket>)Session["DeviceTickets"]).Count)
                    {
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), _firstDocPerPerson, scanResult);
                    }
                    else
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) - 1;
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), _firstDocPerPerson, scanResult);
                    }
                }
                else if (_command == "MailMergeScan")
                {
                    // Mail merge scans read the session token the same way as ticket scans.
                    string[] itemSplit = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                    string sessionTemp = itemSplit[itemSplit.Length - 1].Trim(')');

                    //scan one doc
                    string scanResult = Scan(null, 0, 0, true, sessionTemp);

                    //show new page, no counting for the modes
                    ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, scanResult, "MailMergeScan");
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("KM.SelectAndScan:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the page for the ticket at index Counter, which must be a valid index into
        /// DeviceTickets. The page has person details, Scan and Next/Finish buttons, and a progress
        /// bar with Previous/Next arrows. scanResult, if it is not empty, is shown as an alert when
        /// the page loads.
        /// </summary>
        private void ShowDeviceTicket(List<DeviceTicket> DeviceTickets, int Counter, bool FirstDocPerPerson, String scanResult)
        {
            try
            {
                string onClickPrevious = "";
                string onClickNext = "";
                string transferNextString = "Next";

                // get back device tickets
                if (Counter > 0)
                {
                    // The Previous arrow is left empty on the first ticket. Otherwise it sends
                    // Counter-2, and the ShowTicket +1 turns that into Counter-1.
                    onClickPrevious = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "'\" ";
                }

                //get next device ticket
                if ((Counter + 1) < DeviceTickets.Count)
                {
                    // Next sends Counter, and the ShowTicket +1 turns it into Counter+1. This link
                    // is used only while a later ticket exists.
                    onClickNext = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter).ToString() + "'\" ";
                }
                else
                {
                    // On the last ticket Next becomes Finish. It goes to batch selection, which
                    // resets the session state for the batch.
                    onClickNext = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                    //complete button
                    transferNextString = "Finish";
                }

                // WebKit browsers get a different stylesheet from NetFront browsers.
                string cssPage = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    cssPage = "ForWebKit";
                }
                //set status bar values
                float percentAmount = (float)(Counter + 1);

                float progressWidth = 0;
                float emptyBarWidth = 0;
                float progressLeftPosition = 0;
                const float maxWidth = 485;
                string message = percentAmount.ToString() + " of " + DeviceTickets.Count.ToString();
                const float offsetLeft = 10;

                // The filled part is that fraction of the 485px bar. For 2 of 4 it is 242.5px
                // filled and 242.5px empty, and the label box sits at 252.5px from the left.
                progressWidth = (float)(percentAmount / DeviceTickets.Count * maxWidth);
                emptyBarWidth = maxWidth - progressWidth;
                progressLeftPosition = progressWidth + offsetLeft;

                //device ticket paging box
                string deviceTicketPagingBox = "";


                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + cssPage + ".css\" type=\"text/css\" />");

                //display message if scan fails
                if (!String.IsNullOrEmpty(scanResult))
                {
                    // The error text is JavaScript-string-encoded so that quotes or line breaks in
                    // an exception message cannot break the alert call.
                    string scanMessage = "<script language=javascript>\n";
                    scanMessage += "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
                    scanMessage += "</script>";
                    Response.Write(scanMessage);
                }

                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton' km_sound='km_input_confirmation_sound'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + deviceTicketPagingBox);

                // The prompt depends on whether the batch takes several documents per person, and
                // then on whether this is the first of them.
                if (Convert.ToBoolean(Session["MultipleDocsPerPerson"].ToString()))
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


                int pixelsPadding = 10;               //padding-top:10px;padding-bottom:10px
                //ticket
                //if applicant
                if (DeviceTickets[Counter].PersonType == PersonType.Applicant)
                {
                    // Applicants are shown with intake group and application status. All values
                    // are HTML-encoded because they come from stored person data.
                    Response.Write(deviceTicketPagingBox + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + pixelsPadding + "px;padding-bottom:" + pixelsPadding + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</td></tr><tr><td class='tableLabels'>Intake Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].IntakeGroup) + "</td></tr><tr><td class='tableLabels' >Application Status:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].ApplicationStatus) + "</td></tr></table></div><br style='clear: left;' /></div><br>");
                }
                else //pupil or group has been set
                {
                    // Pupils and group placeholders are shown with registration and year group.
                    // The "multi" placeholder has these fields empty.
                    Response.Write(deviceTicketPagingBox + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + pixelsPadding + "px;padding-bottom:" + pixelsPadding + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</td></tr><tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].RegistrationGroup) + "</td></tr><tr><td class='tableLabels' >Year Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].YearGroup) + "</td></tr></table></div><br style='clear: left;' /></div><br>");

                }

                // Scan sends the current index as Ticket. The Scan branch stores it as Counter
                // unchanged before starting the job.
                Response.Write(deviceTicketPagingBox + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Scan&Ticket=" + Counter.ToString() + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' " + onClickNext + " > " + transferNextString + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");

                //progress bar
                Response.Write("<div class='MainPanel'><div class='LeftPanel'></div>" + deviceTicketPagingBox + "<div class='ContentPanel'><div class='arrow_box' style='left:" + progressLeftPosition.ToString() + "px'>" + message + "</div><br /><table class='table1'><tr><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='arrow_left' " + onClickPrevious + "></div> </td><td class='tableCentre'><div class='BarFill' style='width:" + progressWidth.ToString() + "px'></div> <div class='Box' style='left:'></div><div class='BarContent' style='width:" + emptyBarWidth.ToString() + "px'></div><div class='BarShadow' ></div> </td><td><div km_sound='km_input_confirmation_sound' class='arrow_right' " + onClickNext + " > </td></tr></table></div></div>");
                string[] ticketSplitMarker = new string[] { "OAP=" };


                string sessionTemp;
                // Reads the same User-Agent session token as Page_Load, for the scan service call
                // below.
                string[] itemSplit = Request.Headers["User-Agent"].ToString().Split(ticketSplitMarker, StringSplitOptions.None);
                sessionTemp = itemSplit[itemSplit.Length - 1].Trim(')');

                // Passes true on ticket and mail merge pages and false on the batch selection
                // page, for this client IP and session token.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionTemp, true);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                // Logged and not rethrown. An exception here (for example Counter out of range)
                // leaves the page incomplete.
                WebsiteUtils.ErrorLog("KM.SelectAndScan:ShowDeviceTicket - " + ex.Message);

            }

        }

        /// <summary>
        /// Writes the batch chooser. Batches are laid out as buttons, three to a row and two rows
        /// to a page block. Each button links to BatchSelected with that batch's ID.
        /// </summary>
        private void ShowBatchSelection(List<Batch> Batches)
        {
            try
            {
                string cssPage = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    cssPage = "ForWebKit";
                }
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + cssPage + ".css\" type=\"text/css\" />");
                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\" >");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" >");

                string logoutString = "";
                // A Logout button appears only for a named user login; device-PIN and anonymous
                // sessions have no user name.
                if (!String.IsNullOrEmpty(Session["UserNameInKM"].ToString()))
                {
                    logoutString = "<div class='LogoutButton' km_sound='km_input_confirmation_sound'><div class='LogoutButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Logout'\" >Logout " + HttpUtility.HtmlEncode(Session["UserNameInKM"].ToString()) + "</div><div class='LogoutButtonShadow'></div></div>";
                }

                // The heading wording depends on the count: none, exactly one to confirm, or
                // several to choose from.
                if (Batches.Count == 0)
                {
                    Response.Write("<div class='Label'>No batches to process" + logoutString + "</div>");
                }
                else if (Batches.Count == 1)
                {
                    Response.Write("<div class='Label'>Please Confirm Batch" + logoutString + "</div>");
                }
                else
                {
                    Response.Write("<div class='Label'>Please Select Batch" + logoutString + "</div>");
                }

                // Six buttons per page block. Counting i from 1, i % 6 == 1 opens a block and i %
                // 3 == 1 opens a row. For 7 batches: blocks open at 1 and 7, rows at 1, 4 and 7,
                // and rows close at 3 and 6.
                int batchesPerLine = 3;
                string batchButtonSize = "55px";

                int batchesPerPage = batchesPerLine * 2;

                Response.Write("<div>");
                for (int i = 1; i <= Batches.Count; i++)
                {
                    Batch b = Batches[i - 1];

                    if (i % batchesPerPage == 1)
                    {
                        // Only the first page block has the FloatLeft class.
                        if (i == 1)
                        {
                            Response.Write("<div class='BatchButtonsPage FloatLeft'> ");
                        }
                        else
                        {
                            Response.Write("<div class='BatchButtonsPage'> ");
                        }
                    }
                    if (i % batchesPerLine == 1)
                    {
                        Response.Write("<div class='BatchButtonsRow'> ");
                    }
                    string buttonPath = "../../../Icons/Embedded/folder.png";
                    // Batches that send one document to everyone get the multi-folder icon.
                    if (b.SameDocumentToAll)
                    {
                        buttonPath = "../../../Icons/Embedded/multi_folder.png";
                    }
                    // The batch ID sits in a URL, inside a JavaScript string, inside an HTML
                    // attribute. It is encoded for each layer from the inside out, so the browser
                    // undoes them in the right order. Summary is HTML-encoded because it is shown
                    // as text.
                    Response.Write("<div class='BatchButton' km_sound='km_input_confirmation_sound'><div class='BatchButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(b.BatchID))) + "'\" ><img src='" + buttonPath + "' width='" + batchButtonSize + "' alt=''/><br /><br />" + HttpUtility.HtmlEncode(b.Summary) + " </div><div class='BatchButtonShadow'></div></div>");
                    // Closes the row after every third button and the page block after every
                    // sixth.
                    if (i % batchesPerLine == 0)
                    {
                        Response.Write("</div> ");
                    }
                    if (i % batchesPerPage == 0)
                    {
                        Response.Write("</div> ");
                    }
                }
                string sessionTemp;
                string[] itemSplit = Request.Headers["User-Agent"].ToString().Split(new string[] { "OAP=" }, StringSplitOptions.None);
                sessionTemp = itemSplit[itemSplit.Length - 1].Trim(')');

                // Passes false here, unlike the ticket and mail merge pages, which pass true.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionTemp, false);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("KM.SelectAndScan:ShowBatchSelection - " + ex.Message);
            }

        }

        /// <summary>
        /// Queues an alert as a startup script under the key "MessageBox". It runs only through the
        /// page's ClientScript output, and a second call in the same request is ignored because
        /// that key is already registered.
        /// </summary>
        private void ShowMessage(String Message)
        {
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string message = "<script language=javascript>\n";
                message += "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');\n";
                message += "</script>";
                //Call Javascript function
                this.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", message);
            }
        }

        /// <summary>
        /// Starts a scan job for one document and returns null on success, or the exception message
        /// on failure. The file name is built from session state, and the scan settings are read
        /// from stored configuration.
        /// </summary>
        private string Scan(List<DeviceTicket> DeviceTickets, int Counter, int NumberOfDocs, bool IsMailMerge, string SessionID)
        {
            try
            {
                string connString = (String)Application["connectionString"];
                String filename = "";
                // The time suffix joins hour, minute and millisecond with no padding, so 09:05 and
                // 7 ms gives "957". Different times can give the same suffix.
                String timeUnique = DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Millisecond.ToString();

                if (IsMailMerge)
                {
                    // Mail merge files use the prefix "MailM_" and the batch ID, with no person
                    // ID.
                    filename = "MailM_" + Session["BatchID"].ToString() + "_" + timeUnique;
                }
                else
                {
                    // Ticket files are named batch ID, trimmed ticket ID, time suffix. For
                    // example, batch B1, ticket 42 and a third document give "B1_42_957_3". The
                    // first document has no count.
                    filename = Session["BatchID"].ToString() + "_" + DeviceTickets[Counter].ID.Trim() + "_" + timeUnique;
                    if (NumberOfDocs > 1)
                    {
                        filename += "_" + NumberOfDocs.ToString();
                    }
                }

                // The job is tied to the client IP and session token. It uses the KMFTP setting
                // and the application's FTPPort. The batch decides single- or double-sided
                // scanning. Colour mode (default 1), resolution (default 200) and rotation
                // (default false) come from stored settings and are cast to their enums.
                KMScanBrowserServiceWeb.serviceInstance.StartScanJob(
                    Request.UserHostAddress,
                    SessionID,
                    filename,
                    Utils.GetParam("KMFTP", "", connString),
                    Application["FTPPort"].ToString(),
                     "KM",
                     Boolean.Parse(Session["DoubleSided"].ToString()),
                     (ScanToSIMSEnums.ColourMode)Int32.Parse(Utils.GetParam("KMColourMode", "1", connString)),
                     (ScanToSIMSEnums.ResolutionsKM)Int32.Parse(Utils.GetParam("KMResolution", "200", connString)),
                    IsMailMerge,
                    bool.Parse(Utils.GetParam("EnableKMRotation", "false", connString))
                    );

                // Null tells the callers to show no alert.
                return null;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("KM.SelectAndScan:Scan - " + ex.Message + Environment.NewLine + ex.InnerException);

                // The message becomes the alert text on the next page. The inner exception goes
                // only to the log.
                return ex.Message;
            }
        }

        /// <summary>
        /// Writes the PIN login page. When showError is true, it alerts "Invalid PIN Code" on load.
        /// </summary>
        private void ShowLoginScreen(bool showError)
        {
            try
            {
                string cssPage = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    cssPage = "ForWebKit";
                }
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + cssPage + ".css\" type=\"text/css\" />");

                if (showError)
                {
                    string scanMessage = "<script language=javascript>\n";
                    scanMessage += "window.onload=init;\n function init(){alert('Invalid PIN Code');}\n";
                    scanMessage += "</script>";
                    Response.Write(scanMessage);
                }

                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\">");
                // The form id is used by the Login button's script to submit the form.
                Response.Write("<form id='sharpForm' action=\"./SelectAndScan.aspx\" method=\"POST\" >");

                Response.Write("<div class='LoginMessage'>Please Login with your PIN Code</div>");

                Response.Write("<div class='LabelPIN'> PIN Code: </div>");
                // The field name txtPIN is what Page_Load reads to detect a login attempt.
                Response.Write("<div class='DivPIN'><input type='password' class='TxtPIN' id='txtPIN' name='txtPIN' /> </div>");


                Response.Write("<div class='LoginButton' km_sound='km_input_confirmation_sound'><div class='LoginButtonContent' onclick=\"document.getElementById('sharpForm').submit();\" ><img src='../../../Icons/Embedded/key_32.gif' width='32px' alt=''/><br />Login</div><div class='LoginButtonShadow'></div></div>");

                // The logo depends on the configured theme.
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
                WebsiteUtils.ErrorLog("KM.SelectAndScan:ShowLoginScreen - " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the mail merge page: batch summary and notes, a Scan button and a Finish button.
        /// It has no progress bar or per-person paging because mail merge batches have no tickets.
        /// </summary>
        private void ShowMailMergeBatch(Batch batch, int Counter, String scanResult, String command)
        {
            try
            {
                string onClickNext = "";
                string transferNextString = "Next";

                // There is only one step, so the second button is always Finish and goes back to
                // batch selection.
                onClickNext = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                transferNextString = "Finish";

                string cssPage = "ForNetFront";
                if (Request.Headers["User-Agent"].ToString().Contains("WebKit"))
                {
                    cssPage = "ForWebKit";
                }

                //device ticket paging box
                string deviceTicketPagingBox = "<br />";

                int pixelsPadding = 10;   

                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                // Mail merge pages also send a NetFront browser meta tag.
                Response.Write("    <meta name=\"Browser\" content=\"NetFront\" /><!-- NetFront Browser Request Command -->");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + cssPage + ".css\" type=\"text/css\" />");

                //display message if scan fails
                if (!String.IsNullOrEmpty(scanResult))
                {
                    string scanMessage = "<script language=javascript>\n";
                    scanMessage += "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
                    scanMessage += "</script>";
                    Response.Write(scanMessage);
                }

                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton' km_sound='km_input_confirmation_sound'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + deviceTicketPagingBox);
               
                Response.Write("<div class='Label2'>Please insert mail merge documents:</div>");
               

                //ticket

                Response.Write(deviceTicketPagingBox + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + pixelsPadding + "px;padding-bottom:" + pixelsPadding + "px'><table class='table1'><tr><td class='tableLabelsEmbedded'>Summary:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Summary) + "</td></tr><tr><td class='tableLabelsEmbedded'>Notes:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Notes) + "</td></tr><tr><td class='tableLabelsEmbedded' > </td><td class='tableValues'></td></tr></table></div><br style='clear: left;' /></div><br>");


                // The Scan link sends the given command (MailMergeScan from both callers) and the
                // batch ID, encoded for the URL, JavaScript string and HTML attribute layers. The
                // MailMergeScan branch takes the batch from session state, not from this
                // parameter.
                Response.Write(deviceTicketPagingBox + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=" + command + "&BatchID=" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(batch.BatchID))) + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' " + onClickNext + " > " + transferNextString + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");
                string[] mailMergeSplitMarker = new string[] { "OAP=" };

                string sessionTemp;
                string[] itemSplit = Request.Headers["User-Agent"].ToString().Split(mailMergeSplitMarker, StringSplitOptions.None);
                sessionTemp = itemSplit[itemSplit.Length - 1].Trim(')');

                // Passes true, as on the ticket page, for this client IP and session token.
                KMScanBrowserServiceWeb.serviceInstance.ChangeStartKeyforScanning(Request.UserHostAddress, sessionTemp, true);

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                // Logged under the ShowDeviceTicket label. Output already written stays in the
                // response.
                WebsiteUtils.ErrorLog("KM.SelectAndScan:ShowDeviceTicket - " + ex.Message);

            }

        }
    }
}
