/*
 * Serves a scanner's embedded browser as a state machine driven by the Action parameter, keeping
 * all progress in session state: an optional PIN login, then a batch list, then per-person ticket
 * pages or a single mail-merge page from which scans start. Page_Load checks the login, maps
 * Action to a request type, updates session keys such as BatchID, DeviceTickets, Counter and
 * NumberOfDocs, and then calls one Show method that writes a whole HTML page with Response.Write.
 * Scan builds a file name and settings from the session and stored parameters and passes them to
 * the Oki scan service with the caller's IP address and the autofeed flag. The returned
 * ResponseModel's status decides whether an alert is written ahead of the next page. Every page
 * links back to SelectAndScan.aspx with a new Action, so the expected order is login,
 * BatchSelection, BatchSelected, then Scan, ShowTicket or MailMergeScan.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using DRADANOR.Common;
using SimsBridgeInterface;

namespace ScanToSimsServer.Embedded.Oki
{
    /// <summary>
    /// The page's output comes only from Response.Write calls in the Show methods. A new page
    /// object serves each request, so the instance fields below last one request, while the session
    /// keys carry state between requests.
    /// </summary>
    public class SelectAndScan : System.Web.UI.Page
    {
        //Oki
        private OkiScanBrowserServiceWeb okiScanService = new OkiScanBrowserServiceWeb();
        /// <summary>
        /// Static fields are shared by every request and session in the application domain, unlike
        /// the instance fields around them.
        /// </summary>
        private static bool WebAPIStatusAvailable;
         private static ResponseModel CurrentSessionAvailable;
        private static ResponseModel deviceConnStatus;
        private string connectionString;
        /// <summary>
        /// Set from the AutoFeed parameter only for the Scan and MailMergeScan actions; on other
        /// requests it stays false, so the pages drawn then show the Auto Feed button without its
        /// active class.
        /// </summary>
        private bool autofeed;
        /// <summary>
        /// The address the request came from, which is the device browsing this page; Scan passes
        /// it to the scan service as the target device.
        /// </summary>
        private string ipAddress;
        /// <summary>
        /// Runs once per request and renders exactly one page or nothing: login handling may return
        /// early with the login screen, otherwise the Action parameter picks a branch that updates
        /// the session and draws the next page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // ServicePointManager is process-wide, so this protocol choice applies to every
                // outgoing connection the application makes, not only to this request.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; 
                ipAddress = Request.UserHostAddress;

                // The session must already hold UserLoggedInOki; if it is missing, ToString throws
                // and the outer catch only logs it, leaving an empty response. Once it is true,
                // this whole login block is skipped on later requests.
                if (!Utils.SafeStrToBoolean(Session["UserLoggedInOki"].ToString()))
                {
                    //Log the user in
                    string userPIN = Request.Params["txtPIN"];
                    // txtPIN is only present when the form written by ShowLoginScreen has been
                    // posted.
                    if (userPIN != null)
                    {
                        //Get user login method mode
                        if (int.Parse(Utils.GetParam("DeviceSecurityPINMode", "1", Application["ConnectionString"].ToString())) == (int)ScanToSIMSEnums.DevicePINMode.UserPIN)
                        {
                            string strDBName = "";
                            // ValidateUser returns the user name and, through the out parameter,
                            // the SIMS database name; an empty name means the PIN was rejected.
                            string strUserName = WebsiteUtils.ValidateUser(userPIN, Application["ConnectionString"].ToString(), out strDBName);
                            if (string.IsNullOrEmpty(strUserName)) //Not a valid user PIN
                            {
                                ShowLoginScreen(true);
                                return;
                            }
                            else
                            {
                                // These three keys are read later by GetBatches and by the Logout
                                // button on the batch page.
                                Session["UserLoggedInOki"] = true;
                                Session["UserNameInOki"] = strUserName;
                                Session["SimsDBNameInOki"] = strDBName;
                            }
                        }
                        else
                        {
                            // Shared-PIN mode: one device PIN is read encrypted from the stored
                            // parameters, decrypted and compared exactly, case-sensitive, with the
                            // typed PIN. No user is attached, so batches are later fetched with
                            // empty user and database names.
                            string strPIN = Utils.decrypt(Utils.GetParam("DeviceSecurityPIN", "", Application["ConnectionString"].ToString()), "ENCRYPTION_KEY_PLACEHOLDER");
                            if (userPIN.Equals(strPIN))
                            {
                                Session["UserLoggedInOki"] = true;
                                Session["UserNameInOki"] = "";
                                Session["SimsDBNameInOki"] = "";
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
                        // With no PIN posted, login is only demanded when EnableDeviceSecurity
                        // parses as true; an empty or missing setting lets the request continue
                        // anonymously.
                        if (Utils.SafeStrToBoolean(Utils.GetParam("EnableDeviceSecurity", "", Application["ConnectionString"].ToString())))
                        {
                            ShowLoginScreen(false);
                            return;
                        }
                        else
                        {
                            // Leaving the flag false makes this block run again on every request,
                            // so the security setting is rechecked each time while the session is
                            // anonymous.
                            Session["UserLoggedInOki"] = false;
                            Session["UserNameInOki"] = "";
                            Session["SimsDBNameInOki"] = "";
                        }
                    }
                }

                // Request.Params looks in the query string, form, cookies and server variables, so
                // the action works from both links and posted forms.
                string strAction = Request.Params["Action"];

                string requestType = "";
                bool FirstDocPerPerson = true;

                if (strAction == null)
                    strAction = "";

         
                // Any missing or unknown action leaves requestType empty and falls into the reset
                // branch below, exactly like BatchSelection.
                if (strAction.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "BatchSelected";
                }
                else if (strAction.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "ShowTicket";
                    // Ticket holds the index just before the one to show, so Ticket=1 shows index
                    // 2; ShowDeviceTicket builds its arrow and Next links with this offset.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]) + 1;
                }
                else if (strAction.Equals("Scan", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "Scanning";
                    // Unlike ShowTicket, Ticket here is the index itself. int.Parse and bool.Parse
                    // throw when a value is missing or malformed, and the outer catch only logs
                    // it.
                    Session["Counter"] = int.Parse(Request.Params["Ticket"]);
                    autofeed = bool.Parse(Request.Params["AutoFeed"]);
                }
                else if (strAction.Equals("BatchSelection", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "";
                }
                else if (strAction.Equals("Logout", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "";
                    // Clears the identity so the next request goes through the login block again,
                    // then shows the login form without an error line.
                    Session["UserLoggedInOki"] = false;
                    Session["UserNameInOki"] = "";
                    Session["SimsDBNameInOki"] = "";
                    ShowLoginScreen(false);
                    return;
                }
                else if (strAction.Equals("MailMergeScan", StringComparison.OrdinalIgnoreCase))
                {
                    requestType = "MailMergeScan";
                    autofeed = bool.Parse(Request.Params["AutoFeed"]);
                }

                // Starting over clears the batch, the tickets and the per-person counters so a new
                // batch begins at index 0. The batch list is kept in the session because
                // BatchSelected matches the chosen id against it.
                if (requestType == "")
                {                 
                    Session["BatchID"] = "";
                    Session["DeviceTickets"] = null;
                    Session["Counter"] = 0;

                    Session["DoubleSided"] = false;
                    Session["MultipleDocsPerPerson"] = false;
                    Session["NumberOfDocs"] = 1;

                    List<Batch> batches = WebsiteUtils.GetBatches(Session["UserNameInOki"].ToString(), Session["SimsDBNameInOki"].ToString(), Application["ConnectionString"].ToString());
                    Session["Batches"] = batches;
                    ShowBatchSelection(batches);
                }
                else if (requestType.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
                {
                    bool sameDocumentToAll = false;
                    int iniBatchMode = 0;
       
                    // If the id is missing or not in the stored list, the error is swallowed.
                    // BatchID is left empty, and SelectedBatch and the side options keep
                    // their earlier values.
                    try
                    {
                        // Matching is an exact, case-sensitive string comparison with the ids
                        // written into the batch page links; the loop does not stop, so with
                        // duplicate ids the last match wins.
                        string requestedBatch = Request.Params["Batch"];
                        Session["BatchID"] = "";

                        if (!string.IsNullOrEmpty(requestedBatch))
                        {
                            foreach (Batch selBatch in (List<Batch>)Session["Batches"])
                            {
                                if (selBatch.BatchID == requestedBatch)
                                {
                                    Session["BatchID"] = selBatch.BatchID;
                                    Session["DoubleSided"] = selBatch.DoubleSided;
                                    Session["MultipleDocsPerPerson"] = selBatch.MultipleDocsPerPerson;
                                    sameDocumentToAll = selBatch.SameDocumentToAll;
                                    iniBatchMode = selBatch.Mode;
                                    Session["SelectedBatch"] = selBatch;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {                     
                    }               

                    Session["NumberOfDocs"] = 1;


                     // Only a matched batch gets tickets; with BatchID empty nothing new is
                     // stored, and a page is drawn only if the session still holds a ticket list.
                     if (Session["BatchID"].ToString() != "")
                    {
                        //number 4 rep sMailMerge mode
                        if (iniBatchMode == 4)
                        {
                            ShowMailMergeBatch((Batch) Session["SelectedBatch"], 0, null);
                        }
                        else if (sameDocumentToAll)
                        {
                            List<DeviceTicket> deviceTickets = new List<DeviceTicket>();
                            // One ticket labelled Multiple Students with ID multi covers the whole
                            // batch, so the ticket page reads 1 of 1 and scan files are named with
                            // multi as the person part.
                            deviceTickets.Add(new DeviceTicket("multi", "", "", "Multiple Students", "", "", PersonType.Student, "", ""));
                            Session["DeviceTickets"] = deviceTickets;
                        }
                        else
                        {
                            Session["DeviceTickets"] = WebsiteUtils.GetDeviceTickets(Session["BatchID"].ToString(), Application["ConnectionString"].ToString());
                        }
                    }

                    if (Session["DeviceTickets"] != null)
                    {
                        // Counter was reset to 0 when the batch list was shown, so the first
                        // person's ticket is drawn.
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, null);
                    }
                }
                else if (requestType == "ShowTicket")
                {
                    Session["NumberOfDocs"] = 1;
                    ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, null);
                }
                else if (requestType == "Scanning")
                {
                    // A missing User-Agent header makes ToString throw, and the outer catch only
                    // logs it.
                    var userAgent = Request.Headers["User-Agent"].ToString();
                    // Split with a char array breaks the string at each single character O, A, P
                    // or =, and the last piece, with trailing ')' trimmed, becomes model.
                    string[] list = userAgent.Split("OAP=".ToCharArray());
                    string model = list[list.Length - 1].Trim(')');
                    // Written before the scan so the busy label, the loading image and the greyed
                    // Scan button appear at the top of the response.
                    string jsCommand = @"<script type='text/javascript'> document.addEventListener('DOMContentLoaded', function(){ document.getElementById('lblStatus').innerHTML='Initializing scan...please wait...'; document.getElementById('loadingImg').style.visibility = 'visible'; $('#scanBtn').css({'color':'grey','pointer-events':'none'}); }, false);</script>";
                    Response.Write(jsCommand);

                    // The scan runs on a thread-pool task, but Wait blocks this request until it
                    // finishes, so the page is only completed after the device answers.
                    Task<ResponseModel> task = System.Threading.Tasks.Task.Factory.StartNew(() => Scan((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), int.Parse(Session["NumberOfDocs"].ToString()),false));
                    bool errorDisplayed = false;
                    task.Wait();
                    // On failure an alert fragment with the JavaScript-encoded message is written
                    // ahead of the ticket page.
                    if (task.Result.status != StatusCode.Success)
                    {
                        Response.Write("<html><header><title>DRADANOR</title><script type='text/javascript'> document.addEventListener('DOMContentLoaded', function(){  alert('Scan status: " + HttpUtility.JavaScriptStringEncode(task.Result.message) + "'); }, false);</script></header></html>");
                        errorDisplayed = true;
                    }

                    // One document per person: the counter moves to the next person only after a
                    // successful scan, so a failed scan keeps the same person. Several documents
                    // per person: the counter stays and NumberOfDocs grows, e.g. 1 then 2 then 3,
                    // which adds _2, _3 to later file names.
                    if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()) == false)
                    {
                        if (errorDisplayed == false)
                            Session["Counter"] = int.Parse(Session["Counter"].ToString()) + 1;
                        Session["NumberOfDocs"] = 1;
                    }
                    else
                    {
                        FirstDocPerPerson = false;
                        Session["NumberOfDocs"] = int.Parse(Session["NumberOfDocs"].ToString()) + 1;
                    }

                    // With 3 tickets, a successful scan at index 2 makes Counter 3, which is not
                    // below 3, so it is stepped back to 2 and the last ticket is redrawn with its
                    // Finish button.
                    if (int.Parse(Session["Counter"].ToString()) < ((List<DeviceTicket>)Session["DeviceTickets"]).Count)
                    {
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, task.Result.message);
                    }
                    else
                    {
                        Session["Counter"] = int.Parse(Session["Counter"].ToString()) - 1;
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), FirstDocPerPerson, task.Result.message);
                    }
                }              
                else if (requestType == "MailMergeScan")
                {
                    // Mail merge passes no tickets and index 0; with IsMailMerge true Scan never
                    // reads the ticket list.
                    Task<ResponseModel> task = System.Threading.Tasks.Task.Factory.StartNew(() => Scan(null, 0, 0,true));
                    task.Wait();

                    if (task.Result.status != StatusCode.Success)
                        Response.Write("<html><header><title>DRADANOR</title><script type='text/javascript'> document.addEventListener('DOMContentLoaded', function(){  alert('Scan status: " + HttpUtility.JavaScriptStringEncode(task.Result.message) + "'); }, false);</script></header></html>");

                     // The same mail-merge page is redrawn whether the scan succeeded or not, so
                     // several scans can be made before Finish.
                     ShowMailMergeBatch((Batch)Session["SelectedBatch"], 0, task.Result.message);
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here and is only logged; any HTML written
                // before the exception stays in the response.
                WebsiteUtils.ErrorLog("KM.SelectAndScan:Page_Load - " + ex.Message);
            }
        }
        /// <summary>
        /// Draws the ticket page for index Counter: the person's details, a Scan button, a Next or
        /// Finish button, and a progress bar with arrows. scanResult is accepted but the markup
        /// below does not use it.
        /// </summary>
        private void ShowDeviceTicket(List<DeviceTicket> DeviceTickets, int Counter, bool FirstDocPerPerson, string scanResult)
        {
            try
            {
                string strNext = "";
                string strBack = "";
                string strWord = "Next";

                // The left arrow link sends Ticket=Counter-2, which ShowTicket turns into
                // Counter-1: at index 3 it sends Ticket=1 and index 2 is shown. At index 0 the
                // link stays empty and the arrow does nothing.
                if (Counter > 0)
                {                  
                    strNext = " onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "'\" ";
                }

                // The Next button and right arrow send Ticket=Counter, which ShowTicket turns into
                // Counter+1: with 3 tickets, index 0 sends Ticket=0 and shows index 1. At the last
                // index they return to the batch list instead, labelled Finish.
                if (Counter + 1 < DeviceTickets.Count)
                {                   
                    strBack = " onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter).ToString() + "'\" ";
                }
                else
                {                   
                    strBack = " onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                    strWord = "Finish";
                }

                // step is the 1-based position used in the progress text and bar width.
                float step = (float)(Counter + 1);
                float pixels = 0;
                float pixelsEmpty = 0;
                float pixelsPosition = 0;
                string progress = step.ToString() + " of " + DeviceTickets.Count.ToString();
                float barLong = 525;
                string brLine = "";
                float setToLeft = -10;
                int height = 15;

                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head >");
                Response.Write("<title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Utils/style.css\" type=\"text/css\" />");
                Response.Write("</head>");

                Response.Write("<body>");
                Response.Write("<script src='./Utils/script.js'></script>");

                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton'><div class='BackButtonContent' onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + brLine);
                if (autofeed)
                {
                    Response.Write("<div class='FeederButton'><div id='FeederBtn' class='FeederButtonContent FeederBtnActive' onclick=\"feederEnable()\" >Auto Feed</div><div class='FeederButtonShadow'></div></div>" + brLine);
                }
                else
                {
                    Response.Write("<div class='FeederButton'><div id='FeederBtn' class='FeederButtonContent' onclick=\"feederEnable()\" >Auto Feed</div><div class='FeederButtonShadow'></div></div>" + brLine);
                }
                // The prompt wording depends on whether several documents are scanned per person
                // and, if so, on whether this is the first one for that person.
                if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                {
                    if (FirstDocPerPerson)
                    {
                        Response.Write("<div class='Label2'>Please insert first document for </div>");
                    }
                    else
                    {
                        Response.Write("<div class='Label2'>Please insert next document for </div>");
                    }
                }
                else
                {
                    Response.Write("<div class='Label2'>Please insert document for</div>");
                }

                // Reads DeviceTickets[Counter]; an empty list or an index out of range throws here
                // after the page header is written, and the catch only logs it. Name and group
                // values are HTML-encoded.
                Response.Write(brLine + "<br/><div class='MainPanel' style='width:85%!important;margin-top:2%;'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + height.ToString() + "px;padding-bottom:" + height.ToString() + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].FullName) + "</td></tr><tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].RegistrationGroup) + "</td></tr><tr><td class='tableLabels' >Year Group:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(DeviceTickets[Counter].YearGroup) + "</td></tr></table></div><br style='clear: left;' /></div><br>");

                Response.Write(brLine + "<div class='MainPanel' style='width:85%!important'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div class='BatchButtonTicketView'>");
                Response.Write("<div  id='scanBtn'  class='ButtonContent' onclick=\"scan('Scan'," + Counter.ToString() + ",0); \" > Scan</div>");
                Response.Write("<div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div class='BatchButtonTicketView'><div class='ButtonContent' " + strBack + " onclick='alert('JSI:BUZZER_OK');'> " + strWord + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");


                // The bar is 525 pixels long: with 4 tickets at index 1, step is 2, the fill is
                // 2/4 of 525 = 262.5, the empty part 262.5, and the 2 of 4 box sits at 262.5 - 10
                // = 252.5.
                pixels = (step / (DeviceTickets.Count)) * barLong;
                pixelsEmpty = (barLong - pixels);
                pixelsPosition = (pixels + setToLeft);
               
                // The left arrow gets strNext (previous) and the right arrow gets strBack (next or
                // finish), matching the links built above.
                Response.Write("<div class='MainPanel' style='width:85%!important;margin-top:-10px!important;'><div class='LeftPanel'></div>" + brLine + "<div class='ContentPanel'><div class='arrow_box' style='left:" + pixelsPosition.ToString() + "px'>" + progress + "</div><br /><table class='table1'><tr><td class='tableCentre'> <div class='arrow_left' " + strNext + "></div> </td><td class='tableCentre'><div class='BarFill' style='width:" + pixels.ToString() + "px'></div><div class='BarContent' style='width:" + pixelsEmpty.ToString() + "px'></div><div class='BarShadow' ></div> </td><td><div class='arrow_right' " + strBack + "> </td></tr></table></div></div>");
                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                // Only logged; any partly written page is left as it is.
                WebsiteUtils.ErrorLog("KM.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }
        }
        /// <summary>
        /// Draws the batch list, with a Logout button for logged-in users and one clickable tile
        /// per batch that links back with Action=BatchSelected and the batch id.
        /// </summary>
        private void ShowBatchSelection(List<Batch> Batches)
        {
            try
            {
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head>");
                Response.Write("<title>DRADANOR for SIMS</title>");
                Response.Write("<meta http-equiv='X-UA-Compatible' content='IE=10' />"); 
                Response.Write("<link rel=\"Stylesheet\" href=\"./Utils/style.css\" type=\"text/css\" />");
                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\" >");
                string logout = "";
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" >");
                // Anonymous sessions get no Logout button because UserLoggedInOki stays false for
                // them.
                if (bool.Parse(Session["UserLoggedInOki"].ToString()))
                    logout = "<div class='LogoutButton'><div class='LogoutButtonContent' onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=Logout'\" >Logout " + HttpUtility.HtmlEncode(Session["UserNameInOki"].ToString()) + "</div><div class='LogoutButtonShadow'></div></div>";
                // The heading wording depends on the count: none, exactly one to confirm, or
                // several to choose from.
                if (Batches.Count == 0)
                {
                     Response.Write("<div class='Label titleBar'>No batches to process </div> " + logout);             
                }
                else if (Batches.Count == 1)
                {
                     Response.Write("<div class='Label'>Please Confirm Batch </div> " + logout);                
                }
                else
                {
                    Response.Write("<div class='Label'>Please Select Batch </div> " + logout);                 
                }
              
                int numcols = 3;
                string imgSize = "55px";
                int div = (int)Batches.Count / numcols;
                Response.Write("<div id='TicketContainer'>");
                // i runs from 1, so each tile reads Batches[i - 1] and every batch is drawn once
                // in list order.
                for (int i = 1; i <= Batches.Count; i++)
                {
                    Batch batch = Batches[i - 1];
                    string img = "../../../Icons/Embedded/folder.png";
                    // Batches that send the same document to everyone get the multi-folder icon,
                    // matching the single Multiple Students ticket used for them after selection.
                    if (batch.SameDocumentToAll == true)
                    {
                        img = "../../../Icons/Embedded/multi_folder.png";
                    }

                    // The batch id is URL-encoded in the link and decoded by ASP.NET on the way
                    // back, so BatchSelected compares it in its stored form; the summary is
                    // HTML-encoded.
                    Response.Write("<div id='batch' class='BatchButton' onclick=' alert('JSI:BUZZER_OK');'><div class='BatchButtonContent'  onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + HttpUtility.UrlEncode(batch.BatchID) + "'\"><img src='" + img + "' width='" + imgSize + "' alt=''/><br /><br />" + HttpUtility.HtmlEncode(batch.Summary) + " </div></div>");
                };


                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Oki.SelectAndScan:ShowBatchSelection - " + ex.Message);
            }

        }
        /// <summary>
        /// Registers an alert to run at page start. The fixed key MessageBox means only the first
        /// message in a request is kept; later calls are ignored. The text is JavaScript-encoded.
        /// </summary>
        private void ShowMessage(string Message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                String cstext = "<script language=javascript>\n";
                cstext += "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');\n";
                cstext += "</script>";
                ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
            }
        }
      
        /// <summary>
        /// Scans one document and returns the service's ResponseModel. The name is built from the
        /// session's BatchID, the current ticket's ID and the time. Any exception becomes a
        /// GenericError response carrying the exception message, so callers can always read status
        /// and message.
        /// </summary>
        private ResponseModel Scan( List<DeviceTicket> DeviceTickets, int Counter, int NumberOfDocs,bool IsMailMerge)
        {
            ResponseModel response=null;
            try
            {
                string connectionString = Application["connectionString"].ToString();

                string filename = "";

                // Hour, minute and millisecond are joined without padding or separators: at
                // 14:07:35.042 this gives 14 + 7 + 42 = 14742.
                string gmt = System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Millisecond.ToString();
                if (IsMailMerge)
                {
                    filename = "MailM_" + Session["BatchID"].ToString() + "_" + gmt;

                }
                else
                {
                    // Example: BatchID B1, ticket ID " 17 " and the time above give B1_17_14742;
                    // the second document for that person gets B1_17_14742_2. A Counter past the
                    // end of the list throws here and ends in the catch.
                    filename = Session["BatchID"].ToString() + "_" + DeviceTickets[Counter].ID.Trim() + "_" + gmt;
                    if (NumberOfDocs > 1)
                    {
                        filename = filename + "_" + NumberOfDocs.ToString();
                    }

                }

                string tempFormat = "Pdf";

                string tempColourMode = "Black&White";
                // The session holds a bool, so this passes the text True or False to the service.
                string tempDoubleSided = Session["DoubleSided"].ToString();
                // The stored colour mode defaults to 1. Ticket scans stay PDF in either mode;
                // mail-merge scans become JPEG in colour and TIFF in black and white.
                if (int.Parse(Utils.GetParam("OkiColourMode", "1", connectionString)) == (int)ScanToSIMSEnums.OkiColourMode.Colour)
                {
                    tempColourMode = "Colour";
                    if (IsMailMerge)
                        tempFormat = "Jpeg";
                }
                else
                {
                    tempColourMode = "Black&White";
                    if (IsMailMerge)
                        tempFormat = "Tiff";
                }

                // Resolution is passed as the stored text, 200 when the parameter is not set.
                string tempResolution = Utils.GetParam("OkiResolution", "200", connectionString);
                response = okiScanService.Scan(ipAddress, filename, tempFormat, tempDoubleSided, tempColourMode, tempResolution,autofeed);
                

                // If the service returns null, reading message throws and the catch builds a
                // GenericError response.
                System.Console.WriteLine(response.message);

            }
            catch (Exception ex)
            {
                // Logs the message and inner exception, then fills a new or partly set response so
                // the caller never gets null.
                WebsiteUtils.ErrorLog("Oki.SelectAndScan:Scan - " + ex.Message + System.Environment.NewLine + ex.InnerException);
                if (response == null)
                    response = new ResponseModel();
                response.status = StatusCode.GenericError;
                response.message = ex.Message;
                return response;
            }

            return response;
        }

      
        /// <summary>
        /// Writes the PIN login form; showError adds the invalid-login line after a rejected PIN.
        /// </summary>
        private void ShowLoginScreen(bool showError)
        {
            try
            {
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("<title>DRADANOR for SIMS</title>");
                Response.Write("<meta http-equiv='X-UA-Compatible' content='IE=10' />");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Utils/style.css\" type=\"text/css\" />");
                Response.Write("<script src='./Utils/script.js'></script>");
                Response.Write("</head>");

                Response.Write("<body>");
                Response.Write("<form id='sharpForm' action=\"./SelectAndScan.aspx\" method=\"POST\" >");
                Response.Write("<div class='LoginMessage'>Please Login with your PIN Code</div>");
                if (showError)
                    Response.Write("<div class='InvalidLoginLbl' >Invalid login attempt</div>");
                Response.Write("<div class='LabelPIN'> PIN Code </div>");
                // The field name txtPIN is what Page_Load reads to attempt a login; the input is
                // read-only in the markup.
                Response.Write("<div class='DivPIN'><input type='password' onclick=\"alert('JSI:BUZZER_OK');\" class='TxtPIN' id='txtPIN' name='txtPIN'  runat='server'   readonly=\"readonly\"/> </div>");
                // Submitting posts to this page with no Action, so after a successful login the
                // request falls into the batch-list branch.
                Response.Write("<div class='LoginButton'><div class='LoginButtonContent' onclick=\"alert('JSI:BUZZER_OK');document.getElementById('sharpForm').submit();\" ><img src='../../../Icons/Embedded/key_32.gif' width='32px' alt=''/><br />Login</div><div class='LoginButtonShadow'></div></div>");
                Response.Write("</form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Oki.SelectAndScan:ShowLoginScreen - " + ex.Message);
            }

        }

        /// <summary>
        /// Draws the mail-merge page for the selected batch: its summary and notes, a Scan button
        /// and a Finish button. Counter and scanResult are accepted but the markup below does not
        /// use them.
        /// </summary>
        private void ShowMailMergeBatch(Batch batch, int Counter, string scanResult)
        {
            try
            {
                 string strNext = "";
                 string strWord = "Next";

                    // Mail merge has a single page, so the second button is always Finish and
                    // returns to the batch list.
                    strNext = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                    strWord = "Finish";

                string brLine = "<br />";

                int height = 10;

                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("<title>DRADANOR for SIMS</title>");
                Response.Write("<meta http-equiv='X-UA-Compatible' content='IE=10' />");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Utils/style.css\" type=\"text/css\" />");
                Response.Write("<script src='./Utils/script.js'></script>");
                Response.Write("</head>");

                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");
                Response.Write("<div class='BackButton'><div class='BackButtonContent' onclick=\"alert('JSI:BUZZER_OK');window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + brLine);
                if (autofeed)
                {
                 Response.Write("<div class='FeederButton'><div id='FeederBtn' class='FeederButtonContent FeederBtnActive' onclick='feederEnable()' >Auto Feed</div><div class='FeederButtonShadow'></div></div>" + brLine);
                }
                else
                {
                    Response.Write("<div class='FeederButton'><div id='FeederBtn' class='FeederButtonContent' onclick='feederEnable()' >Auto Feed</div><div class='FeederButtonShadow'></div></div>" + brLine);
                }
                Response.Write("<div class='Label2'>Please insert mail merge documents</div>");

                // Summary and notes are HTML-encoded before they are written into the table.
                Response.Write(brLine + "<br/><div class='MainPanel' style='width:85%!important;margin-top:2%;'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + height.ToString() + "px;padding-bottom:" + height.ToString() + "px'><table class='table1' style='margin-left:-10px;'><tr><td class='tableLabels'>Summary:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Summary) + "</td></tr><tr><td class='tableLabels'>Notes:</td><td class='tableValues'>" + HttpUtility.HtmlEncode(batch.Notes) + "</td></tr></table></div><br style='clear: left;' /></div><br>");

                // The Scan button passes MailMergeScan, 0 and the attribute-encoded batch id to
                // the scan script function; Page_Load then handles Action=MailMergeScan.
                Response.Write(brLine + "<div class='MainPanel' style='width:85%!important'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div class='BatchButtonTicketView'><div class='ButtonContent' id='scanBtn'  onclick=\"scan('MailMergeScan',0," + HttpUtility.HtmlAttributeEncode(batch.BatchID) + ")\"  > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div class='BatchButtonTicketView'><div class='ButtonContent' " + strNext + " > " + strWord + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");
                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Oki.SelectAndScan:ShowDeviceTicket - " + ex.Message);
            }

        }
        /// <summary>
        /// Writes a page saying the device cannot be reached, after clearing anything already
        /// written.
        /// </summary>
        private void ShowDeviceNotAvaiableScreen()
        {
            try
            {
                // ClearContent drops earlier output so this page is not mixed with a partly
                // rendered one.
                Response.ClearContent();
                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("<title>DRADANOR for SIMS</title>");
                Response.Write("<meta http-equiv='X-UA-Compatible' content='IE=10' />");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Utils/style.css\" type=\"text/css\" />");
                Response.Write("</head>");

                Response.Write("<body>");
                Response.Write("<form id='sharpForm' action=\"./SelectAndScan.aspx\" method=\"POST\" >");
                Response.Write("<div class='LoginMessage'>Cannot connect to the device. Try restarting the device and make sure there is an active network connection.</div>");
                // Only the logo's CSS class depends on the theme; both branches use the same image
                // and position.
                if (WebsiteUtils.GetTheme() == ScanToSIMSEnums.Theme.DMS)
                {
                    Response.Write("<img src='../../../BaseImages/DRADANOR_Logo.png' class='LogoDMS' style='top:300px!important;left:400px!important;' alt=''/>");
                }
                else
                {
                    Response.Write("<img src='../../../BaseImages/DRADANOR_Logo.png' class='Logo' style='top:300px!important;left:400px!important;' alt=''/>");

                }
                Response.Write("</form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception)
            {
               
            }

        }
        /// <summary>
        /// Has no body, so anything wired to this handler does nothing.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {

        }
    }

    /// <summary>
    /// Scanner constants: paper dimensions, profile names, image format tokens, input sources and
    /// paper size names.
    /// </summary>
    public class Definition
    {
        #region IscanApplication

        // Paper Size (1/1000 inch)
        public const int A3WIDTH = 11693; //(297);
        public const int A3HEIGHT = 16536; //(420);

        /// <summary>
        /// Sizes are in thousandths of an inch, with millimetres in the trailing comments: A4 is
        /// 210 mm / 25.4 = 8.268 inches, stored as 8268.
        /// </summary>
        public const int A4WIDTH = 8268; //(210);
        public const int A4HEIGHT = 11693; //(297);

        public const int A5WIDTH = 5827; //(148);
        public const int A5HEIGHT = 8268; //(210);

        public const int A6WIDTH = 4134; //(105);
        public const int A6HEIGHT = 5827; //(148);

        public const int B4WIDTH = 10119; //(257);
        public const int B4HEIGHT = 14331; //(364);

        public const int B5WIDTH = 7166; //(182);
        public const int B5HEIGHT = 10119; //(257);

        public const int LETTERWIDTH = 8500; //(216);
        public const int LETTERHEIGHT = 11000; //(279);

        public const int BIAS = 5;

        // DefaultProfile
        public const string DESCRIPTION = "ScannerDescription";
        public const string CONFIGURATION = "ScannerConfiguration";
        public const string STATUS = "ScannerStatus";
        public const string DEFAULTTICKET = "DefaultScanTicket";

        // Image Format
        public const string JPEG = "jfif";
        public const string PNG = "png";
        public const string BMP = "dib";
        /// <summary>
        /// TIFF and MULTI_TIFF hold the same token, so either selects the multi-page uncompressed
        /// format.
        /// </summary>
        public const string TIFF = "tiff-multi-uncompressed";
        public const string MULTI_TIFF = "tiff-multi-uncompressed";
        public const string PDF = "pdf";
        public const string HCPDF = "hcpdf";
        public const string PDF_A = "pdf-a";

        // Input
        public const string PLATEN = "Platen";
        /// <summary>
        /// Input source names: the flatbed, the document feeder, and the feeder scanning both
        /// sides.
        /// </summary>
        public const string ADF = "ADF";
        public const string ADFDUPLEX = "ADFDuplex";

        // Paper Size
        public const string A3 = "A3";
        public const string A4 = "A4";
        public const string A5 = "A5";
        public const string A6 = "A6";
        public const string B4 = "B4";
        public const string B5 = "B5";
        public const string LETTER = "Letter";
        #endregion IscanApplication
    }

    /// <summary>
    /// Result of a scan: Scan fills status and message itself on failure, and Page_Load shows an
    /// alert with the message when status is not Success.
    /// </summary>
    public class ResponseModel
    {
        public StatusCode status { get; set;}

        public string message { get; set;}
    }
}
