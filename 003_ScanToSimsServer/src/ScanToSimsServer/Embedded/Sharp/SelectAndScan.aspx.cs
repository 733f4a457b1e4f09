/*
 * Serves the scanner's embedded web pages for scanning paper documents into batches. Each request
 * to Page_Load first makes sure the session is logged in. That happens by a PIN checked per user,
 * by a single stored device PIN, or not at all when device security is off. The request is then
 * routed on its Action parameter to the batch list, a per-person ticket screen, a mail-merge
 * screen, a scan or a logout. Screens are written straight into the response: XHTML when the
 * session's IsNetFront flag is set, and the device's osa_ form markup otherwise. Session values
 * carry the batch list, selected batch, ticket list, current ticket index (Counter), document
 * number and duplex and multi-document flags from one request to the next. Scan configures a job
 * on the device web service with SMB delivery and a file name built from batch, ticket and time,
 * then starts it and returns an error text that the next screen shows as an alert.
 */
using DRADANOR.Common;
using SimsBridgeInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace ScanToSimsServer.Embedded.Sharp
{
    /// <summary>
    /// Page with no server controls in use. Every screen is produced by Response.Write calls from
    /// Page_Load and the Show methods below, so each request writes exactly one screen or nothing.
    /// </summary>
    public class SelectAndScan : System.Web.UI.Page
    {

         protected string Interface = "";

        /// <summary>
        /// Starts a screen in the device's own form markup and sets the content type to XML.
        /// formType becomes the form class (osa_list, osa_menu, osa_login or osa_message in this
        /// page) and title is written unencoded, so callers here pass only fixed literals. Every
        /// call must be paired with WriteMfpBrowserEndContent to close the three tags opened here.
        /// </summary>
        private void WriteMfpBrowserBeginContent(string formType, string title)
        {
            Response.ContentType = "text/xml";
            Response.Write("<HTML>");
            Response.Write("<body>");
            Response.Write("<form class=\"" + formType + "\" title=\"" + title + "\" action=\"./SelectAndScan.aspx\">");
        }

        /// <summary>
        /// Percent-escapes first so the value fits in a query string, then HTML-encodes so it can
        /// sit inside a quoted attribute; null becomes empty. For example, "A&amp;B 1" becomes
        /// "A%26B%201", which the HTML step leaves unchanged.
        /// </summary>
        private static string EncodeUrlParam(string value)
        {
            return HttpUtility.HtmlEncode(Uri.EscapeDataString(value ?? ""));
        }

        /// <summary>
        /// Closes the form, body and HTML tags opened by WriteMfpBrowserBeginContent, in reverse
        /// order.
        /// </summary>
        private void WriteMfpBrowserEndContent()
        {
            Response.Write("</form>");
            Response.Write("</body>");
            Response.Write("</HTML>");
        }

        /// <summary>
        /// Runs once per request. It first logs the session in if needed, then turns Action into an
        /// internal Api name and renders the matching screen. Every path that shows a login screen
        /// returns early. Any exception is logged, and the response then holds whatever had been
        /// written before the failure.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager is static, so this sets the allowed protocols for all
                // outgoing connections in the process, including the device web service calls made
                // in Scan.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                #region Security

                // Runs the login steps only while the session is not marked as logged in. The
                // session value must already exist, because ToString on a missing value throws and
                // the exception ends in the log at the bottom of this method.
                if ((!Session["UserLoggedInSharp"].ToString().SafeStrToBoolean()))
                {
                    // Request.Params merges query string, form fields, cookies and server
                    // variables. txtPIN is the field name posted by both login screens in
                    // ShowLoginScreen; it is absent on a first visit.
                    string PIN = Request.Params["txtPIN"];

                    if (PIN != null)
                    {
                        // Mode 2 checks the PIN per user; any other value, including the default
                        // "1", compares it with one shared device PIN. A non-numeric setting makes
                        // int.Parse throw.
                        if (int.Parse(DRADANOR.Common.Utils.GetParam("DeviceSecurityPINMode", "1", Application["ConnectionString"].ToString())) == 2)
                        {
                            string simsDBName = "";
                            // Returns the user name for this PIN and gives a database name through
                            // the out parameter. A null or empty name means the PIN was rejected.
                            string userName = WebsiteUtils.ValidateUser(PIN, Application["ConnectionString"].ToString(), out simsDBName);

                            if (string.IsNullOrEmpty(userName))
                            {
                                ShowLoginScreen(true);
                                return;
                            }
                            else
                            {
                                // Both names are later passed to GetBatches, so the batch list can
                                // depend on who logged in. A non-empty user name also makes the
                                // batch list show a Logout button.
                                Session["UserLoggedInSharp"] = true;
                                Session["UserNameInSharp"] = userName;
                                Session["SimsDBNameInSharp"] = simsDBName;
                            }
                        }
                        else
                        {
                            // The stored device PIN is read from settings and decrypted before the
                            // comparison below.
                            string DeviceSecurityPIN = Utils.decrypt(Utils.GetParam("DeviceSecurityPIN", "", Application["ConnectionString"].ToString()),
                                "ENCRYPTION_KEY_PLACEHOLDER");

                            // string.Equals here is ordinal and case-sensitive, so only an exact
                            // match logs in.
                            if (PIN.Equals(DeviceSecurityPIN))
                            {
                                // A device-PIN login has no user identity. The empty names hide
                                // the Logout button on the batch list and are passed as empty to
                                // GetBatches.
                                Session["UserLoggedInSharp"] = true;
                                Session["UserNameInSharp"] = "";
                                Session["SimsDBNameInSharp"] = "";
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
                        // No PIN was posted. If device security is on, a blank login screen is
                        // shown; otherwise the session is logged in anonymously and the request
                        // continues.
                        string EnableDeviceSecurity = Utils.GetParam("EnableDeviceSecurity", "", Application["ConnectionString"].ToString());

                        if (EnableDeviceSecurity.SafeStrToBoolean())
                        {
                            ShowLoginScreen(false);
                            return;
                        }
                        else
                        {
                            Session["UserLoggedInSharp"] = true;
                            Session["UserNameInSharp"] = "";
                            Session["SimsDBNameInSharp"] = "";
                        }
                    }
                }

                #endregion

                // Action comes from the links written by the Show methods. BatchSelected,
                // ShowTicket, Scan and MailMergeScan map to a screen. Logout ends here.
                // BatchSelection, a missing Action and any unknown value all lead to the batch
                // list.
                string Command = Request.Params["Action"];
                string Api = "";
                // Stays true except after a scan in a batch that allows several documents per
                // person; it only changes the wording of the ticket prompt.
                bool FirstDocPerPerson = true;

                // Turns null into empty so the Equals calls below cannot throw.
                if (string.IsNullOrEmpty(Command))
                {
                    Command = "";
                }

                if (Command.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    Api = "BatchSelected";
                }
                else if (Command.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
                {
                    Api = "ShowTicket";
                    // The Ticket parameter holds the wanted index minus one, which is why 1 is
                    // added here. On the ticket at index 3, Previous sends Ticket=1, giving
                    // Counter 2. Next sends Ticket=3, giving Counter 4. Ticket must be numeric, or
                    // int.Parse throws.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]) + 1;
                }
                else if (Command.Equals("Scan", StringComparison.OrdinalIgnoreCase))
                {
                    Api = "Scanning";
                    // Scan links send the current index itself, so Counter is stored unchanged.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]);
                }
                else if (Command.Equals("BatchSelection", StringComparison.OrdinalIgnoreCase))
                {
                    // Leaves Api empty, so the reset and batch list below run.
                    Api = "";
                }
                else if (Command.Equals("Logout", StringComparison.OrdinalIgnoreCase))
                {
                    Api = "";
                    // Clears the login and both names, so the next request goes through the login
                    // steps again.
                    Session["UserLoggedInSharp"] = false;
                    Session["UserNameInSharp"] = "";
                    Session["SimsDBNameInSharp"] = "";

                    ShowLoginScreen(false);

                    return;
                }
                else if (Command.Equals("MailMergeScan", StringComparison.OrdinalIgnoreCase))
                {
                    // Sent by the Scan button on the mail-merge screen; the batch comes from
                    // Session["SelectedBatch"], not from the URL.
                    Api = "MailMergeScan";
                }

                // The batch list screen. All per-batch state is reset here so a later
                // BatchSelected starts at ticket 0 with one document and no ticket list.
                if (Api == "")
                {
                    Session["BatchID"] = "";
                    Session["DeviceTickets"] = null;
                    Session["Counter"] = 0;
                    Session["DoubleSided"] = false;
                    Session["MultipleDocsPerPerson"] = false;
                    Session["NumberOfDocs"] = 1;                    

                    // Loads the batches for the logged-in user name and database name. Both are
                    // empty after a device-PIN or anonymous login.
                    List<Batch> Batches = WebsiteUtils.GetBatches(Session["UserNameInSharp"].ToString(), Session["SimsDBNameInSharp"].ToString(), Application["ConnectionString"].ToString());
                    // Cached so that BatchSelected can look up the chosen batch's flags without
                    // another query.
                    Session["Batches"] = Batches;

                    ShowBatchSelection(Batches);
                }
                else if (Api.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    // Defaults used when no batch matches or the lookup below fails: Mode 0 and
                    // one ticket per person.
                    bool sameDocAllStudents = false;
                    int Mode = 0;
                    // Any failure in this block is swallowed, leaving the defaults above and
                    // whatever Session values were already set.
                    try
                    {
                        // The batch ID arrives escaped by EncodeUrlParam and is read back decoded.
                        Session["BatchID"] = Request.Params["Batch"];

                        if (!string.IsNullOrEmpty(Session["BatchID"].ToString()))
                        {
                            // Looks up the cached list from the previous batch list request. If
                            // several batches share the ID, the loop below leaves the flags of the
                            // last one.
                            var selectedBatch = ((List<Batch>)Session["Batches"]).Where(i => i.BatchID == Session["BatchID"].ToString()).ToList();
                            foreach (Batch batch in selectedBatch)
                            {
                                Session["DoubleSided"] = batch.DoubleSided;
                                Session["MultipleDocsPerPerson"] = batch.MultipleDocsPerPerson;
                                sameDocAllStudents = batch.SameDocumentToAll;
                                Mode = batch.Mode;

                                // Kept for the mail-merge screens and scans, which read the batch
                                // from session rather than from the URL.
                                Session["SelectedBatch"] = batch;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // A newly chosen batch always starts at document 1.
                    Session["NumberOfDocs"] = 1;

                    if (Session["BatchID"].ToString() != "")
                    {
                        // Mode 4 shows the mail-merge screen instead of tickets. DeviceTickets
                        // stays null from the batch list reset, so the ticket screen below is
                        // skipped.
                        if (Mode == 4)
                        {
                            //Mailmerge just scan to a folder
                            ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, null, "MailMergeScan");
                        }
                        else if (sameDocAllStudents)
                        {
                            //Just show one fake ticket with "Multiple Students" as the name
                            var tickets = new List<DeviceTicket>();
                            // One placeholder ticket with ID "multi", so scans are named
                            // BatchID_multi_time. After each scan, Counter 1 is not below the
                            // count of 1, so it drops back to 0 and the same screen repeats for
                            // every sheet.
                            tickets.Add(new DeviceTicket("multi", "", "", "Multiple Students", "", "", PersonType.Unknown, "", ""));

                            Session["DeviceTickets"] = tickets;
                        }
                        else
                        {
                            // Loads one ticket per person in the batch; Counter indexes into this
                            // list.
                            Session["DeviceTickets"] = WebsiteUtils.GetDeviceTickets(Session["BatchID"].ToString(), Application["ConnectionString"].ToString());
                        }
                    }

                    // The list is null for mail-merge batches and when no batch ID was given; in
                    // those cases no ticket screen is written here.
                    if (Session["DeviceTickets"] != null)
                    {
                        // Counter is 0 here from the batch list reset, so the first person is
                        // shown.
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, null);
                    }
                }
                else if (Api == "ShowTicket")
                {
                    // Moving to another person restarts the document numbering used in scan file
                    // names.
                    Session["NumberOfDocs"] = 1;
                    ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, null);
                }
                else if (Api == "Scanning")
                {
                    // Scans for the current ticket and document number; Scanned is null on success
                    // or holds the error message.
                    string Scanned = Scan((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), int.Parse(Session["NumberOfDocs"].ToString()), false);

                    // In single-document batches, each scan moves to the next person. In
                    // multi-document batches the person stays the same and the document number
                    // grows, so files get suffixes _2, _3 and so on.
                    if (!bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) + 1;
                        Session["NumberOfDocs"] = 1;
                    }
                    else
                    {
                        FirstDocPerPerson = false;
                        Session["NumberOfDocs"] = int.Parse(Session["NumberOfDocs"].ToString()) + 1;
                    }

                    // Keeps Counter inside the list. With 5 tickets, a scan on index 4 gives
                    // Counter 5, which is not below 5, so Counter goes back to 4 and the last
                    // ticket is shown again.
                    if (int.Parse(Session["Counter"].ToString()) < ((List<DeviceTicket>)Session["DeviceTickets"]).Count)
                    {
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, Scanned);
                    }
                    else
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) - 1;
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, Scanned);
                    }
                }
                else if (Api == "MailMergeScan")
                {
                    // Mail-merge scans need no ticket list, index or document number; IsMailMerge
                    // switches Scan to the MailM_ file name and format settings.
                    string Scanned = Scan(null, 0, 0, true);

                    // Redraws the mail-merge screen, carrying any scan error so it appears as an
                    // alert.
                    ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, Scanned, "MailMergeScan");
                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message, without a stack trace.
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the ticket at index Counter with Scan, Previous and Next/Finish controls, either
        /// as XHTML or as device form markup. It needs a non-null list, a Counter inside its range
        /// and a bool in Session["IsNetFront"]. A non-empty scanResult is shown as an alert.
        /// </summary>
        private void ShowDeviceTicket(List<DeviceTicket> DeviceTickets, int Counter, bool FirstDocPerPerson, string scanResult)
        {
            try
            {
                // Prev holds an onclick attribute for the XHTML arrow; PrevDisabled is used only
                // by the device form's button.
                string Prev = "";
                string PrevDisabled = " disabled='disabled' ";
                string NextFinish = "";
                string FinishText = "Next";

                // From the second ticket on, Previous sends Counter-2, because ShowTicket adds 1.
                // On index 2 it sends Ticket=0, which shows index 1.
                if (Counter > 0)
                {
                    Prev = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "'\" ";
                    PrevDisabled = "";
                }

                // Next sends Counter itself, which ShowTicket turns into Counter+1. On the last
                // ticket the button becomes Finish and goes back to the batch list.
                if (Counter + 1 < DeviceTickets.Count)
                {
                    NextFinish = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + Counter.ToString() + "'\" ";
                }
                else
                {
                    NextFinish = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                    FinishText = "Finish";
                }

                // The cast throws if the flag was never set; the error is then logged below.
                if ((bool)Session["IsNetFront"])
                {
                    // The device resolution header picks the stylesheet and the layout constants
                    // below.
                    string Resolution = Request.Headers["X-BC-Resolution"];

                    // cn is the 1-based position. As a float it keeps the progress ratio below
                    // from being cut to 0 by integer division.
                    float cn = Counter + 1;
                    float BarWidth = 0;
                    float BarContWidth = 0;
                    float ArrowCPos = 0;

                    string arrowText = cn.ToString() + " of " + DeviceTickets.Count.ToString();

                    // Default layout for any resolution other than the two handled below.
                    float MaxWidth = 660;
                    string br = "<br />";
                    float Ml = 15;
                    int pad = 15;

                    if (Resolution == "Wide-VGA")
                    {
                        MaxWidth = 485;
                        br = "";
                        Ml = 10;
                        pad = 10;
                    }
                    else if (Resolution == "Wide-XGA")
                    {
                        MaxWidth = 760;
                        br = "<br /><br />";
                        pad = 25;
                    }
                    
                    
                    Response.Write(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
                    Response.Write(@"<html xmlns=""http://www.w3.org/1999/xhtml"" >");
                    Response.Write(@"<head runat=""server"">");
                    Response.Write(@"    <meta name=""Browser"" content=""NetFront"" /><!-- NetFront Browser Request Command -->");
                    Response.Write(@"   <title>DRADANOR for SIMS</title>");
                    // The stylesheet name is taken from the header, so a resolution of Wide-VGA
                    // loads Wide-VGA.css.
                    Response.Write(@"<link rel=""Stylesheet"" href=""./Styles/" + HttpUtility.HtmlEncode(Resolution) + @".css"" type=""text/css"" />");
                    // A scan error is shown in an alert once the page loads;
                    // JavaScriptStringEncode escapes quotes and line breaks so the message stays
                    // inside the script string.
                    if (!string.IsNullOrEmpty(scanResult))
                    {
                        string script = "<script language=javascript>\n";
                        script = script + "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + @"');}\n";
                        script = script + "</script>";
                        Response.Write(script);
                    }
                    Response.Write(@"</head>");
                    Response.Write(@"<body class=""tableBackground3"">");
                    Response.Write(@"<form action=""./SelectAndScan.aspx"" method=""POST"" ><div>");
                    Response.Write(@"<div class='BackButton' ><div class='BackButtonContent' onclick=""window.location='./SelectAndScan.aspx?Action=BatchSelection'"" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + br);

                  

                    // The prompt wording depends on the batch's multi-document flag and on whether
                    // a document has been scanned for this person yet.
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


                    //ticket panel
                    if (DeviceTickets[Counter].PersonType == PersonType.Applicant)
                    {
                        Response.Write(br + @"<br/><div class='MainPanel'>" +
                            "<div class='LeftPanel'></div>" +
                            "<div class='ContentPanel TicketInfoPanel' style='padding-top:" + pad.ToString() + "px;padding-bottom:" + pad.ToString() + "px'>" +
                            @"<table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) +
                            "</td></tr><tr><td class='tableLabels'>Intake Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].IntakeGroup) +
                            "</td></tr><tr><td class='tableLabels' >Application Status:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].ApplicationStatus) +
                            "</td></tr></table>" +
                            "</div>" +
                            "<br style='clear: left;' />" +
                        "</div><br>");
                    }
                    else
                    {
                        Response.Write(br + @"<br/><div class='MainPanel'>" +
                        "<div class='LeftPanel'></div>" +
                        "<div class='ContentPanel TicketInfoPanel' style='padding-top:" + pad.ToString() + "px;padding-bottom:" + pad.ToString() + "px'>" +
                        @"<table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) +
                        "</td></tr><tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].RegistrationGroup) +
                        "</td></tr><tr><td class='tableLabels' >Year Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].YearGroup) +
                        @"</td></tr></table>" +
                        "</div>" +
                        "<br style='clear: left;' />" +
                        "</div><br>");
                    }

                    //Scan panel
                    Response.Write(br + @"<div class='MainPanel'>" +
                        "<div class='LeftPanel'></div>" +
                        "<div class='ContentPanel'>" +
                        "<table class='table1'>" +
                        "<tr>" +
                        "<td class='tableCentre'>" +
                        "<div class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Scan&Ticket=" + Counter.ToString() + "'\" " +
                        "> Scan</div><div class='ButtonShadow'></div></div> " +
                        "</td>" +
                        "<td class='tableCentre'>" +
                        " <div class='BatchButton'><div class='ButtonContent' " + NextFinish + " > " + FinishText + "</div><div class='ButtonShadow'></div></div> " +
                        "</td>" +
                        "</tr>" +
                        "</table>" +
                        "</div>" +
                        "</div>");

                    // Progress bar widths for the current position. For ticket 3 of 10 with
                    // MaxWidth 660, the filled part is 198px, the rest is 462px, and the position
                    // label sits at 198 plus the left margin of 15, which is 213px.
                    ArrowCPos = ((cn / (DeviceTickets.Count)) * MaxWidth);
                    BarWidth = ArrowCPos;
                    BarContWidth = MaxWidth - BarWidth;
                    var ArrowPos = ArrowCPos + Ml;

                    //movement response
                    Response.Write(@"<div class='MainPanel'>" +
                        "<div class='LeftPanel'></div>" +
                        br +
                        "<div class='ContentPanel'>" +
                        "<div class='arrow_box' style='left:" + ArrowPos.ToString() + "px'>" + arrowText + "</div>" +
                        "<br />" +
                        "<table class='table1'>" +
                        "<tr>" +
                        "<td class='tableCentre'> " +
                        "<div class='arrow_left' " + Prev + @"></div> " +
                        "</td>" +
                        "<td class='tableCentre'>" +
                        "<div class='BarFill' style='width:" + BarWidth.ToString() + @"px'></div> <div class='Box' style='left:'></div>" +
                        "<div class='BarContent' style='width:" + BarContWidth.ToString() + "px'></div><div class='BarShadow' ></div> " +
                        "</td>" +
                        "<td>" +
                        "<div class='arrow_right' " + NextFinish + " > " +
                        "</td></tr></table>" +
                        "</div>" +
                        "</div>");
                    Response.Write(@"</div></form>");
                    Response.Write(@"</body>");
                    Response.Write(@"</html>");
                }
                else
                {
                    // Device form version of the same screen, built as a list whose last item
                    // holds the buttons.
                    string messageText = "";

                    if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                    {
                        if (FirstDocPerPerson)
                        {
                            messageText = "Please insert first document for :";
                        }
                        else
                        {
                            messageText = "Please insert next document for :";
                        }
                    }
                    else
                    {
                        messageText = "Please insert document for :";
                    }

                    // The prompt becomes the osa_list title, so it is not repeated in the list.
                    WriteMfpBrowserBeginContent("osa_list", messageText);

                    //ticket panel
                    if (DeviceTickets[Counter].PersonType == PersonType.Applicant)
                    {
                        Response.Write("<ul>");
                        Response.Write("<li>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</li>");
                        Response.Write("<li>Intake Group: " + HttpUtility.HtmlEncode(DeviceTickets[Counter].IntakeGroup) + "</li>");
                        Response.Write("<li>Application Status: " + HttpUtility.HtmlEncode(DeviceTickets[Counter].ApplicationStatus) + "</li>");
                        // The position is shown as 1-based, so index 0 of 5 reads "Ticket 1 of 5".
                        Response.Write("<li>Ticket " + (Counter + 1).ToString() + " of " + DeviceTickets.Count.ToString() + "</li>");
                    }
                    else
                    {
                        Response.Write("<ul>");
                        Response.Write("<li>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</li>");
                        Response.Write("<li>Registration Group: " + HttpUtility.HtmlEncode(DeviceTickets[Counter].RegistrationGroup) + "</li>");
                        Response.Write("<li>Year Group: " + HttpUtility.HtmlEncode(DeviceTickets[Counter].YearGroup) + "</li>");
                        Response.Write("<li>Ticket " + (Counter + 1).ToString() + " of " + DeviceTickets.Count.ToString() + "</li>");
                    }

                    //Scan panel     
                    Response.Write("<li>" +
                    "<input id=\"btnScan\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=Scan&Ticket=" + Counter.ToString() + "\" value=\"Scan\"/>");

                    // Disabled on the first ticket through PrevDisabled; its target follows the
                    // same Counter-2 rule as the XHTML arrow.
                    Response.Write("<input id=\"btnPrev\" " + PrevDisabled + " type='button'" + " onclick=\"./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "\" value=\"Previous Student\"/>");

                    // FinishText was set to "Finish" above only on the last ticket.
                    if (FinishText.Equals("Next", StringComparison.OrdinalIgnoreCase))
                    {
                        Response.Write("<input id=\"btnNext\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + Counter.ToString() + "\" value=\"Next Student\"/>");
                    }
                    else
                    {
                        Response.Write("<input id=\"btnNext\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=BatchSelection\" value=\"Finish\"/>");
                    }

                    Response.Write("<input id=\"btnBack\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=BatchSelection\" value=\"Go To Batch Selection\"/>" +
                    "</li>" +
                    " </ul>");

                    // Closes the form opened by WriteMfpBrowserBeginContent.
                    WriteMfpBrowserEndContent();
                }
            }
            catch (Exception ex)
            {
                // Rendering errors, including an out-of-range Counter, are only logged.
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the cached batches as buttons that send Action=BatchSelected with the escaped
        /// batch ID, either in XHTML pages of icons or as a device menu. It also decides the
        /// IsNetFront flag from the request headers.
        /// </summary>
        private void ShowBatchSelection(List<Batch> Batches)
        {
            try
            {
                // The flag is only ever set to true here and in ShowLoginScreen. Without the
                // header, whatever bool the session already holds is used.
                if (Request.Headers["X-BC-Alternative"] != null && Request.Headers["X-BC-Alternative"].Contains("NetFront"))
                {
                    Session["IsNetFront"] = true;
                }

                if ((bool)Session["IsNetFront"])
                {
                    string Resolution = Request.Headers["X-BC-Resolution"];

                    Response.Write(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
                    Response.Write(@"<html xmlns=""http://www.w3.org/1999/xhtml"" >");
                    Response.Write(@"<head runat=""server"">");
                    Response.Write(@"    <meta name=""Browser"" content=""NetFront"" /><!-- NetFront Browser Request Command -->");
                    Response.Write(@"   <title>DRADANOR for SIMS</title>");
                    Response.Write(@"<link rel=""Stylesheet"" href=""./Styles/" + HttpUtility.HtmlEncode(Resolution) + @".css"" type=""text/css"" />");
                    Response.Write(@"</head>");
                    Response.Write(@"<body class=""tableBackground3"">");
                    Response.Write(@"<form action=""./SelectAndScan.aspx"" method=""POST"" >");

                    // The Logout button appears only after a per-user PIN login, when a user name
                    // is stored.
                    string logoutButton = "";
                    if (!string.IsNullOrEmpty(Session["UserNameInSharp"].ToString()))
                    {
                        logoutButton = "<div class='LogoutButton' ><div class='LogoutButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Logout'\" >Logout " +
                            HttpUtility.HtmlEncode(Session["UserNameInSharp"].ToString()) + "</div><div class='LogoutButtonShadow'></div></div>";
                    }

                    // The heading wording depends on the batch count: none, one to confirm, or
                    // several to choose from.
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

                    //Build buttons
                    int ButtonsPerRow = 3;
                    // Three 55px buttons per row by default; wider screens get 4 or 5 buttons per
                    // row with 70px icons. A missing resolution header makes Equals throw, and the
                    // error is logged below.
                    string iconSize = "55px";
                    if (Resolution.Equals("Wide-SVGA", StringComparison.OrdinalIgnoreCase))
                    {
                        ButtonsPerRow = 4;
                        iconSize = "70px";
                    }
                    else if (Resolution.Equals("Wide-XGA", StringComparison.OrdinalIgnoreCase))
                    {
                        ButtonsPerRow = 5;
                        iconSize = "70px";
                    }

                    // Each page holds two rows of buttons.
                    int ButtonsPerPage = ButtonsPerRow * 2;

                    Response.Write("<div>");

                    // i is 1-based so the modulo tests mark the first and last button of a row or
                    // page. With 3 per row and 6 per page, i=1 opens a page and a row, i=3 closes
                    // the row, i=4 opens a row, i=6 closes the row and the page, and i=7 opens the
                    // second page.
                    for (int i = 1; i <= Batches.Count; i++)
                    {
                        Batch currentBatch = (Batch)Batches[i - 1];

                        if (i % ButtonsPerPage == 1)
                        {
                            if (i == 1)
                            {
                                // Only the first page gets the FloatLeft class.
                                Response.Write("<div class='BatchButtonsPage FloatLeft'> ");
                            }
                            else
                            {
                                Response.Write("<div class='BatchButtonsPage'> ");
                            }
                        }

                        if ((i % ButtonsPerRow) == 1)
                        {
                            Response.Write("<div class='BatchButtonsRow'> ");
                        }

                        string FolderIcon = "../../../Icons/Embedded/folder.png";

                        // Batches that send one document to everyone get a different folder icon.
                        if (currentBatch.SameDocumentToAll)
                        {
                            FolderIcon = "../../../Icons/Embedded/multi_folder.png";
                        }

                        // The batch ID is escaped for the URL, and the summary is HTML-encoded
                        // before it is written into the button.
                        Response.Write("<div class='BatchButton' >" +
                        "<div class='BatchButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + EncodeUrlParam(currentBatch.BatchID) + "'\" >" +
                        "<img src='" + FolderIcon + "' width='" + iconSize + "' alt=''/>" +
                        "<br /><br />" + HttpUtility.HtmlEncode(currentBatch.Summary) + " </div><div class='BatchButtonShadow'></div></div>");

                        if ((i % ButtonsPerRow) == 0)
                        {
                            Response.Write("</div> ");
                        }

                        if (i % ButtonsPerPage == 0)
                        {
                            Response.Write("</div> ");
                        }
                    }

                    Response.Write("</div>");

                    Response.Write(@"</form>");
                    Response.Write(@"</body>");
                    Response.Write(@"</html>");

                }
                else
                {
                    // Device menu version: one input per batch inside a fieldset, titled with the
                    // same count-dependent text.
                    string messageText = "";

                    if (Batches.Count == 0)
                    {
                        messageText = "There are currently no batches to process";
                    }
                    else if (Batches.Count == 1)
                    {
                        messageText = "Please Confirm Batch";
                    }
                    else
                    {
                        messageText = "Please Select Batch";
                    }

                    WriteMfpBrowserBeginContent("osa_menu", messageText);

                    Response.Write("<fieldset>");

                    foreach (Batch currentBatch in Batches)
                    {
                        // The batch ID doubles as the input id, so it is HTML-encoded there and
                        // URL-escaped in the link.
                        Response.Write("<input id=\"" + HttpUtility.HtmlEncode(currentBatch.BatchID) + "\"" +
                         " onclick=\"./SelectAndScan.aspx?Action=BatchSelected&Batch=" + EncodeUrlParam(currentBatch.BatchID) + "\" value=\"" + HttpUtility.HtmlEncode(currentBatch.Summary) + "\" " +
                                       "title=\"" + HttpUtility.HtmlEncode(currentBatch.Summary) + "\"/>");
                    }

                    Response.Write("</fieldset>");

                    WriteMfpBrowserEndContent();
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:ShowBatchSelection - " + ex.Message);
            }
        }

        private void ShowMessage(string Message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String csname = "MessageBox";

                string script = "<script language=javascript>\n";
                script = script + "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');\n";
                script = script + "</script>";

                ClientScript.RegisterStartupScript(typeof(Page), csname, script);
            }
        }

        /// <summary>
        /// Sets up and starts one scan on the device that sent the request. It returns null on
        /// success or the exception message on failure. The file name uses the batch, the ticket ID
        /// and the document number, or a MailM_ prefix for mail merge. It needs BatchID,
        /// DoubleSided and IsNetFront in session, plus the device's UISessionId in the request.
        /// </summary>
        private string Scan(List<DeviceTicket> DeviceTickets, int Counter, int NumberOfDocs, bool IsMailMerge)
        {
            try
            {
                #region Get mobile browser
                // Takes a product family from the second ';'-separated field of the user agent:
                // the text before '/' for the IsNetFront browser, otherwise the text after '='.
                // Quotes are removed, and any failure leaves it empty. Only the monochrome choice
                // below reads it.
                try
                {
                    if ((bool)Session["IsNetFront"])
                    {
                        string[] UserAgent = Request.UserAgent.Split(';');

                        try
                        {
                            string MobileSoftwareVersion = UserAgent[1];
                            MobileSoftwareVersion = MobileSoftwareVersion.Split('/')[0];
                            MobileSoftwareVersion = MobileSoftwareVersion.Replace("\"", "");

                            Session["ProductFamily"] = MobileSoftwareVersion.Trim();
                        }
                        catch
                        {
                            Session["ProductFamily"] = "";
                        }
                    }
                    else
                    {
                        string[] UserAgent = Request.UserAgent.Split(';');

                        try
                        {
                            string MobileSoftwareVersion = UserAgent[1];
                            MobileSoftwareVersion = MobileSoftwareVersion.Split('=')[1];
                            MobileSoftwareVersion = MobileSoftwareVersion.Replace("\"", "");
                            Session["ProductFamily"] = MobileSoftwareVersion;
                        }
                        catch
                        {
                            Session["ProductFamily"] = "";
                        }
                    }
                }
                catch
                {
                }
                #endregion

                // Every scanner setting below is read through this connection string.
                string connectionSting = Application["connectionString"].ToString();

                string FileName = "";
                // Hour, minute and millisecond are joined without padding, so 9:05 and 42 ms gives
                // "9542".
                string jobNamePart2 = System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Millisecond.ToString();
                if (IsMailMerge)
                {
                    // Mail-merge scans are named MailM_, then the batch ID, then the time part.
                    FileName = "MailM_" + Session["BatchID"].ToString() + "_" + jobNamePart2;
                }
                else
                {
                    // Ticket scans are named batch ID, trimmed ticket ID, then the time part;
                    // DeviceTickets and Counter must be valid here.
                    FileName = Session["BatchID"].ToString() + "_" + DeviceTickets[Counter].ID.Trim() + "_" + jobNamePart2;

                    // The first document for a person has no suffix; later ones get _2, _3 and so
                    // on.
                    if (NumberOfDocs > 1)
                    {
                        FileName = FileName + "_" + NumberOfDocs.ToString();
                    }
                }

                // The service client is created for the requesting device's address, so the job
                // runs on the scanner whose browser made this request.
                SharpMFPCoreWS.MFPCoreWS ws = Global.CreateWS(Request.UserHostAddress);

                // Creates a scan job in the device UI session from the request. A missing
                // UISessionId makes ToString throw, and Scan then returns that error.
                SharpMFPCoreWS.OSA_JOB_ID_TYPE jobID = ws.CreateJob(SharpMFPCoreWS.E_MFP_JOB_TYPE.SCAN, Request.Params["UISessionId"].ToString(), ref Global.g_WSDLGeneric);

                SharpMFPCoreWS.ARG_SETTABLE_TYPE jobIDParm = new SharpMFPCoreWS.ARG_SETTABLE_TYPE();
                jobIDParm.Item = jobID;

                // The device's settable elements are read and converted into a settings set. They
                // are edited in place by the calls below and only reach the device through
                // SetJobElements, which must run before ExecuteJob.
                SharpMFPCoreWS.XML_DOC_SET_TYPE jobSettings = Global.ConvertDSCToSETType(ws.GetJobSettableElements(jobIDParm, ref Global.g_WSDLGeneric));

                // The scan is delivered over SMB to the configured share path and user, with the
                // password decrypted from settings.
                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "delivery-info", "transfer-protocol", "SMB");
                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "delivery-info", "file-name", FileName);

                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "smb-destination", "dest-path",
                    Utils.GetParam("SharpPath", "", connectionSting));
                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "smb-destination", "user-name",
                    Utils.GetParam("SharpUsername", "", connectionSting));

                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "smb-destination", "password",
                    Utils.decrypt(Utils.GetParam("SharpPassword", "", connectionSting),
                    "ENCRYPTION_KEY_PLACEHOLDER"));

                // Duplex scanning is switched on only for batches flagged as double-sided;
                // otherwise the device's own setting stays.
                if (bool.Parse(Session["DoubleSided"].ToString()))
                {
                    Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "duplex-mode", "DUPLEX");
                }

                // Colour mode 2 means full colour; any other value leads to the monochrome or
                // greyscale branch. Mail merge also forces JPEG for colour and TIFF otherwise.
                int colorSetting = int.Parse(Utils.GetParam("SharpColourMode", "1", connectionSting));

                if (colorSetting == 2)
                {
                    Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "color-mode", "FULL_COLOR");
                    Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "compression-ratio", "HIGH");

                    if (IsMailMerge)
                    {
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "file-format", "JPEG");
                    }
                }
                else
                {
                    // The session object's Equals is string equality here, so it matches only the
                    // exact family texts listed; those get monochrome MMR, and all others get
                    // greyscale.
                    if (Session["ProductFamily"] != null &&
                        (Session["ProductFamily"].Equals("52") || Session["ProductFamily"].Equals("51") ||
                        Session["ProductFamily"].Equals("45")))
                    {
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "exposure-mode", "TEXT_PHOTO");
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "color-mode", "MONOCHROME");
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "compression", "MMR");
                    }
                    else
                    {
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "color-mode", "GRAYSCALE");
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "compression-ratio", "HIGH");
                    }

                    if (IsMailMerge)
                    {
                        Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "file-format", "TIFF");
                    }
                }

                // The resolution setting is passed as text, with "100" when it is not configured.
                Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "resolution",
                    Utils.GetParam("SharpResolution", "100", connectionSting));

                // bool.Parse accepts only true or false text in any case; any other stored value
                // throws and Scan returns the error.
                if (bool.Parse(Utils.GetParam("EnableSharpRotation", "false", connectionSting)))
                {
                    Global.SetThePropValueInXMLDOCSETType(ref jobSettings, "scanner", "rotation", "ROT_90");
                }

                ws.SetJobElements(jobID, jobSettings, ref Global.g_WSDLGeneric);

                // Failures to subscribe for completion events are ignored, so the job is still
                // started without a callback.
                try
                {
                    string WSUrl = Request.Url.AbsoluteUri;
                    // Keeps the request URL up to the page name and replaces the page and query
                    // string with MFPEventsCapture.asmx in the same folder, so the device calls
                    // that service when the job completes.
                    string WSEventUrl = WSUrl.Substring(0, WSUrl.IndexOf("SelectAndScan.aspx")) + "MFPEventsCapture.asmx";

                    SharpMFPCoreWS.ACCESS_POINT_TYPE AddressPointAddress = new SharpMFPCoreWS.ACCESS_POINT_TYPE();

                    AddressPointAddress.URLType = SharpMFPCoreWS.E_ADDRESSPOINT_TYPE.SOAP;
                    AddressPointAddress.Value = WSEventUrl;

                    ws.Subscribe(jobID, SharpMFPCoreWS.E_EVENT_ID_TYPE.ON_JOB_COMPLETED, AddressPointAddress, true, ref Global.g_WSDLGeneric);
                }
                catch
                {

                }

                // Starting the job is the last device call; the settings written above apply to
                // this job.
                ws.ExecuteJob(jobID, ref Global.g_WSDLGeneric);

                // The job ID is kept in session after the job has started.
                Session["SharpJobID"] = jobID;

                // Null tells the callers that no alert is needed.
                return null;
            }
            catch (Exception ex)
            {
                // The inner exception is logged in full, and the message is returned so the next
                // screen shows it as an alert.
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:Scan - " + ex.Message + Environment.NewLine + ex.InnerException?.ToString());

                return ex.Message;
            }
        }

        /// <summary>
        /// Writes the PIN login form that posts txtPIN back to this page. With showError, the XHTML
        /// page also shows an "Invalid PIN Code" alert, while the device form shows an error
        /// message screen instead of the form.
        /// </summary>
        private void ShowLoginScreen(bool showError)
        {
            try
            {
                // Same header check as in ShowBatchSelection, because a login screen can be the
                // first page a session sees.
                if (Request.Headers["X-BC-Alternative"] != null && Request.Headers["X-BC-Alternative"].Contains("NetFront"))
                {
                    Session["IsNetFront"] = true;
                }

                if ((bool)Session["IsNetFront"])
                {
                    string Resolution = Request.Headers["X-BC-Resolution"];

                    Response.Write(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
                    Response.Write(@"<html xmlns=""http://www.w3.org/1999/xhtml"" >");
                    Response.Write(@"<head runat=""server"">");
                    Response.Write(@"    <meta name=""Browser"" content=""NetFront"" /><!-- NetFront Browser Request Command -->");
                    Response.Write(@"   <title>DRADANOR for SIMS</title>");
                    Response.Write(@"<link rel=""Stylesheet"" href=""./Styles/" + HttpUtility.HtmlEncode(Resolution) + @".css"" type=""text/css"" />");
                    if (showError)
                    {
                        string script = "<script language=javascript>\n";
                        script = script + "window.onload=init;\n function init(){alert('Invalid PIN Code');}\n";
                        script = script + "</script>";
                        Response.Write(script);
                    }
                    Response.Write(@"</head>");
                    Response.Write(@"<body class=""tableBackground3"">");
                    // The form id is used by the Login button's script to submit. The input name
                    // txtPIN matches the parameter Page_Load reads.
                    Response.Write(@"<form id='sharpForm' action=""./SelectAndScan.aspx"" method=""POST"" >");
                    Response.Write(@"<div class='LoginMessage'>Please Login with your PIN Code</div>");
                    Response.Write(@"<div class='LabelPIN'> PIN Code: </div>");

                    Response.Write(@"<div class='DivPIN'><input type='password' class='TxtPIN' id='txtPIN' name='txtPIN' /> </div>");

                    Response.Write(@"<div class='LoginButton' ><div class='LoginButtonContent' " +
                    "onclick=\"document.getElementById('sharpForm').submit();\" " +
                    " ><img src='../../../Icons/Embedded/key_32.gif' width='32px' alt=''/><br />Login</div><div class='LoginButtonShadow'></div></div>");
                    Response.Write(@"<img src='../../../BaseImages/DRADANOR_Logo.png' class='Logo' alt=''/>");
                    Response.Write(@"</form>");
                    Response.Write(@"</body>");
                    Response.Write(@"</html>");
                }
                else
                {
                    string messageText = "Please Login with your PIN Code";

                    // On the device form an invalid PIN gets a message screen with an OK control
                    // and no PIN field.
                    if (showError)
                    {
                        WriteMfpBrowserBeginContent("osa_message", "Error");
                        Response.Write("<input id='id_ok'/>");

                        Response.Write("<p>Invalid PIN Code</p>");
                    }
                    else
                    {
                        WriteMfpBrowserBeginContent("osa_login", messageText);

                        Response.Write("<input id='id_ok'/> <input id='id_cancel'/>");
                        Response.Write("<fieldset title=''>");
                        // The device form's password input uses the same txtPIN id that Page_Load
                        // reads.
                        Response.Write("<input id='txtPIN' type='submit' format='password' title='PIN Code'/> ");
                        Response.Write("</fieldset>");
                    }
                    WriteMfpBrowserEndContent();
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:ShowLoginScreen - " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the mail-merge screen for a batch: summary, notes, a Scan button sending the given
        /// command and a Finish button back to the batch list. A non-empty scanResult is shown as
        /// an alert, as on the ticket screen.
        /// </summary>
        private void ShowMailMergeBatch(Batch batch, int Counter, string scanResult, string command)
        {
            try
            {
                string NextFinish = "";
                string FinishText = "Next";

                // There is no ticket sequence here, so the second button is always Finish back to
                // the batch list.
                NextFinish = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                FinishText = "Finish";

                if ((bool)Session["IsNetFront"])
                {
                    string Resolution = Request.Headers["X-BC-Resolution"];
                    
                    // Spacing per resolution, with one more line break than the ticket screen at
                    // each size.
                    string br = "<br /><br />";
                    int pad = 15;
                    if (Resolution == "Wide-VGA")
                    {
                        br = "<br />";                        
                        pad = 10;
                    }
                    else if (Resolution == "Wide-XGA")
                    {                        
                        br = "<br /><br /><br />";
                        pad = 25;
                    }

                    Response.Write(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
                    Response.Write(@"<html xmlns=""http://www.w3.org/1999/xhtml"" >");
                    Response.Write(@"<head runat=""server"">");
                    Response.Write(@"    <meta name=""Browser"" content=""NetFront"" /><!-- NetFront Browser Request Command -->");
                    Response.Write(@"   <title>DRADANOR for SIMS</title>");
                    Response.Write(@"<link rel=""Stylesheet"" href=""./Styles/" + HttpUtility.HtmlEncode(Resolution) + @".css"" type=""text/css"" />");
                    // Same alert handling as ShowDeviceTicket, so a failed mail-merge scan reports
                    // its message on the redrawn screen.
                    if (!string.IsNullOrEmpty(scanResult))
                    {
                        string script = "<script language=javascript>\n";
                        script = script + "window.onload=init;\n function init(){alert('" + HttpUtility.JavaScriptStringEncode(scanResult) + @"');}\n";
                        script = script + "</script>";
                        Response.Write(script);
                    }
                    Response.Write(@"</head>");
                    Response.Write(@"<body class=""tableBackground3"">");
                    Response.Write(@"<form action=""./SelectAndScan.aspx"" method=""POST"" ><div>");
                    Response.Write(@"<div class='BackButton' ><div class='BackButtonContent' " +
                        "onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" " +
                        "><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + br);

                    Response.Write("<div class='Label2'>Please insert mail merge documents:</div>");

                    //ticket panel
                    Response.Write(br + @"<br/><div class='MainPanel'>" +
                    "<div class='LeftPanel'></div>" +
                    "<div class='ContentPanel TicketInfoPanel' style='padding-top:" + pad.ToString() + "px;padding-bottom:" + pad.ToString() + "px'>" +
                    @"<table class='table1'><tr><td class='tableLabelsEmbedded'>Summary:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Summary) +
                    "</td></tr><tr><td class='tableLabelsEmbedded'>Notes:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Notes) +
                    "</td></tr><tr><td class='tableLabelsEmbedded' > </td><td class='tableValues'></td></tr></table>" +
                    "</div>" +
                    "<br style='clear: left;' />" +
                    "</div><br>");

                    //Scan panel
                    Response.Write(br + @"<div class='MainPanel'>" +
                        "<div class='LeftPanel'></div>" +
                        "<div class='ContentPanel'>" +
                        "<table class='table1'>" +
                        "<tr>" +
                        "<td class='tableCentre'>" +
                        "<div class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action="+ command + "&BatchID=" + EncodeUrlParam(batch.BatchID) + "'\" " +
                        "> Scan</div><div class='ButtonShadow'></div></div> " +
                        "</td>" +
                        "<td class='tableCentre'>" +
                        " <div class='BatchButton'><div class='ButtonContent' " + NextFinish + " > " + FinishText + "</div><div class='ButtonShadow'></div></div> " +
                        "</td>" +
                        "</tr>" +
                        "</table>" +
                        "</div>" +
                        "</div>");
                    Response.Write(@"</div></form>");
                    Response.Write(@"</body>");
                    Response.Write(@"</html>");
                }
                else
                {
                    // Device form version, listing summary and notes with Scan, Finish and
                    // batch-list buttons.
                    string messageText = "Please insert mail merge documents :";

                    WriteMfpBrowserBeginContent("osa_list", messageText);

                    //ticket panel
                    Response.Write("<ul>");
                    Response.Write("<li>Summary: " + HttpUtility.HtmlEncode(batch.Summary) + "</li>");
                    Response.Write("<li>Notes: " + HttpUtility.HtmlEncode(batch.Notes) + "</li>");

                    //Scan panel     
                    Response.Write("<li>" +
                    "<input id=\"btnScan\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=" + command + "&BatchID=" + EncodeUrlParam(batch.BatchID) + "\" value=\"Scan\"/>");

                    Response.Write("<input id=\"btnNext\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=BatchSelection\" value=\"Finish\"/>");

                    Response.Write("<input id=\"btnBack\" type='button'" + " onclick=\"./SelectAndScan.aspx?Action=BatchSelection\" value=\"Go To Batch Selection\"/>" +
                    "</li>" +
                    " </ul>");

                    WriteMfpBrowserEndContent();
                }
            }
            catch (Exception ex)
            {
                // Errors while drawing are only logged and the response may be left partial.
                WebsiteUtils.ErrorLog("Sharp.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }
        }

    }
}
