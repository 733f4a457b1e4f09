/*
 * Staff document search page. A search runs only for a session whose SIMSActive flag parses as
 * true and whose plugin reports staff-document access, and its matches are bound to the results
 * grid. Choosing Extract on a row asks the session's plugin to write the document into a
 * per-session folder under temp, then opens it in a new browser window through a startup script.
 * The tempDocuments field links OpenServerDocument, the Extract handler and
 * GetTemporaryFolderPath. Static web methods let client script empty that folder and record a
 * status and index that every request shares.
 */
#region Imports

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Globalization;
using System.Web.Services;
using System.Collections.Generic;
using Telerik.Web.UI;
using GenericPluginMasterInterfaceNamespace.Types;
using System.Web.Script.Services;
using System.IO;

#endregion

namespace ScanToSimsServer
{
    [ScriptService]
    public partial class StaffSearchScreen : Page
    {
        #region Variables
        /// <summary>
        /// Taken from session on every successful Page_Load; LoadData and OpenServerDocument rely
        /// on Page_Load having set it first in the same request.
        /// </summary>
        private AvailablePlugin plug;
        /// <summary>
        /// Set only by OpenServerDocument, to the physical session folder path ending in a
        /// backslash; it stays null on requests that extracted nothing.
        /// </summary>
        public string tempDocuments;
        #endregion

        #region Properties

        /// <summary>
        /// Returns null when nothing was extracted in this request. Otherwise it returns the folder
        /// path passed through EscapeCharacters, with backslashes, quotes and control characters
        /// escaped.
        /// </summary>
        public string GetTemporaryFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(tempDocuments))
                    return null;
                else
                    return EscapeCharacters(tempDocuments);
            }
        }

        #endregion

        #region Static Variables
        /// <summary>
        /// Static, so one value is shared by every request and user in the application and is
        /// overwritten by each SetStatus call.
        /// </summary>
        public static int Index;
        private static string selectedStatus;
        #endregion

        #region Webmethods
        [WebMethod()]
        public static bool CleanTemporaryFolder(string path)
        {
            try
            {
                // Null or empty paths, and anything that does not resolve under the site's temp
                // folder, return false without touching the disk. Only top-level files are
                // deleted.
                if (path != null && path != string.Empty && IsWithinTemporaryFolder(path))
                {
                    var files = System.IO.Directory.GetFiles(path);

                    foreach (string file in files)
                    {
                        if (System.IO.File.Exists(file))
                            System.IO.File.Delete(file);
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                // Any IO failure, such as a file in use, reaches the caller only as false; files
                // deleted before the failure stay deleted.
                return false;
            }
        }

        private static bool IsWithinTemporaryFolder(string path)
        {
            string baseFolder = Path.GetFullPath(HttpContext.Current.Server.MapPath(".") + @"\temp\");
            string fullPath = Path.GetFullPath(path);
            // Appending a trailing backslash lets the temp folder itself match: a path ending
            // "\temp" becomes the same text as the base folder ending "\temp\" and passes.
            if (!fullPath.EndsWith(@"\"))
                fullPath += @"\";
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        [WebMethod()]
        public static bool SetStatus(string status, int index)
        {
            try
            {
                // Both values go into static fields, so a call from one browser replaces what
                // every other request reads.
                Index = index;
                selectedStatus = status;
                
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Document cleaning

        private static void AppendCharAsUnicode(System.Text.StringBuilder builder, char c)
        {
            builder.Append("\\u");
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0:x4}", (int)c);
        }

        /// <summary>
        /// Escapes text for use inside a quoted JavaScript string. Untouched runs are only counted
        /// and are copied in one Append when the next special character or the end arrives. The
        /// builder is created at the first special character, so text needing no escape is returned
        /// as the same instance. Example: a"b copies "a", appends \", counts b, then copies "b" at
        /// the end, giving a\"b.
        /// </summary>
        public static string EscapeCharacters(string value)
        {
            if (String.IsNullOrEmpty(value))
                return "";

            System.Text.StringBuilder b = null;
            int startIndex = 0;
            int count = 0;
            for (int i = 0; i < value.Length; i++)
            {

                char c = value[i];

                // Append special characters as their escaped equivalent

                if (c == '\r' || c == '\t' || c == '\"' || c == '\'' ||
                    c == '<' || c == '>' || c == '\\' || c == '\n' ||
                    c == '\b' || c == '\f' || c < ' ')
                {
                    // The condition above matches exactly the characters the switch escapes, so b
                    // always exists before any case other than count++ appends to it.
                    if (b == null)
                    {
                        b = new System.Text.StringBuilder(value.Length + 5);
                    }

                    if (count > 0)
                    {
                        b.Append(value, startIndex, count);
                    }

                    // The next untouched run starts just after the special character.
                    startIndex = i + 1;
                    count = 0;
                }

                switch (c)
                {
                    case '\r':
                        b.Append("\\r");
                        break;
                    case '\t':
                        b.Append("\\t");
                        break;
                    case '\"':
                        b.Append("\\\"");
                        break;
                    case '\\':
                        b.Append("\\\\");
                        break;
                    case '\n':
                        b.Append("\\n");
                        break;
                    case '\b':
                        b.Append("\\b");
                        break;
                    case '\f':
                        b.Append("\\f");
                        break;
                    case '\'':
                    case '<':
                    case '>':
                        AppendCharAsUnicode(b, c);
                        break;
                    default:
                        if (c < ' ')
                            AppendCharAsUnicode(b, c);
                        else
                            count++;
                        break;
                }
            }

            // No special character was seen, so the input is returned unchanged.
            if (b == null)
            {
                return value;
            }

            if (count > 0)
            {
                b.Append(value, startIndex, count);
            }

            return b.ToString();
        }
        #endregion

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Rebuilds the master page menu from the session's access list late in the lifecycle,
            // after the event handlers have run.
            Master.BuildMenu((Dictionary<string,string>)Session["SearchAccessList"]);
        }

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Session["SIMSActive"] must hold text that parses as a boolean; a missing value
                // throws, and the catch turns that into a message box instead of a redirect.
                if (!(bool.Parse(Session["SIMSActive"].ToString())))
                {
                    // Passing false does not end the response, so the rest of the page lifecycle
                    // still runs after the redirect is queued.
                    Response.Redirect("Login.aspx", false);
                }
                else
                {
                    if (!IsPostBack)
                    {
                        // Binding an empty array on first load gives the grid a data source, so it
                        // renders with no rows.
                        gridSearchResults.DataSource = new object[] { };
                        gridSearchResults.DataBind();
                    }
                    // Reloaded on postbacks too, because the field does not survive between
                    // requests.
                    plug = (AvailablePlugin)Session["Plugin"];
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }
        #endregion

        #region ShowMessageBox
        protected void ShowMessageBox(string message)
        {
            // Only the first message of a request is shown; later calls find the key already
            // registered and do nothing.
            if (!this.ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                // The message is JavaScript-string encoded, and the handler removes itself after
                // running once when the client application loads.
                string script = "<script language='javascript'>function f()" +
                    "{radalert('" + HttpUtility.JavaScriptStringEncode(message) + "</br></br>', 300, 150,'Information'); " +
                    "Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                this.ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", script);
            }
        }
        #endregion

        protected void searchButton_Click(object sender, EventArgs e)
        {
            // History is recorded after LoadData whether the search ran, returned nothing or was
            // refused.
            LoadData();
            WebsiteUtils.AddSearchHistory(Session["SIMSUserName"].ToString(), 
                                          searchText.Text, 2, Session["SIMSDBFriendlyName"].ToString(),
                                          Application["connectionString"].ToString());
        }

        #region LoadData
        private void LoadData()
        {
            try
            {
                // Clearing the grid first means any failure or refusal below leaves it empty
                // rather than showing earlier results.
                gridSearchResults.DataSource = new object[] { };
                gridSearchResults.DataBind();

                string[] tmp;
                tmp = Session["SIMSUserName"].ToString().Split('\\');
                // Only a user name with exactly one backslash builds an Impersonator. It receives
                // the part after the backslash, then the part before it, then the session
                // password.
                if (tmp.Length == 2)
                {
                    Impersonator impersonator = new Impersonator(tmp[1], tmp[0], Session["SIMSPassword"].ToString());
                }

                // The search runs only with non-empty search text; an empty box leaves the cleared
                // grid as it is.
                if (plug.Instance.CanSeeStaffDocuments())
                {
                    if (!String.IsNullOrEmpty(searchText.Text))
                    {
                        gridSearchResults.DataSource = IndexingUtils.PerformSearch(searchText.Text, SimsBridgeInterface.PersonType.Staff, Session["SIMSDBFriendlyName"].ToString());
                        gridSearchResults.DataBind();
                    }
                }
                else
                    ShowMessageBox("You do not have permission to perform this task.");
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }
        #endregion

        #region OpenServerDocument
        private string OpenServerDocument(int docID, int studentId, SimsBridgeInterface.PersonType personType)
        {
            try
            {
                string docTitle = null;
                // One folder per session under the site's temp folder, ending in a backslash so a
                // file name can be appended directly.
                tempDocuments = Server.MapPath(".") + @"\temp\" + HttpContext.Current.Session.SessionID + "\\";
                if (!System.IO.Directory.Exists(tempDocuments))
                    System.IO.Directory.CreateDirectory(tempDocuments);

                string[] tmp;
                tmp = Session["SIMSUserName"].ToString().Split('\\');
                if (tmp.Length == 2)
                {
                    Impersonator impersonator = new Impersonator(tmp[1], tmp[0], Session["SIMSPassword"].ToString());
                }

                // The plugin writes the document into the folder and returns its title through
                // docTitle, which becomes the file name. On failure a message is queued and null
                // is returned.
                if (plug.Instance.OpenDocument(studentId, docID, tempDocuments, personType, out docTitle))
                {
                    return tempDocuments + docTitle;
                }
                else
                {
                    ShowMessageBox("Failed to extract selected Document");
                    return null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region gridSearchResults_ItemCreated
        public void gridSearchResults_ItemCreated(object sender, GridItemEventArgs args)
        {
            try
            {
                if ((args.Item.ItemType == GridItemType.Item) || (args.Item.ItemType == GridItemType.AlternatingItem))
                {
                    GridDataItem radGridItem = (GridDataItem)args.Item;

                    LinkButton extractDocBtn = (LinkButton)radGridItem["templateColumn"].FindControl("ExtractDocBtn");
                    if (extractDocBtn != null)
                    {
                        // Rows with an empty AttachmentName get no extract button.
                        if (radGridItem.GetDataKeyValue("AttachmentName").ToString() == string.Empty)
                        {
                            extractDocBtn.Visible = false;

                        }
                        else
                        {
                            extractDocBtn.ToolTip = "Extract document from SIMS and open in a new window";
                        }
                    }

                    HyperLink openDocBtn = (HyperLink)radGridItem["templateColumn"].FindControl("OpenDocBtn");
                    if (openDocBtn != null)
                    {
                        // The open link is hidden on every data row; documents are opened through
                        // the script registered by the Extract command.
                        openDocBtn.Visible = false;
                        openDocBtn.ToolTip = "Open selected Document in a new window";
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }
        #endregion
        #region gridSearchResults_ItemCommand
        public void gridSearchResults_ItemCommand(object sender, GridCommandEventArgs args)
        {
            try
            {
                if (args.CommandName.Equals("Extract"))
                {
                    // Document and person ids come from the grid's data keys for the clicked row.
                    int docID = Convert.ToInt32(((Hashtable)gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex])["DocumentID"]);
                    int studentId = Convert.ToInt32(((Hashtable)gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex])["StudentID"]);
                    string filePath = OpenServerDocument(docID, studentId, SimsBridgeInterface.PersonType.Staff);
                    // Turns the physical folder into a site-relative URL and escapes only the file
                    // name; for example, a folder ending \temp\abc\ and the title "a b.pdf" give
                    // /temp/abc/a%20b.pdf. If extraction failed, filePath is null and Substring
                    // throws. The catch's message box is then skipped, because the failure message
                    // already holds the key.
                    string js = "window.open('" + tempDocuments.Replace(Server.MapPath("."), "").Replace(@"\", "/") + Uri.EscapeDataString(filePath.Substring(tempDocuments.Length)) + "');";
                    ClientScript.RegisterStartupScript(GetType(), "script", js, true);
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message);
            }
        }
        #endregion

        #region gridSearchResults_PageIndexChanged
        protected void gridSearchResults_PageIndexChanged(object sender, GridPageChangedEventArgs e)
        {
            // The grid is bound by assigning DataSource in code, so each paging, sorting or
            // page-size change re-runs the search to rebind it.
            LoadData();
        }
        #endregion

        #region gridSearchResults_SortCommand
        protected void gridSearchResults_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            LoadData();
        }
        #endregion

        #region gridSearchResults_PageSizeChanged
        protected void gridSearchResults_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            LoadData();
        }
        #endregion

        /// <summary>
        /// Hides Page.Master behind a typed version, so Page_PreRender can call Main's BuildMenu.
        /// </summary>
        public new Main Master
        {
            get { return (Main)((Page)this).Master; }
        }
    }
}
