/*
 * Searches indexed documents for one kind of person and lets the user extract a found document
 * from SIMS into a per-session temp folder, then open it in the browser. Page_Load checks the
 * session and picks up the plugin. The search button and the grid's paging and sorting events all
 * rerun LoadData against the same search text. The grid's Extract command calls
 * OpenServerDocument, which sets tempDocuments before ItemCommand builds the URL from it.
 * Subclasses change the person type, history type and permission check through the three virtual
 * members, and CleanTemporaryFolder is a static page method the client can call to empty such a
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using SimsBridgeInterface;
using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;

namespace ScanToSimsServer
{
    [ScriptServiceAttribute]
    public partial class AgentsSearchScreen : System.Web.UI.Page
    {
        /// <summary>
        /// Taken from Session["Plugin"] on every Page_Load, because page instances do not survive
        /// between requests; LoadData and OpenServerDocument both depend on it being set first.
        /// </summary>
        AvailablePlugin plug;
        /// <summary>
        /// Physical path of the session's extraction folder, ending in a backslash; null until
        /// OpenServerDocument runs in the current request.
        /// </summary>
        public string tempDocuments = null;
        public static int Index = 0;

        // The people whose documents this page searches: agents here, contacts in ContactsSearchScreen.
        protected virtual PersonType SearchedType { get { return PersonType.AGENCY; } }
        /// <summary>
        /// Type code stored with each search history entry; 0 for this page.
        /// </summary>
        protected virtual int SearchHistoryType { get { return 0; } }
        /// <summary>
        /// Permission gate that LoadData checks before any search runs.
        /// </summary>
        protected virtual bool CanSeeDocuments(ISimsBridgeInterface plugin) { return plugin.CanSeeAgencyDocuments(); }

        /// <summary>
        /// Returns null while no folder has been set in this request, otherwise the path passed
        /// through IndexingUtils.EscapeCharacters.
        /// </summary>
        public string GetTemporaryFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(tempDocuments))
                    return null;
                else
                    return IndexingUtils.EscapeCharacters(tempDocuments);
            }
        }

        /// <summary>
        /// Deletes the files directly inside a folder under the site's temp folder and reports
        /// whether it did. Both paths go through Path.GetFullPath, so a path with .. segments is
        /// judged by where it really points. The target must start with the temp root and be longer
        /// than it: with root &lt;site&gt;\temp\, &lt;site&gt;\temp\abc\ is emptied, while
        /// &lt;site&gt;\temp\ or &lt;site&gt;\temp\..\bin gives false. Subfolders are left alone,
        /// and any exception, such as a missing folder, returns false.
        /// </summary>
        [WebMethod]
        public static bool CleanTemporaryFolder(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    string tempRoot = Path.GetFullPath(HttpContext.Current.Server.MapPath(".") + @"\temp\");
                    string fullPath = Path.GetFullPath(path);
                    if (!fullPath.StartsWith(tempRoot, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= tempRoot.Length)
                        return false;

                    string[] fileNames = Directory.GetFiles(fullPath);
                    foreach (var fileName in fileNames)
                    {
                        if (File.Exists(fileName))
                            File.Delete(fileName);
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public Main Master
        {
            get { return (Main)base.Master; }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Menu entries come from the search access list kept in session.
            Master.BuildMenu((Dictionary<string, string>)Session["SearchAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing session value throws here and lands in the catch, which shows the
                // message instead of redirecting.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                {
                    // With endResponse false the request is not aborted, so the else branch is
                    // what keeps the rest of the load from running.
                    Response.Redirect(@"Login.aspx", false);
                }
                else
                {
                    if (!Page.IsPostBack)
                    {
                        // On first load the grid is bound to an empty array so it renders with no
                        // rows until a search is made.
                        this.gridSearchResults.DataSource = new object[] { };
                        this.gridSearchResults.DataBind();
                    }
                    plug = (AvailablePlugin)Session["Plugin"];
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        protected void ShowMessageBox(string message)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string script =
                    "<script language='javascript'>" +
                    "function f(){radalert('" + HttpUtility.JavaScriptStringEncode(message) + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);};" +
                    " Sys.Application.add_load(f);" +
                    "</script>";

                ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "MessageBox", script);
            }
        }


        protected void searchButton_Click(object sender, EventArgs e)
        {
            LoadData();
            // The search is recorded even when LoadData showed an error, since LoadData catches
            // its own exceptions.
            WebsiteUtils.AddSearchHistory(Session["SIMSUserName"].ToString(), searchText.Text, SearchHistoryType, Session["SIMSDBFriendlyName"].ToString(), Application["connectionString"].ToString());
        }

        private void LoadData()
        {
            try
            {
                // Clearing first means a denied, empty or failed search leaves no stale rows
                // behind.
                this.gridSearchResults.DataSource = new object[] { };
                this.gridSearchResults.DataBind();

                string[] tempUserName = Session["SIMSUserName"].ToString().Split('\\');
                if (tempUserName.Length == 2) //check if SIMS user name stored in session is formatted as Domain\Username else skip
                    new Impersonator(tempUserName[1], tempUserName[0], Session["SIMSPassword"].ToString());

                if (CanSeeDocuments(plug.Instance))
                {
                    // Empty search text keeps the grid empty.
                    if (!string.IsNullOrEmpty(searchText.Text))
                    {
                        this.gridSearchResults.DataSource = IndexingUtils.PerformSearch(searchText.Text, SearchedType, Session["SIMSDBFriendlyName"].ToString());
                        this.gridSearchResults.DataBind();
                    }
                }
                else
                {
                    ShowMessageBox("You do not have permission to perform this task.");
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Extracts one document through the plugin into temp\&lt;SessionID&gt;\ under the page
        /// folder and returns its full path. The plugin writes the file and hands back its name
        /// through the out parameter, with studentId before docID in the call. A false result
        /// becomes an exception whose message the caller shows. Also sets tempDocuments, which
        /// gridSearchResults_ItemCommand uses afterwards.
        /// </summary>
        private string OpenServerDocument(int docID, int studentId, PersonType person)
        {
            try
            {
                string tempFileName = null;
                tempDocuments = Server.MapPath(@".") + @"\temp\" + HttpContext.Current.Session.SessionID + @"\";
                if (!Directory.Exists(tempDocuments))
                    Directory.CreateDirectory(tempDocuments);

                string[] tempUserName = Session["SIMSUserName"].ToString().Split('\\');
                if (tempUserName.Length == 2)
                    new Impersonator(tempUserName[1], tempUserName[0], Session["SIMSPassword"].ToString());

                if (!plug.Instance.OpenDocument(studentId, docID, tempDocuments, person, out tempFileName))
                    throw new Exception("Failed to extract selected Document");

                return tempDocuments + tempFileName;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void gridSearchResults_ItemCreated(object sender, GridItemEventArgs args)
        {
            try
            {
                // Only data rows carry the template column's buttons; header, footer and pager
                // items are skipped.
                if (args.Item.ItemType == GridItemType.AlternatingItem || args.Item.ItemType == GridItemType.Item)
                {
                    GridDataItem item = (GridDataItem)args.Item;
                    LinkButton button = (LinkButton)item["templateColumn"].FindControl("ExtractDocBtn");
                    if (button != null)
                    {
                        // AttachmentName must be one of the grid's data keys; rows without an
                        // attachment lose the Extract button.
                        if (string.IsNullOrEmpty(item.GetDataKeyValue("AttachmentName").ToString()))
                        {
                            button.Visible = false;
                        }
                        else
                        {
                            button.ToolTip = "Extract document from SIMS and open in a new window";
                        }
                    }
                    HyperLink hyper = (HyperLink)item["templateColumn"].FindControl("OpenDocBtn");
                    if (hyper != null)
                    {
                        // The direct open link is always hidden, so documents are reached only
                        // through Extract.
                        hyper.Visible = false;
                        hyper.ToolTip = "Open selected Document in a new window";
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        public void gridSearchResults_ItemCommand(object sender, GridCommandEventArgs args)
        {
            try
            {
                if (args.CommandName.Equals("Extract"))
                {
                    // Data keys are read by the row's index within the current page.
                    object DocIndex = gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["DocumentID"];
                    object StudIndex = gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["StudentID"];
                    string fileName = OpenServerDocument(Convert.ToInt32(DocIndex), Convert.ToInt32(StudIndex), SearchedType);
                    // Turns the physical folder into a site-relative URL: with tempDocuments <page
                    // folder>\temp\abc\ and file my doc.pdf this gives /temp/abc/my%20doc.pdf.
                    // Only the file name part is escaped.
                    string script = "window.open('" + tempDocuments.Replace(Server.MapPath("."), "").Replace("\\", "/") + Uri.EscapeDataString(fileName.Substring(tempDocuments.Length)) + "');";
                    ClientScript.RegisterStartupScript(GetType(), "script", script, true);
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Paging, sorting and page size changes all rebind from the search text, since the grid
        /// keeps no data source between requests.
        /// </summary>
        protected void gridSearchResults_PageIndexChanged(object sender, GridPageChangedEventArgs e)
        {
            LoadData();
        }

        protected void gridSearchResults_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            LoadData();
        }

        protected void gridSearchResults_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            LoadData();
        }
    }
}
