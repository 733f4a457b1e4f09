/*
 * Drives a device's embedded scan screen through a sequence of server-rendered pages: PIN login,
 * batch selection, per-person ticket display with scanning, and a mail-merge scan page. Page_Load
 * reads the Action parameter, moves the session-held state (batch, ticket list, counter, document
 * count, sides) forward, then calls one of the Show methods, which write a whole HTML page
 * straight to the response. Every button on those pages is a link or post back to
 * SelectAndScan.aspx with a new Action, so each click is one more Page_Load pass. Scan builds an
 * OXPd scan ticket from stored parameters and starts the job on the requesting device; any message
 * it returns is shown as an alert on the next page. ShowBatchSelection must have run in the
 * session with the OXPd.UIContextId header before Scan can start a job.
 */
using System;

using System.Data.SqlClient;
using System.Collections.Generic;


using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;

using DRADANOR.Common;
using SimsBridgeInterface;

namespace ScanToSimsServer.Embedded.HP
{
	/// <summary>
	/// Page whose output is written entirely by Response.Write calls; each handler returns after
	/// writing one complete document, and all state between requests lives in Session keys such as
	/// BatchID, DeviceTickets, Counter, NumberOfDocs, DoubleSided and MultipleDocsPerPerson.
	/// </summary>
	public class SelectAndScan : System.Web.UI.Page
	{
		#region Page_Load
		/// <summary>
		/// Runs the login check first and then dispatches on Action. Session["UserLoggedInHP"] must
		/// already hold a value, because ToString on a missing key throws and the outer catch only
		/// logs, leaving an empty page. An empty or unknown Action leaves form empty and lands on
		/// batch selection.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				// ServicePointManager is static, so this protocol set applies to every outgoing
				// connection in the application, including the OXPd calls made by Scan.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

				//check login
				if (Utils.SafeStrToBoolean(Session["UserLoggedInHP"].ToString()) == false)
				{
					// The PIN arrives as the txtPIN field posted by the form that ShowLoginScreen
					// writes; a null value means no login attempt was made on this request.
					string pin = Request.Params["txtPIN"];
					if (pin != null)
					{
						// Mode 2 checks the PIN per user and yields a user name and database; any
						// other mode compares against one stored device PIN. A non-numeric stored
						// value makes int.Parse throw into the outer catch.
						int DeviceSecurityPINMode = int.Parse(Utils.GetParam("DeviceSecurityPINMode", "1", Application["ConnectionString"].ToString()));
						if (DeviceSecurityPINMode == 2)
						{
							string database = "";
							// ValidateUser returns the user name and, through the out parameter,
							// the database name that later scopes GetBatches; an empty name means
							// the PIN did not match.
							string user = WebsiteUtils.ValidateUser(pin, Application["ConnectionString"].ToString(), out database);
							if (string.IsNullOrEmpty(user))
							{
								ShowLoginScreen(true);
								return;
							}
							else
							{
								Session["UserLoggedInHP"] = true;
								Session["UserNameInHP"] = user;
								Session["SimsDBNameInHP"] = database;
							}
						}
						else
						{
							// The single stored PIN is kept encrypted and is decrypted before an
							// exact, case-sensitive string comparison.
							string inPIN = Utils.decrypt(Utils.GetParam("DeviceSecurityPIN", "", Application["ConnectionString"].ToString()), "ENCRYPTION_KEY_PLACEHOLDER");
							if (pin.Equals(inPIN))
							{
								Session["UserLoggedInHP"] = true;
								Session["UserNameInHP"] = "";
								Session["SimsDBNameInHP"] = "";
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
						// With device security off, a request without a PIN is logged in
						// automatically with an empty user and database, which also hides the
						// Logout button in ShowBatchSelection.
						if (Utils.SafeStrToBoolean(Utils.GetParam("EnableDeviceSecurity", "", Application["ConnectionString"].ToString())))
						{
							ShowLoginScreen(false);
							return;
						}
						else
						{
							Session["UserLoggedInHP"] = true;
							Session["UserNameInHP"] = "";
							Session["SimsDBNameInHP"] = "";
						}
					}
				}

				// Only the branches below change form; everything else falls through to batch
				// selection with form left empty.
				string action = Request.Params["Action"];
				string form = "";
				bool firstDocPerPerson = true;

				if (string.IsNullOrEmpty(action))
				{
					action = "";
				}

				if (action.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
				{
					form = "BatchSelected";
				}
				else if (action.Equals("ShowTicket", StringComparison.OrdinalIgnoreCase))
				{
					form = "ShowTicket";
					// The Ticket value is stored plus one so the links in ShowDeviceTicket can
					// encode both directions: Next passes Counter and Previous passes Counter - 2.
					// For example, at Counter 3, Next sends Ticket=3 giving 4, and Previous sends
					// Ticket=1 giving 2.
					Session["Counter"] = int.Parse(Request.Params["Ticket"]) + 1;
				}
				else if (action.Equals("Scan", StringComparison.OrdinalIgnoreCase))
				{
					form = "Scanning";
					// Scan links carry the displayed ticket index unchanged, so Counter points at
					// the person being scanned.
					Session["Counter"] = int.Parse(Request.Params["Ticket"]);
				}
				else if (action.Equals("BatchSelection", StringComparison.OrdinalIgnoreCase))
				{
					form = "";
				}
				else if (action.Equals("Logout", StringComparison.OrdinalIgnoreCase))
				{
					form = "";
					// Clearing the three login keys forces the next request back through the PIN
					// check.
					Session["UserLoggedInHP"] = false;
					Session["UserNameInHP"] = "";
					Session["SimsDBNameInHP"] = "";
					ShowLoginScreen(false);
					return;
				}
                else if (action.Equals("MailMergeScan", StringComparison.OrdinalIgnoreCase))
				{
					form = "MailMergeScan";
				}

				//SHOW BATCH SELECTION
				if (form == "")
				{
	                // Resets all per-batch state so that a later BatchSelected starts at the first
	                // ticket with one document and single-sided scanning until the chosen batch
	                // says otherwise.
	                Session["BatchID"] = "";
                    Session["DeviceTickets"] = null;
					Session["Counter"] = 0;
					Session["DoubleSided"] = false;
					Session["MultipleDocsPerPerson"] = false;
                    Session["NumberOfDocs"] = 1;

					// The list is cached in the session because BatchSelected looks the chosen
					// batch up in it instead of querying again.
					List<Batch> aBatches = WebsiteUtils.GetBatches(Session["UserNameInHP"].ToString(), Session["SimsDBNameInHP"].ToString(), Application["ConnectionString"].ToString());
					Session["Batches"] = aBatches;
					ShowBatchSelection(aBatches);
				}

				//ON BATCH SELECTION START
				else if (form.Equals("BatchSelected", StringComparison.OrdinalIgnoreCase))
				{
					bool SameDocumentToAll = false;
                    int mode = 0;

                    try
                    {
                        // The batch is matched by ID against the cached list; when nothing
                        // matches, DoubleSided and MultipleDocsPerPerson keep their reset values
                        // and mode stays 0. Any exception here, such as a missing Batches list, is
                        // swallowed, and the code goes on with whatever was set.
                        Session["BatchID"] = Request.Params["Batch"];
                        if (!string.IsNullOrEmpty(Session["BatchID"].ToString()))
                        {
                            foreach (Batch aBatch in (List<Batch>)Session["Batches"])
                            {
                                if (aBatch.BatchID == Session["BatchID"].ToString())
                                {
                                    Session["DoubleSided"] = aBatch.DoubleSided;
                                    Session["MultipleDocsPerPerson"] = aBatch.MultipleDocsPerPerson;
                                    SameDocumentToAll = aBatch.SameDocumentToAll;
                                    mode = aBatch.Mode;
                                    Session["SelectedBatch"] = aBatch;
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
                        // Mode 4 goes to the mail-merge page and sets no tickets, so
                        // DeviceTickets, if still null from batch selection, keeps the check below
                        // from writing a second page.
                        if (mode == 4)
                        {
                            Batch batch = (Batch)Session["SelectedBatch"];
                            ShowMailMergeBatch(batch, 0, null, "MailMergeScan");
                        }
                        else if (SameDocumentToAll)
						{
							List<DeviceTicket> aDeviceTickets = new List<DeviceTicket>();
							// A batch that sends the same document to everyone gets one
							// placeholder ticket with ID "multi", so the ticket flow shows a
							// single step and Scan names the file from that ID.
							aDeviceTickets.Add(new DeviceTicket("multi", "", "", "Multiple Students", "", "", PersonType.PESTAFF, "", ""));
							Session["DeviceTickets"] = aDeviceTickets;
						}
						else
						{
							Session["DeviceTickets"] = WebsiteUtils.GetDeviceTickets(Session["BatchID"].ToString(), Application["ConnectionString"].ToString());
						}
					}

					if (Session["DeviceTickets"] != null)
					{
						//Return device tickets in the SDK
                        ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, null);
                    }
					//ON BATCH SELECTION END
				}

                //ON NEXT TICKET AND PREVIOUS TICKET CLICKED START
				else if (form == "ShowTicket")
				{
					Session["NumberOfDocs"] = 1;
					// Counter was already set from the Ticket parameter above; NumberOfDocs resets
					// because moving to another person starts that person's documents again.
					ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, null);
				}
                //ON NEXT TICKET AND PREVIOUS TICKET CLICKED END

                //ON SCAN CLICKED START
				else if (form == "Scanning")
				{
					// The scan is started before Counter moves, so it uses the ticket on screen
					// and the current document number for the file name.
					string ScanResult = Scan((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), int.Parse(Session["NumberOfDocs"].ToString()), false);

					// Single-document batches move to the next person; multi-document batches stay
					// on the same person and count up the document number, which also switches the
					// label to "next document".
					if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()) == false)
					{
						Session["Counter"] = int.Parse(Session["Counter"].ToString()) + 1;
						Session["NumberOfDocs"] = 1;
					}
					else
					{
						firstDocPerPerson = false;
						Session["NumberOfDocs"] = int.Parse(Session["NumberOfDocs"].ToString()) + 1;
					}

					// When the counter runs past the last ticket it is stepped back so the last
					// person stays on screen. For example, with 3 tickets and a scan at index 2,
					// Counter becomes 3, fails 3 < 3, and returns to 2.
					if (int.Parse(Session["Counter"].ToString()) < ((List<DeviceTicket>)Session["DeviceTickets"]).Count)
					{
						ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, ScanResult);
					}
					else
					{
						Session["Counter"] = int.Parse(Session["Counter"].ToString()) - 1;
						ShowDeviceTicket((List<DeviceTicket>)Session["DeviceTickets"], int.Parse(Session["Counter"].ToString()), firstDocPerPerson, ScanResult);
					}
				}
                //ON SCAN CLICKED END
                else if (form == "MailMergeScan")
				{
                    // Mail-merge scans use no ticket; the batch shown again comes from
                    // Session["SelectedBatch"], not from the BatchID in the link.
                    string ScanResult = Scan(null, 0, 0, true);
					Batch batch = (Batch)Session["SelectedBatch"];
					ShowMailMergeBatch(batch, 0, ScanResult, "MailMergeScan");
				}
			}
			catch (Exception ex)
			{
				WebsiteUtils.ErrorLog("HP.SelectAndScan:Page_Load - " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}
		#endregion
        
		/// <summary>
		/// Writes the ticket page for DeviceTickets[Counter]: prompt, person details, Scan and
		/// Next/Finish buttons, and a progress bar with previous/next arrows. Counter must be a
		/// valid index into the list, otherwise the indexer throws into the catch after part of the
		/// page has been written. A non-empty scanResult becomes an alert on load.
		/// </summary>
		private void ShowDeviceTicket(List<DeviceTicket> DeviceTickets, int Counter, bool FirstDocPerPerson, string scanResult)
		{
			try
			{
				string prevButton = "";
				string nextButton = "";
				string nextCaption = "Next";

				// Previous is only wired when there is an earlier ticket; the Ticket value is
				// Counter - 2 because the ShowTicket action adds one back on arrival.
				if (Counter > 0)
				{
					prevButton = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter - 2).ToString() + "'\" ";
				}

				// On the last ticket the Next button becomes Finish and returns to batch selection
				// instead of moving forward.
				if ((Counter + 1) < DeviceTickets.Count)
				{
					nextButton = " onclick=\"window.location='./SelectAndScan.aspx?Action=ShowTicket&Ticket=" + (Counter).ToString() + "'\" ";
				}
				else
				{
					nextButton = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
					nextCaption = "Finish";
				}

                string WJVersion = GetWJVersion(Request.Headers["User-Agent"]);

                // One-based position for display and for the progress fraction.
                float current = Counter + 1;
				float percentage = 0;
				float a = 0;
				float b = 0;

				string currentStr = current.ToString() + " of " + DeviceTickets.Count.ToString();

				float pixelWidth = 485;
				
				string imgStyle = "";
                
				float arrowPixel = 10;
                
                int topBottomPadding = 10;

				Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
				Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
				Response.Write("<head runat=\"server\">");
				Response.Write("   <title>DRADANOR for SIMS</title>");
				Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + WJVersion + ".css\" type=\"text/css\" />");
				// Passing true enables the device start button on this page.
				Response.Write(GetCommonJavaScript(true));
                
				if (!string.IsNullOrEmpty(scanResult))
				{
					string script = "<script language=javascript>\n";
                    // JavaScriptStringEncode keeps quotes and line breaks in the scan message from
                    // breaking out of the alert string.
                    script += "window.onload=init;\n function init(){alert('" + System.Web.HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
					script += "</script>";
					Response.Write(script);
				}

				Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");
				Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");

                Response.Write("<div class='BackButton' ><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + imgStyle);

                // MultipleDocsPerPerson must hold a value parseable as a boolean; it is set on
                // batch selection and during BatchSelected.
                if (bool.Parse(Session["MultipleDocsPerPerson"].ToString()))
                {
                    if (FirstDocPerPerson)
                    {
                        Response.Write ("<div class='Label2'>Please insert first document for :</div>");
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
                
				//DISPLAY STUDENT OR STAFF INFO
				if (DeviceTickets[Counter].PersonType == PersonType.PEAPPLICANT)
				{
                    Response.Write(imgStyle + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + topBottomPadding.ToString() + "px;padding-bottom:" + topBottomPadding.ToString() + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + DeviceTickets[Counter].FullName + "</td></tr><tr><td class='tableLabels'>Intake Group:</td><td class='tableValues'>" + DeviceTickets[Counter].IntakeGroup + "</td></tr><tr><td class='tableLabels' >Application Status:</td><td class='tableValues'>" + DeviceTickets[Counter].ApplicationStatus + "</td></tr></table></div><br style='clear: left;' /></div><br>");
				}
				else
				{
                    Response.Write(imgStyle + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + topBottomPadding.ToString() + "px;padding-bottom:" + topBottomPadding.ToString() + "px'><table class='table1'><tr><td class='tableLabels'>Name:</td><td class='tableValues'>" + DeviceTickets[Counter].FullName + "</td></tr><tr><td class='tableLabels'>Registration Group:</td><td class='tableValues'>" + DeviceTickets[Counter].RegistrationGroup + "</td></tr><tr><td class='tableLabels' >Year Group:</td><td class='tableValues'>" + DeviceTickets[Counter].YearGroup + "</td></tr></table></div><br style='clear: left;' /></div><br>");
				}
                
                // The Scan link passes the current index unchanged, which the Scan action stores
                // as Counter.
                Response.Write(imgStyle + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div  class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Scan&Ticket=" + Counter.ToString() + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div  class='BatchButton'><div class='ButtonContent' " + nextButton + " > " + nextCaption + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");


				//SHOW PROGRESS BAR
				percentage = (current / DeviceTickets.Count) * pixelWidth;
				a = pixelWidth - percentage;
				b = percentage + arrowPixel;
                Response.Write("<div class='MainPanel'><div class='LeftPanel'></div>" + imgStyle + "<div class='ContentPanel'><div class='arrow_box' style='left:" + b.ToString() + "px'>" + currentStr + "</div><br /><table class='table1'><tr><td class='tableCentre'> <div  class='arrow_left' " + prevButton + "></div> </td><td class='tableCentre'><div class='BarFill' style='width:" + percentage.ToString() + "px'></div> <div class='Box' style='left:'></div><div class='BarContent' style='width:" + a.ToString() + "px'></div><div class='BarShadow' ></div> </td><td><div  class='arrow_right' " + nextButton + " > </td></tr></table></div></div>");
                
                Response.Write("</div></form>");
				Response.Write("</body>");
				Response.Write("</html>");
			}
			catch (Exception ex)
			{
				WebsiteUtils.ErrorLog("HP.SelectAndScan:ShowDeviceTicket - " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		#region Scan
        
		/// <summary>
		/// Starts a scan job on the device that made this request and returns null on success or a
		/// message for the user otherwise. Ticket scans need DeviceTickets[Counter]; mail-merge
		/// scans ignore the list, counter and document number. The document goes to a file share
		/// given by stored parameters, named after the batch, the person and the time.
		/// </summary>
		private string Scan(List<DeviceTicket> DeviceTickets, int Counter, int NumberOfDocs, bool IsMailMerge)
		{
			try
			{
				// The certificate callback is static and shared across the application;
				// Delegate.Combine chains RemoteCertificateValidate onto whatever handler is
				// already set rather than replacing it.
				ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(ServicePointManager.ServerCertificateValidationCallback, new RemoteCertificateValidationCallback(RemoteCertificateValidate));

				// Requests are sent without waiting for a 100-Continue reply from the device.
				ServicePointManager.Expect100Continue = false;

				string MyConString = Application["connectionString"].ToString();

				//CALCULATE THE UNIQUE  NAME
				string fileName = "";
				// The name suffix joins hour, minute and millisecond with no padding. For example,
				// 9:05 with 42 ms gives "9542", so a ticket file might be "B1_123_9542", with "_2"
				// added for the second document.
				string UIN = System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Millisecond.ToString();

				if(IsMailMerge)
				{
					fileName = "MailM_" + Session["BatchID"].ToString() + "_" + UIN;
				}
				else
				{
					fileName = Session["BatchID"].ToString() + "_" + DeviceTickets[Counter].ID.Trim() + "_" + UIN;
					if (NumberOfDocs > 1)
					{
						fileName = fileName + "_" + NumberOfDocs.ToString();
					}
				}
				//GETTING PRINTER IACS

				
				string printerAddress = Request.UserHostAddress;
				// The caller's address is both recorded in Install.DeviceHosts and used as the
				// device to scan on, so the request must come from the device itself.
				Install.DeviceHosts[printerAddress] = true;
				OXPd.Domain.ServiceDiscovery.OXPdDiscoveryTree aResource = OXPd.Domain.ServiceDiscovery.DiscoveryTreeTranslator.GetOXPdDiscoveryTree(printerAddress);
				
				// Discovery is attempted a second time before giving up with a restart message.
				if (aResource == null)
				{
					aResource = OXPd.Domain.ServiceDiscovery.DiscoveryTreeTranslator.GetOXPdDiscoveryTree(printerAddress);
				}

				if (aResource == null)
				{
					return "Please restart the application";
				}

				string sessionId = "";

				// HPUIContextID is only stored by ShowBatchSelection from the OXPd.UIContextId
				// header, so a session that never loaded batch selection from the device cannot
				// scan.
				if (Session["HPUIContextID"] == null)
				{
					return "Session Expired. Please restart the application";
				}

				sessionId = Session["HPUIContextID"].ToString();

				OXPd.Helpers.ProxyFactory<OXPd.Helpers.IScanProxy> scanProxyFactory = new OXPd.Helpers.ScanProxyFactory();
				OXPd.Helpers.IScanProxy scanProxy = scanProxyFactory.CreateProxy(aResource, printerAddress);

				OXPd.Service.Scan.ScanTicket scanTicket = new OXPd.Service.Scan.ScanTicket();
				OXPd.Common.WebResourceWithTimeoutAndRetry destination = new OXPd.Common.WebResourceWithTimeoutAndRetry();
				destination.binding = OXPd.Common.Binding.None;
				destination.networkCredentials = new OXPd.Common.NetworkCredentials();
				destination.networkCredentials.userName = Utils.GetParam("HPUsername", "", MyConString);
				// The share password is stored encrypted and decrypted here before use.
				destination.networkCredentials.password = Utils.decrypt(Utils.GetParam("HPPassword", "", MyConString), "ENCRYPTION_KEY_PLACEHOLDER");

				destination.uri = "file:///" + Utils.GetParam("HPPath", "", MyConString);

				// Each transfer gets a 15-second connect and response timeout, and a zero retry
				// count means failed transfers are not retried.
				destination.connectionTimeout = 15;
				destination.responseTimeout = 15;
				destination.maxConsecutiveRetries = 0;
				destination.retryInterval = 1;
				scanTicket.destination = destination;
				scanTicket.transmissionMode = OXPd.Service.Scan.TransmissionMode.Store;
				scanTicket.metadata = null;
				scanTicket.scanFileNameBase = fileName;
				scanTicket.callback = null;
				// Defaults are fetched from the device for the chosen transmission mode and then
				// overridden field by field, so any option not set below keeps the device's
				// default.
				scanTicket.basicOptions = scanProxy.GetDefaultBasicOptions(scanTicket.transmissionMode);
				scanTicket.basicOptions.blankImageRemovalMode = OXPd.Service.Scan.BlankImageRemovalMode.None;
				scanTicket.basicOptions.cropMode = OXPd.Service.Scan.CropMode.None;

				scanTicket.basicOptions.fileType = OXPd.Service.Scan.FileType.Pdf;
                
				// Ticket scans are always PDF; mail-merge scans switch to TIFF in black and white
				// and JPEG in colour. Any colour setting other than the BW value gives colour.
				if (int.Parse(Utils.GetParam("HPColourMode", "1", MyConString)) == (int)ScanToSIMSEnums.ColourMode.BW)
				{
					scanTicket.basicOptions.colorMode = OXPd.Service.Scan.ColorMode.BlackAndWhite;
					if (IsMailMerge)
					{
						scanTicket.basicOptions.fileType = OXPd.Service.Scan.FileType.Tiff;
					}
				}
				else
				{
					scanTicket.basicOptions.colorMode = OXPd.Service.Scan.ColorMode.Color;
					if (IsMailMerge)
					{
						scanTicket.basicOptions.fileType = OXPd.Service.Scan.FileType.Jpeg;
					}
				}

				scanTicket.basicOptions.previewMode = OXPd.Service.Scan.PreviewMode.None;

				// Without DoubleSided the plex mode stays at the device default.
				if (bool.Parse(Session["DoubleSided"].ToString()))
				{
					scanTicket.basicOptions.plexMode = OXPd.Service.Scan.PlexMode.Duplex;
				}

				// Any stored value that matches no listed resolution falls back to 100 dpi; a
				// non-numeric value throws into the outer catch and its message is returned.
				switch ((ScanToSIMSEnums.ResolutionsHP)int.Parse(Utils.GetParam("HPResolution", "100", MyConString)))
				{ 
					case ScanToSIMSEnums.ResolutionsHP.R100:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi100;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R150:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi150;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R200:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi200;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R300:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi300;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R400:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi400;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R500:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi500;
						break;
					case ScanToSIMSEnums.ResolutionsHP.R600:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi600;
						break;
					default:
						scanTicket.basicOptions.resolution = OXPd.Service.Scan.Resolution.Dpi100;
						break;
				}

				// File options depend on the final file type and colour mode, so they must be
				// fetched after those are set above.
				scanTicket.fileOptions = scanProxy.GetDefaultFileOptions(scanTicket.basicOptions.fileType, scanTicket.basicOptions.colorMode);
                
				try
				{
					// A ticket that fails validation is only logged, and the job is still started
					// below.
					scanProxy.ValidateScanTicket(scanTicket);
				}
				catch (Exception ex)
				{
					WebsiteUtils.ErrorLog("HP ValidateScanTicket error: " + ex.Message);
				}
				
				// The job is tied to both the device UI context and this ASP.NET session.
				scanProxy.StartScanJob(sessionId, Session.SessionID, scanTicket);

				return null;
			}
			catch (Exception ex)
			{
				// The exception message is returned as well as logged, so it reaches the user as
				// the alert on the next page.
				WebsiteUtils.ErrorLog("HP.SelectAndScan:Scan - " + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.InnerException?.ToString());
				return ex.Message;
			}
		}
		#endregion

        /// <summary>
        /// Delegates certificate checks for connections to the device to
        /// Install.RemoteCertificateValidate.
        /// </summary>
        public static bool RemoteCertificateValidate(
                                                    object sender, 
                                                    X509Certificate certificate,
                                                    X509Chain chain,
                                                    SslPolicyErrors sslPolicyErrors)
        {
            return Install.RemoteCertificateValidate(sender, certificate, chain, sslPolicyErrors);
        }

        /// <summary>
        /// Writes the batch chooser, and first captures the device UI context ID from the request
        /// header into the session for later scans. Each batch is a button linking to BatchSelected
        /// with its ID, grouped three per row and six per page block.
        /// </summary>
        private void ShowBatchSelection(List<Batch> Batches)
		{
			try
			{
				string WJVersion = GetWJVersion(Request.Headers["User-Agent"]);

                //PatchForCommonJavascript
                if (Request.Headers["OXPd.UIContextId"] != null)
                {
                    // Without this header the previously stored ID, if any, is kept.
                    Session["HPUIContextID"] = Request.Headers["OXPd.UIContextId"].ToString();
                }

				Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
				Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
				Response.Write("<head runat=\"server\">");
				Response.Write("   <title>DRADANOR for SIMS</title>");
				Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + WJVersion + ".css\" type=\"text/css\" />");
                Response.Write(GetCommonJavaScript(false));
				Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\" >");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" >");

                string logout = "";
                // Logout is offered only when a named user logged in with a per-user PIN; the
                // shared-PIN and no-security paths store an empty name.
                if (!string.IsNullOrEmpty(Session["UserNameInHP"].ToString()))
                {
                    logout = "<div class='LogoutButton' ><div class='LogoutButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=Logout'\" >Logout " + Session["UserNameInHP"].ToString() + "</div><div class='LogoutButtonShadow'></div></div>";
                }

				// A single batch gets a confirm prompt instead of a select prompt, but is still
				// shown as a button to press.
				if (Batches.Count == 0)
				{
					Response.Write("<div class='Label'>No batches to process" + logout + "</div>");
				}
				else if (Batches.Count == 1)
				{
					Response.Write("<div class='Label'>Please Confirm Batch" + logout + "</div>");
				}
				else
				{
					Response.Write("<div class='Label'>Please Select Batch" + logout + "</div>");
				}
                
				int batchesPerRow = 3;
				string imgWidth = "55px";

				int batchesPerPage = batchesPerRow * 2;

				int pages = Batches.Count / batchesPerRow;
                
				Response.Write("<div>");

				for (int i = 1; i <= Batches.Count; i++)
				{
					Batch aBatch = Batches[i - 1];
                    
					// With one-based i, a page block opens at i = 1, 7, 13 and a row opens at i =
					// 1, 4, 7. Rows close at multiples of 3 and pages at multiples of 6, so for 7
					// batches the second page block starts at batch 7 in a new row.
					if (i % batchesPerPage == 1)
					{
						if (i == 1)
						{							
							Response.Write("<div class='BatchButtonsPage FloatLeft'> ");
						}
						else
						{
							Response.Write("<div class='BatchButtonsPage'> ");
						}
					}

					if (i % batchesPerRow == 1)
					{
						Response.Write("<div class='BatchButtonsRow'> ");
					}

                    string imgPath = "../../../Icons/Embedded/folder.png";
					// Batches that send one document to all recipients get a distinct folder icon.
					if (aBatch.SameDocumentToAll)
					{
						imgPath = "../../../Icons/Embedded/multi_folder.png";
					}
                    Response.Write("<div class='BatchButton' ><div class='BatchButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelected&Batch=" + aBatch.BatchID + "'\" ><img src='" + imgPath + "' width='" + imgWidth + "' alt=''/><br /><br />" + aBatch.Summary + " </div><div class='BatchButtonShadow'></div></div>");
                    
					if (i % batchesPerRow == 0)
					{
						Response.Write("</div> ");
					}

					if (i % batchesPerPage == 0)
					{
						Response.Write("</div> ");
					}

				}
                
                Response.Write("</div></form>");
				Response.Write("</body>");
				Response.Write("</html>");
			}
			catch (Exception ex)
			{
				WebsiteUtils.ErrorLog("HP.SelectAndScan:ShowBatchSelection - " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}

		/// <summary>
		/// Registers an alert as a startup script under the key "MessageBox", so within one request
		/// only the first message is kept and later calls do nothing.
		/// </summary>
		private void ShowMessage(string Message)
		{
			// Check to see if the startup script is already registered.
			if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
			{
				String cstext = "<script language=javascript>\n";
				cstext = cstext + "alert('" + Message + "');\n";
				cstext = cstext + "</script>";
				ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", cstext);
			}
		}
        
		/// <summary>
		/// Writes the PIN entry page; the Login button submits sharpForm back to this page, where
		/// Page_Load reads txtPIN. When showError is set, an "Invalid PIN Code" alert runs on load.
		/// </summary>
		private void ShowLoginScreen(bool showError)
		{
			try
			{
				string WJVersion = GetWJVersion(Request.Headers["User-Agent"]);

				Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
				Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
				Response.Write("<head runat=\"server\">");
				Response.Write("   <title>DRADANOR for SIMS</title>");
				Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + WJVersion + ".css\" type=\"text/css\" />");
                Response.Write(GetCommonJavaScript(false));

				if (showError)
				{
					string script = "<script language=javascript>\n";
					script += "window.onload=init;\n function init(){alert('Invalid PIN Code');}\n";
					script += "</script>";
					Response.Write(script);
				}

				Response.Write("</head>");
				Response.Write("<body class=\"tableBackground3\">");
				Response.Write("<form id='sharpForm' action=\"./SelectAndScan.aspx\" method=\"POST\" >");
                Response.Write("<div class='LoginMessage'>Please Login with your PIN Code</div>");
                Response.Write("<div class='LabelPIN'> PIN Code: </div>");
                Response.Write("<div class='DivPIN'><input type='password' class='TxtPIN' id='txtPIN' name='txtPIN' /> </div>");
                Response.Write("<div class='LoginButton' ><div class='LoginButtonContent' onclick=\"document.getElementById('sharpForm').submit();\" ><img src='../../../Icons/Embedded/key_32.gif' width='32px' alt=''/><br />Login</div><div class='LoginButtonShadow'></div></div>");
                                
                // The logo follows the site theme, with the DMS theme using its own image and
                // style class.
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
				WebsiteUtils.ErrorLog("HP.SelectAndScan:ShowLoginScreen - " + ex.Message + Environment.NewLine + ex.StackTrace);
			}
		}
        
        /// <summary>
        /// Writes the mail-merge page for a batch, showing its summary and notes with Scan and
        /// Finish buttons. Scan links use command as the Action, which brings control back to the
        /// MailMergeScan branch of Page_Load and then here again with the scan result; Finish
        /// always returns to batch selection.
        /// </summary>
        private void ShowMailMergeBatch(Batch batch, int Counter, string scanResult, string command)
        {
            try
            {
                string nextButton = "";
                string nextCaption = "Next";

                nextButton = " onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ";
                nextCaption = "Finish";
                
                string WJVersion = GetWJVersion(Request.Headers["User-Agent"]);

                string imgStyle = "<br />";

                int topBottomPadding = 10;

                Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                Response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" >");
                Response.Write("<head runat=\"server\">");
                Response.Write("   <title>DRADANOR for SIMS</title>");
                Response.Write("<link rel=\"Stylesheet\" href=\"./Styles/" + WJVersion + ".css\" type=\"text/css\" />");
                Response.Write(GetCommonJavaScript(true));

                if (!string.IsNullOrEmpty(scanResult))
                {
                    string script = "<script language=javascript>\n";
                    script += "window.onload=init;\n function init(){alert('" + System.Web.HttpUtility.JavaScriptStringEncode(scanResult) + "');}\n";
                    script += "</script>";
                    Response.Write(script);
                }

                Response.Write("</head>");
                Response.Write("<body class=\"tableBackground3\">");
                Response.Write("<form action=\"./SelectAndScan.aspx\" method=\"POST\" ><div>");

                Response.Write("<div class='BackButton' km_sound='km_input_confirmation_sound'><div class='BackButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=BatchSelection'\" ><img src='../../../Icons/Embedded/back.png' width='32px' alt=''/><br />Back</div><div class='BackButtonShadow'></div></div>" + imgStyle);

                Response.Write("<div class='Label2'>Please insert mail merge documents:</div>");
                //DISPLAY BATCH INFO
                Response.Write(imgStyle + "<br/><div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel TicketInfoPanel' style='padding-top:" + topBottomPadding.ToString() + "px;padding-bottom:" + topBottomPadding.ToString() + "px'><table class='table1'><tr><td class='tableLabelsEmbedded'>Summary:</td><td class='tableValues'>" + batch.Summary + "</td></tr><tr><td class='tableLabelsEmbedded'>Notes:</td><td class='tableValues'>" + batch.Notes + "</td></tr><tr><td class='tableLabelsEmbedded' > </td><td class='tableValues'></td></tr></table></div><br style='clear: left;' /></div><br>");

                Response.Write(imgStyle + "<div class='MainPanel'><div class='LeftPanel'></div><div class='ContentPanel'><table class='table1'><tr><td class='tableCentre'><div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' onclick=\"window.location='./SelectAndScan.aspx?Action=" + command + "&BatchID=" + batch.BatchID + "'\" > Scan</div><div class='ButtonShadow'></div></div> </td><td class='tableCentre'> <div km_sound='km_input_confirmation_sound' class='BatchButton'><div class='ButtonContent' " + nextButton + " > " + nextCaption + "</div><div class='ButtonShadow'></div></div> </td></tr></table></div></div>");

                Response.Write("</div></form>");
                Response.Write("</body>");
                Response.Write("</html>");
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("HP.SelectAndScan:ShowDeviceTicket - " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Picks the stylesheet name from the browser's user agent by reading the token after "LF:"
        /// up to the next semicolon. For example, "...LF:WJ1.5C;..." yields "WJ1.5C" and the sheet
        /// "WJ1.5". Unknown tokens give "1024x768". A missing "LF:" or semicolon makes Substring
        /// throw, and the catch returns "ForWebKit".
        /// </summary>
        public string GetWJVersion(string userAgent)
		{
            string retVal = "ForWebKit";
			try
			{
                userAgent = userAgent.Substring(userAgent.IndexOf("LF:"));
                string version = userAgent.Substring(3, userAgent.IndexOf(";")-3);
				switch (version)
				{
					case "WJ1.0C":
                        retVal = "ForWebKit";
                        break;
					case "WJ1.5":
						retVal = "WJ1.5";
						break;
					case "WJ1.5C":
						retVal = "WJ1.5";
						break;
					case "WJ2.6":
						retVal = "WJ2.6";
						break;
					case "WJ2.1":
                        retVal = "ForWebKit";
                        break;
                    case "WJ2.7":
                        retVal = "ForWebKit";
                        break;
                    case "1024x768":
                        retVal = "1024x768";
						break;
					default:
                        retVal = "1024x768";
						break;
				}
			}
			catch
			{
			}
			return retVal;
		}

        /// <summary>
        /// Builds a script that sets the OXPd home and start button flags on the device page; the
        /// start button is enabled only when startButton is true, as on the ticket and mail-merge
        /// pages.
        /// </summary>
        public string GetCommonJavaScript(bool startButton)
        {
            string script = "";
            try
            {
                script += "<script type=\"text/javascript\" language=\"javascript\">";
                //various settings
                script += "OXPd.homeButtonVisible = true;";
                script += "OXPd.homeButtonEnabled = true;";
                if (startButton)
                {
                    script += "OXPd.startButtonEnabled = true;";
                }
                else
                {
                    script += "OXPd.startButtonEnabled = false;";
                }
                script += "</script>";
            }
            catch
            {
            }
            return script;
        }
    }
}
