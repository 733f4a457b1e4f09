/*
 * Runs a document search page over students and applicants. Page_Load checks the SIMS session,
 * takes the plugin from session and, on the first request only, fills every filter list. LoadData
 * combines an index search with SIMS lookups and binds the results grid. Search, paging, sorting,
 * page-size changes and delete all rebuild the grid through LoadData. Grid commands extract
 * documents into a per-session temp folder and open them in the browser, export zips a selection,
 * and delete removes documents from SIMS and the index. Session carries the user, plugin, document
 * types, filter state and last results between postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CodeValidator;
using DRADANOR.Common;
using GenericPluginMasterInterfaceNamespace.Types;
using Ionic.Zip;
using Telerik.Web.UI;
using System.Globalization;
using System.Data.SqlClient;
using SimsBridgeInterface;
using System.Dynamic;
using System.Web.Services;

namespace ScanToSimsServer
{
    /// <summary>
    /// Page class for the search screen. plug, tempDocuments and HighlightDate are per-request
    /// instance state. Index and selectedStatus are static, so every request in the application
    /// domain shares them.
    /// </summary>
    [System.Web.Script.Services.ScriptService]
    public class StudentsSearchScreen : System.Web.UI.Page
    {

        /// <summary>
        /// Taken from Session["Plugin"] on every Page_Load, so each handler that calls
        /// plug.Instance relies on Page_Load having run earlier in the same request.
        /// </summary>
        private AvailablePlugin plug;
        /// <summary>
        /// Physical path of this session's temp folder, ending in a backslash. OpenServerDocument
        /// and the demo extract branch set it, and gridSearchResults_ItemCommand strips the site
        /// root from it to build a browser URL.
        /// </summary>
        public string tempDocuments;
        /// <summary>
        /// Returns tempDocuments after it has passed through EscapeCharacters, or null when no
        /// folder has been set during this request.
        /// </summary>
        public string GetTemporaryFolderPath
        {
            get
            {
                if (String.IsNullOrEmpty(tempDocuments))
                {
                    return null;
                }
                return StudentsSearchScreen.EscapeCharacters(tempDocuments);
            }
        }

        /// <summary>
        /// Static, so one value is shared across all sessions; in this class only SetStatus writes
        /// it.
        /// </summary>
        public static int Index;
        static string selectedStatus;

        protected RadCodeBlock RadCodeBlock1;
        protected HtmlSelect cbYearGroup;
        protected HtmlSelect cbRegGroup;
        protected HtmlSelect cbHouse;
        protected HtmlSelect cbStatus;
        /// <summary>
        /// When item 1 of this panel bar is expanded, both LoadData and searchButton_Click switch
        /// from pupil search to application search.
        /// </summary>
        protected RadPanelBar radPanelBarFilters;
        protected RadAjaxPanel RadAjaxPanel1;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected DropDownList ddlField1;
        protected DropDownList ddlField1Equals;
        protected DropDownList ddlField1Values;
        protected TextBox tbField1Value;
        protected RadDatePicker dpField1StartDate;
        protected RadDatePicker dpField1EndDate;
        protected DropDownList ddlField1AndOr;
        protected DropDownList ddlField2;
        protected DropDownList ddlField2Equals;
        protected DropDownList ddlField2Values;
        protected TextBox tbField2Value;
        protected RadDatePicker dpField2StartDate;
        protected RadDatePicker dpField2EndDate;
        protected Button btnClearFilters;
        protected Button btnApplyFilters;
        protected Button btnRelaodFilters;
        protected Button hdnbtnRelaodFilters;
        protected HtmlSelect cbIntakeGroup;
        protected HtmlSelect cbAdmissionGroup;
        protected HtmlSelect cbTier;
        protected HtmlSelect cbApplicationHouse;
        protected HtmlSelect cbApplicationStatus;
        protected RadPanelBar RadPanelBar1;
        protected RadComboBox cmbTimeRange;
        protected RadDatePicker modifiedDateFrom;
        protected RadDatePicker modifiedDateTo;
        protected RadComboBox cmbDocType;
        protected TextBox searchText;
        protected Button searchButton;
        protected RadAjaxLoadingPanel LoadingPanel1;
        protected RadAjaxPanel RadAjaxPanel2;
        protected RadGrid gridSearchResults;
        protected HtmlInputButton btnDelete;
        protected Button btnExport;
        protected Button btnDelete2;

        /// <summary>
        /// Page method callable from client script. It deletes the files that sit directly inside
        /// the given folder and leaves any subfolders. It returns true only when the path lies
        /// strictly under the site's temp folder and the deletion finishes. A null or empty path, a
        /// path outside temp and any exception all return false, so the caller cannot tell these
        /// cases apart.
        /// </summary>
        [WebMethod]
        public static bool CleanTemporaryFolder(string path)
        {
            try
            {
                if (!String.IsNullOrEmpty(path))
                {
                    string folder = GetTemporaryFolderWithinBase(path);
                    if (folder == null)
                    {
                        return false;
                    }
                    // GetFiles lists only top-level files, so export subfolders that
                    // btnExport_Click creates under the session folder are kept.
                    string[] files = Directory.GetFiles(folder);
                    foreach (string file in files)
                    {
                        // Skips a file that was removed between listing and deleting.
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                        }
                    }
                    return true;
                }
                else { return false; }               
            }
            catch (Exception)
            {
                //don't show an error
                return false;
            }
        }

        /// <summary>
        /// Normalises both paths with GetFullPath, so '..' segments are resolved before the prefix
        /// test, and a relative path resolves against the process's current directory. The base
        /// always ends in exactly one separator. Example: with base C:\site\temp\, the path
        /// C:\site\temp\abc is accepted. C:\site\temp itself is rejected because it lacks the
        /// trailing separator and so does not match the prefix. C:\site\temp\..\web.config is
        /// rejected because it resolves to C:\site\web.config.
        /// </summary>
        private static string GetTemporaryFolderWithinBase(string path)
        {
            string baseDir = Path.GetFullPath(Path.Combine(HttpContext.Current.Server.MapPath("."), "temp"))
                .TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The length test rejects the base folder even when it is written with a trailing
            // separator, so only a subfolder such as a session folder can be cleaned.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= baseDir.Length)
            {
                return null;
            }
            return fullPath;
        }

        /// <summary>
        /// Page method that records a status and an index in the static fields. Because those
        /// fields are static, the values are visible to every user's requests until the next call.
        /// The catch only rethrows.
        /// </summary>
        [WebMethod]
        public static bool SetStatus(string status, int index)
        {
            try
            {                
                    Index = index;
                    selectedStatus= status;
                    return true;
            }
            catch (Exception)
            {

                throw;
            }
        }

        private static void AppendCharAsUnicode(StringBuilder builder, char c)
        {
            builder.Append("\\u");
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0:x4}", (int)c);
        }

        public static string EscapeCharacters(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();

            // startIndex marks the first character of the current unescaped run and count holds
            // its length; both reset each time a special character is met.
            int startIndex = 0;
            int count = 0;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];

                // Append the unhandled characters (that do not require special treament)
                // to the string builder when special characters are detected.
                if (c == '\r' || c == '\t' || c == '\"' || c == '\'' ||
                    c == '<' || c == '>' || c == '\\' || c == '\n' || c == '\b' || c == '\f' || c < ' ')
                {
                    if (sb == null)
                    {
                        sb = new StringBuilder(value.Length + 5);
                    }

                    if (count > 0)
                    {
                        sb.Append(value, startIndex, count);
                    }

                    // The run restarts just after the special character, so that character is
                    // never copied raw; only its escape is written.
                    startIndex = i + 1;
                    count = 0;
                }

                // Every character tested in the if above has a case here, and the default branch
                // escapes the remaining characters below space, so each flushed run is followed by
                // exactly one escape sequence.
                switch (c)
                {
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    case '\"':
                        sb.Append("\\\"");
                        break;

                    case '\\':
                        sb.Append("\\\\");
                        break;

                    case '\n':
                        sb.Append("\\n");
                        break;

                    case '\b':
                        sb.Append("\\b");
                        break;

                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\'':
                        // Append the unicode character for single quote to fix the JSON parsing issue when single quote is passed
                        AppendCharAsUnicode(sb, c);
                        break;
                    case '<':
                        // Append the unicode character for < to avoid XSS vulnerability
                        AppendCharAsUnicode(sb, c);
                        break;
                    case '>':
                        // Append the unicode character for > to avoid XSS vulnerability
                        AppendCharAsUnicode(sb, c);
                        break;
                    default:
                        if (c < ' ')
                        {
                            AppendCharAsUnicode(sb, c);
                        }
                        else
                        {
                            // Ordinary characters only lengthen the current run; they are written
                            // in bulk at the next special character or at the end.
                            count++;
                        }
                        break;
                }
            }

            if (sb == null)
            {
                sb.Append(value);
            }

            // Copies the run after the last special character; when the input has no special
            // characters, this is the whole input.
            if (count > 0)
            {
                sb.Append(value, startIndex, count);
            }

            return sb.ToString();
        }
        /// <summary>
        /// Typed access to the master page, needed to call BuildMenu.
        /// </summary>
        public Main Master
        {
            get { return (Main)base.Master; }
        }

        /// <summary>
        /// Builds the master page menu from Session["SearchAccessList"] on every request, postbacks
        /// included. PreRender runs after the event handlers.
        /// </summary>
        protected void Page_PreRender(Object sender, EventArgs e)
        {
            Master.BuildMenu((Dictionary<string, string>)Session["SearchAccessList"]);
        }

        /// <summary>
        /// Runs on every request. Without an active SIMS session it redirects to Login.aspx.
        /// Otherwise it reloads the plugin from session and, on the first request only, binds every
        /// filter list and sets the delete controls. Each of the two filter-loading stages has its
        /// own try, so a failure in one is logged and the other still runs. A failure outside them
        /// appears as a message box.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A redirect with false does not end the response, so the return is what skips the
                // setup below.
                if (!Boolean.Parse(Session["SIMSActive"].ToString()))
                {
                    Response.Redirect("Login.aspx", false);
                    return;
                }

                // Read on every request, postbacks included, because plug is an instance field and
                // the page object is new for each request.
                plug = (AvailablePlugin)Session["Plugin"];
                if (!IsPostBack)
                {
                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length ==2)
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                    #endregion
                    #region Load Filters
                    try{
                        //Basic filters  
                        SimsSetupData setupData= plug.Instance.ReturnSetupData();
                        Session["DocumentTypes"] = setupData.DocumentTypes;
                        DataTable[] filterTables;
                        // Four two-column tables. Column "0" holds the value and column "1" holds
                        // the display text, matching the DataValueField and DataTextField set on
                        // each list.
                        filterTables = new DataTable[4];

                        filterTables[0] = new DataTable();
                        filterTables[1] = new DataTable();
                        filterTables[2] = new DataTable();
                        filterTables[3] = new DataTable();

                        foreach(DataTable dt in filterTables)
                        {
                            dt.Columns.Add("0");
                            dt.Columns.Add("1");

                        }
                        // Each list starts with an Any row. LoadData tests for the value "Any" to
                        // skip that filter.
                        filterTables[0].Rows.Add("Any", "<Any>");
                        filterTables[1].Rows.Add("Any", "<Any>");
                        filterTables[2].Rows.Add("Any", "<Any>");
                        filterTables[3].Rows.Add("Any", "<Any>");
                        foreach(KeyValuePair<string, DescriptionsClass> pair in setupData.HouseGroups)
                        {
                            filterTables[0].Rows.Add(pair.Key, pair.Value.FullDescription);
                        }

                        cbHouse.DataSource = filterTables[0];
                        cbHouse.DataTextField = "1";
                        cbHouse.DataValueField = "0";
                        cbHouse.DataBind();

                        foreach (KeyValuePair<string, DescriptionsClass> pair in setupData.RegistrationGroups)
                        {
                            filterTables[1].Rows.Add(pair.Key, pair.Value.FullDescription);
                        }

                        cbRegGroup.DataSource = filterTables[1];
                        cbRegGroup.DataTextField = "1";
                        cbRegGroup.DataValueField = "0";
                        cbRegGroup.DataBind();

                        foreach (KeyValuePair<string, DescriptionsClass> pair in setupData.YearGroups)
                        {
                            filterTables[2].Rows.Add(pair.Key, pair.Value.FullDescription);
                        }

                        cbYearGroup.DataSource = filterTables[2];
                        cbYearGroup.DataTextField = "1";
                        cbYearGroup.DataValueField = "0";
                        cbYearGroup.DataBind();

                        foreach (KeyValuePair<string, string> pair in setupData.StatusCodes)
                        {
                            filterTables[3].Rows.Add(pair.Key, pair.Value);
                        }

                        cbStatus.DataSource = filterTables[3];
                        cbStatus.DataTextField = "1";
                        cbStatus.DataValueField = "0";
                        cbStatus.DataBind();
                        // Index 2 selects the second status code after the <Any> row as the
                        // default pupil status.
                        cbStatus.SelectedIndex = 2;
                        #endregion
                        

                            #region Time Filter
                        // Adds one combo item per DateRanges value, with the description as text
                        // and the enum's integer as value; LoadData reads that value back with
                        // int.Parse.
                        RadComboBoxItem dropDownItem = new RadComboBoxItem();

                        foreach (ScanToSIMSEnums.DateRanges time in Utils.EnumToList<ScanToSIMSEnums.DateRanges>())
                        {
                            dropDownItem = new RadComboBoxItem();

                            dropDownItem.Text = time.ToDescription();
                            dropDownItem.Value = ((int)time).ToString();
                            cmbTimeRange.Items.Add(dropDownItem);
                        }
                        #endregion

                            #region Document Type Filter
                        //Document Types
                        Boolean CanSeeSEN = plug.Instance.CanSeeStudentSEN();
                        Boolean CanSeeMed = plug.Instance.CanSeeStudentMedical();
                        DataTable dtFilter = new DataTable();
                        dtFilter.Columns.Add("0");
                        dtFilter.Columns.Add("1");
                        // Document types whose key contains SEN are dropped when the user cannot
                        // see SEN data. Keys containing STUDMED are dropped when medical data is
                        // hidden. Both checks are plain substring tests on the key.
                        foreach (KeyValuePair<string, string> keyValue in setupData.DocumentTypes)
                        {
                            
                            Boolean AddDoc= true;
                            if (!CanSeeSEN && keyValue.Key.Contains("SEN"))
                            {
                                AddDoc = false;
                            }
                            if (!CanSeeMed && keyValue.Key.Contains("STUDMED"))
                            {
                                AddDoc = false;
                            }
                            if (AddDoc)
                            {
                                dtFilter.Rows.Add(keyValue.Key, keyValue.Value);
                            }
                        }
                        cmbDocType.DataSource = dtFilter;
                        cmbDocType.DataTextField = "1";
                        cmbDocType.DataValueField = "0";
                        cmbDocType.DataBind();
                        #endregion

                        // Resets the advanced-filter state that btnApplyFilters_Click later
                        // compares against. SelectedFilters must be a list, not null, for its
                        // Except calls to work.
                        Session["ApplyAdvancedFilter"] = false;
                        Session["AndOr"] = false;
                        Session["AdvancedFilterChanged"] = false;
                        Session["SelectedFilters"] = new List<SelectedFilter>();
                    }
                    catch (Exception ex)
                    {
                        // Errors here are only logged, so the page still renders with whatever
                        // lists were bound before the failure.
                        WebsiteUtils.ErrorLog("StudentsSearchScreen:AddFilters - " + ex.Message);
                    }

                    try
                    {
                        #region Applications Filter
                        PreAdmissionFilters preAdmissionFilters= plug.Instance.ReturnPreAdmissionFilters();
                        
                        // Five tables for the application filters. The Any rows use -1, except
                        // tier, which uses "*". The status list also gets a <Current> row with
                        // value -2.
                        DataTable[] filterTables = new DataTable[5];

                        filterTables[0] = new DataTable();
                        filterTables[1] = new DataTable();
                        filterTables[2] = new DataTable();
                        filterTables[3] = new DataTable();
                        filterTables[4] = new DataTable();

                        foreach (DataTable dt in filterTables)
                        {
                            dt.Columns.Add("0");
                            dt.Columns.Add("1");

                        }
                        filterTables[0].Rows.Add("-1", "<Any>");
                        filterTables[1].Rows.Add("-1", "<Any>");
                        filterTables[2].Rows.Add("-1", "<Any>");
                        filterTables[3].Rows.Add("*", "<Any>");
                        filterTables[4].Rows.Add("-1", "<Any>");
                        filterTables[4].Rows.Add("-2", "<Current>");
                        // Integer keys are turned into strings because the table columns hold
                        // text; LoadData parses them back with int.Parse.
                        foreach (KeyValuePair<int, DescriptionsClass> pair in preAdmissionFilters.HouseGroups)
                        {
                            filterTables[0].Rows.Add(pair.Key.ToString(), pair.Value.FullDescription);
                        }

                        cbApplicationHouse.DataSource = filterTables[0];
                        cbApplicationHouse.DataTextField = "1";
                        cbApplicationHouse.DataValueField = "0";
                        cbApplicationHouse.DataBind();

                        foreach (KeyValuePair<int, string> pair in preAdmissionFilters.AdmissionGroups)
                        {
                            filterTables[1].Rows.Add(pair.Key.ToString(), pair.Value);
                        }

                        cbAdmissionGroup.DataSource = filterTables[1];
                        cbAdmissionGroup.DataTextField = "1";
                        cbAdmissionGroup.DataValueField = "0";
                        cbAdmissionGroup.DataBind();

                        foreach (KeyValuePair<int, string> pair in preAdmissionFilters.IntakeGroups)
                        {
                            filterTables[2].Rows.Add(pair.Key.ToString(), pair.Value);
                        }

                        cbIntakeGroup.DataSource = filterTables[2];
                        cbIntakeGroup.DataTextField = "1";
                        cbIntakeGroup.DataValueField = "0";
                        cbIntakeGroup.DataBind();

                        foreach (KeyValuePair<string, DescriptionsClass> pair in preAdmissionFilters.Tiers)
                        {
                            filterTables[3].Rows.Add(pair.Key, pair.Value.FullDescription);
                        }

                        cbTier.DataSource = filterTables[3];
                        cbTier.DataTextField = "1";
                        cbTier.DataValueField = "0";
                        cbTier.DataBind();

                        foreach (KeyValuePair<int, string> pair in preAdmissionFilters.ApplicationStatuses)
                        {
                            filterTables[4].Rows.Add(pair.Key.ToString(), pair.Value);
                        }

                        cbApplicationStatus.DataSource = filterTables[4];
                        cbApplicationStatus.DataTextField = "1";
                        cbApplicationStatus.DataValueField = "0";
                        cbApplicationStatus.DataBind();
                        // Index 1 is the <Current> row added above, so application searches
                        // default to status -2.
                        cbApplicationStatus.SelectedIndex = 1;

                        #endregion

                    }
                    catch(Exception ex)
                    {
                        WebsiteUtils.ErrorLog("StudentsSearchScreen:AddApplicationFilters - " + ex.Message);
                    }

                    // The DeleteDocuments application setting shows or hides grid column 6
                    // together with the delete button. A missing or non-Boolean setting throws
                    // here and lands in the outer catch.
                    if (Boolean.Parse(Application["DeleteDocuments"].ToString())) 
                    {
                        gridSearchResults.Columns[6].Visible = true;
                        btnDelete.Visible =true;
                    }
                    else
                    {
                        gridSearchResults.Columns[6].Visible = false;
                        btnDelete.Visible = false;
                    }

                    // Binds an empty array so the grid renders with no rows until a search is run.
                    gridSearchResults.DataSource = new object[] { };
                    gridSearchResults.DataBind();
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox("Page_Load: " + ex.Message, false);
            }
        }
        /// <summary>
        /// Shows a radalert dialog with the message placed inside a single-quoted script string. On
        /// Ajax postbacks the call is queued on RadAjaxPanel2's response scripts. Otherwise a
        /// startup script registered under the key MessageBox runs once on client load and then
        /// unhooks itself. The IsStartupScriptRegistered guard limits full postbacks to one message
        /// per request, but the Ajax path is not tracked by that key, so several Ajax messages can
        /// be queued.
        /// </summary>
        protected void ShowMessageBox(string message, bool isAjax)
        {
            if (!ClientScript.IsStartupScriptRegistered("MessageBox"))
            {
                string strScript = "<script language='javascript'>function f(){radalert('" + message + "</br></br>', 300, 150,'Information'); Sys.Application.remove_load(f);}; Sys.Application.add_load(f);</script>";
                if (isAjax)
                {
                    RadAjaxPanel2.ResponseScripts.Add("radalert('" + message + "</br></br>', 300, 150,'Information');");
                }
                else
                {
                    ClientScript.RegisterStartupScript(typeof(Page), "MessageBox", strScript);
                }
            }
        }
        /// <summary>
        /// Runs the search, then records the search text, person type, user and database name in
        /// the search history. The person type uses the same panel test as LoadData. History is
        /// written even when the search showed an error, because LoadData catches its own
        /// exceptions.
        /// </summary>
        protected void searchButton_Click(object sender, EventArgs e)
        {
            LoadData();

            Boolean AppsSearch = radPanelBarFilters.Items[1].Expanded;
            PersonType personType= PersonType.Pupil;
            if (AppsSearch)
            {
                personType = PersonType.Application;
            }
            WebsiteUtils.AddSearchHistory(Session["SIMSUserName"].ToString(), searchText.Text, (int)personType, Session["SIMSDBFriendlyName"].ToString(), Application["connectionString"].ToString());
        }

        /// <summary>
        /// DateTime.MinValue means no row is highlighted. LoadData moves this date back from now by
        /// the HighlightDocumentsXYears setting, and gridSearchResults_ItemCreated colours rows
        /// modified before it. As an instance field, it lasts only for the current request.
        /// </summary>
        private DateTime HighlightDate=DateTime.MinValue;

        /// <summary>
        /// Rebuilds the grid from scratch. It reads the highlight setting, clears the grid and
        /// checks document permission. It then runs either the demo search or an index search
        /// narrowed by SIMS filters, binds the result and stores it in
        /// Session["StudentDocSearchResults"]. Any error ends in a message box, and the grid stays
        /// empty because it was cleared first.
        /// </summary>
        private void LoadData()
        {
            try
            {
                try
                {
                    // A missing or non-numeric setting is swallowed by the empty catch, and a
                    // value of 0 or less changes nothing, so HighlightDate stays at MinValue.
                    // Example: a setting of 2 sets HighlightDate to two years before now.
                    int hightlightDocsXYears = int.Parse(Utils.GetParam("HighlightDocumentsXYears", "0", Application["ConnectionString"].ToString()));

                    if (hightlightDocsXYears > 0)
                    {
                        HighlightDate = DateTime.Now.AddYears(-hightlightDocsXYears);
                    }
                }
                catch { }
    

                // Clearing first means a later exception leaves an empty grid rather than the
                // previous results.
                gridSearchResults.DataSource = new object[] { };
                gridSearchResults.DataBind();

                #region impersonate user
                string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                if (splitUserName.Length == 2){ //we need to impersonate if this is a network ADFS user
                    Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                }
                #endregion

                #region Process search
                // Permission is checked through the plugin on every search, not once at load.
                if (plug.Instance.CanSeeStudentDocuments())
                {
                    // In demo mode the search text goes straight to the demo search, and none of
                    // the filters below apply.
                    if (bool.Parse(Utils.GetParam("DemoMode", "False", Application["connectionString"].ToString())))
                    {
                        gridSearchResults.DataSource = IndexingUtils.PerformSearchDemoMode(searchText.Text, plug);
                        gridSearchResults.DataBind();
                    }
                    else
                    {
                        Boolean AppsSearch = radPanelBarFilters.Items[1].Expanded;
                        List<SearchResultsDisplay> indexedStudents = new List<SearchResultsDisplay>();
                        List<SearchResultsDisplay> searchResults = new List<SearchResultsDisplay>();
                        List<int> simsresults = new List<int>();
                        DateTime? startDate = null;
                        DateTime? endDate = null;

                        // The combo value is the enum's integer added in Page_Load; an empty value
                        // makes int.Parse throw into the outer catch.
                        ScanToSIMSEnums.DateRanges timerange = (ScanToSIMSEnums.DateRanges)int.Parse(cmbTimeRange.SelectedValue);

                        //check if custom dates none,day,week,month,3months,6months,year,3year,custom
                        switch (timerange)
                        {

                            // Preset ranges end at the current time and start that far back; for
                            // example, LastMonth starts exactly one calendar month earlier. Custom
                            // takes the two pickers, either of which may be null. Any value
                            // without a case leaves both dates null, so no date limit is passed.
                            case ScanToSIMSEnums.DateRanges.Custom:
                                startDate = modifiedDateFrom.SelectedDate;
                                endDate = modifiedDateTo.SelectedDate;
                                break;
                            case ScanToSIMSEnums.DateRanges.LastWeek:
                                startDate = DateTime.Now.AddDays(-7);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.LastMonth:
                                startDate = DateTime.Now.AddMonths(-1);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.Last3Months:
                                startDate = DateTime.Now.AddMonths(-3);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.Last6Months:
                                startDate = DateTime.Now.AddMonths(-6);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.LastYear:
                                startDate = DateTime.Now.AddYears(-1);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.Last3Years:
                                startDate = DateTime.Now.AddYears(-3);
                                endDate = DateTime.Now;
                                break;
                            case ScanToSIMSEnums.DateRanges.Last5Years:
                                startDate = DateTime.Now.AddYears(-5);
                                endDate = DateTime.Now;
                                break;
                        }

                        /*Apply current filters to results, it is much faster to do this so this is done first*/
                        if (AppsSearch)
                        {

                            // Application search passes the status combo's text with the angle
                            // brackets stripped, so <Any> becomes Any and <Current> becomes
                            // Current. The user's SEN and medical rights are passed along.
                            indexedStudents = IndexingUtils.PerformSearch(searchText.Text, PersonType.Application,
                                cbApplicationStatus.Items[cbApplicationStatus.SelectedIndex].Text.Replace("<", "").Replace(">",""), plug.Instance.CanSeeStudentSEN(), plug.Instance.CanSeeStudentMedical(), startDate, endDate, Session["SIMSDBFriendlyName"].ToString(), cmbDocType.SelectedValue, (Dictionary<string, string>)Session["DocumentTypes"]);
                            if (indexedStudents.Count > 0)
                            {
                                int tutor = -1;
                                int intakeGroup = -1;
                                int applicationStatus = -2;
                                int house = -1;
                                String tier = "*";

                                // Each application filter value is read straight from its list,
                                // replacing the initial values above. A non-numeric value makes
                                // int.Parse throw.
                                applicationStatus = int.Parse(cbApplicationStatus.Value);
                                intakeGroup = int.Parse(cbIntakeGroup.Value);
                                tutor = int.Parse(cbAdmissionGroup.Value);
                                tier = cbTier.Value;
                                house = int.Parse(cbApplicationHouse.Value);
                                // Pre-admission rows are reduced to the integers in column "8". An
                                // index hit is kept only when its StudentID is one of them, so an
                                // empty pre-admission result gives no results.
                                simsresults = plug.Instance.GetPreAdmissionStudents("", "", intakeGroup, tutor, applicationStatus, tier, house, false).DefaultView.ToTable().AsEnumerable().Select(p => int.Parse(p.Field<string>("8"))).ToList();
                                foreach (SearchResultsDisplay result in indexedStudents)
                                {
                                    if (simsresults.Contains(int.Parse(result.StudentID)))
                                    {
                                        searchResults.Add(result);
                                    }
                                }
                            }
                        }
                        else//pupil search
                        {

                            // Pupil search passes the status list's value, whereas application
                            // search passes the display text.
                            indexedStudents = IndexingUtils.PerformSearch(searchText.Text, PersonType.Pupil, cbStatus.Value, plug.Instance.CanSeeStudentSEN(), plug.Instance.CanSeeStudentMedical(), startDate, endDate, Session["SIMSDBFriendlyName"].ToString(), cmbDocType.SelectedValue,(Dictionary<string,string>) Session["DocumentTypes"]);
                            if (indexedStudents.Count > 0)
                            {
                                #region current filters search
                                // Builds a DataView RowFilter from the pupil filters that are not
                                // set to Any. Each becomes a LIKE without wildcards, so it matches
                                // the whole value. Single quotes are doubled so the value stays
                                // one string literal. Example: year Y7 and house H give "[5] LIKE
                                // 'Y7' AND [6] LIKE 'H' AND ", and the trailing AND is cut below.
                                String filterSql = "";
                                Boolean performFilterSearch = false;
                                if (!cbYearGroup.Value.Equals("Any"))
                                {
                                    performFilterSearch = true;
                                    filterSql += "[5] LIKE '" + cbYearGroup.Value.Replace("'", "''") + "' AND ";
                                }
                                if (!cbRegGroup.Value.Equals("Any"))
                                {
                                    performFilterSearch = true;
                                    filterSql += "[4] LIKE '" + cbRegGroup.Value.Replace("'", "''") + "' AND ";
                                }
                                if (!cbHouse.Value.Equals("Any"))
                                {
                                    performFilterSearch = true;
                                    filterSql += "[6] LIKE '" + cbHouse.Value.Replace("'", "''") + "' AND ";
                                }

                                if (performFilterSearch)
                                {
                                    // Removing four characters drops the final "AND ", so the
                                    // expression ends on a complete comparison.
                                    if (filterSql.EndsWith("AND ", StringComparison.OrdinalIgnoreCase))
                                    {
                                        filterSql = filterSql.Remove(filterSql.Length - 4);
                                    }

                                    // Pupils with the chosen status are filtered and reduced to
                                    // the integer IDs in column "0".
                                    DataView dataView = plug.Instance.GetPupils(cbStatus.Value).DefaultView;
                                    dataView.RowFilter = filterSql;
                                    simsresults = dataView.ToTable().AsEnumerable().Select(p => int.Parse(p.Field<string>("0"))).ToList();

                                }
                                #endregion

                                #region advanced filter search
                                Boolean AndOr = false;
                                // On every search, the advanced conditions are read back from the
                                // controls, not from session.
                                List<SelectedFilter> selectedFilters = GetCurrentAdvancedFilters(out AndOr);
                                if (selectedFilters.Count > 0)
                                {
                                    // When the basic filters produced no IDs, whether because none
                                    // were set or because none matched, the advanced filter starts
                                    // from the whole student list.
                                    if (simsresults.Count == 0)
                                    {
                                        simsresults = plug.Instance.GetStudentList().Select(p=> p.PersonID).ToList();
                                    }
                                    List<PupilInformation> filteredPupils= plug.Instance.GetFilteredStudentList(simsresults, selectedFilters, AndOr);

                                    foreach (SearchResultsDisplay result in indexedStudents)
                                    {
                                        // IDs are compared as text: PersonID is converted to a
                                        // string and compared with StudentID.
                                        if (filteredPupils.Any(p=>p.PersonID.ToString() == result.StudentID))
                                        {
                                            searchResults.Add(result);
                                        }
                                    }
                                }
                                else
                                #endregion
                                {
                                    // The single | evaluates both sides. If a basic filter ran,
                                    // the results are intersected even when that filter found no
                                    // pupils, which gives an empty result. With no filters at all,
                                    // every index hit is kept. Example: a house filter that
                                    // matches nobody gives 0 results, while all filters at Any
                                    // returns indexedStudents unchanged.
                                    if (simsresults.Count > 0 | performFilterSearch)
                                    {
                                        foreach (SearchResultsDisplay result in indexedStudents)
                                        {
                                            if (simsresults.Contains(int.Parse(result.StudentID)))
                                            {
                                                searchResults.Add(result);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        searchResults = indexedStudents;
                                    }
                                }
                            }
                        }

                        gridSearchResults.DataSource = searchResults;
                        gridSearchResults.DataBind();

                        // Stored so btnApplyFilters_Click can tell that a search has been run;
                        // each LoadData replaces it.
                        Session["StudentDocSearchResults"] = searchResults;
                    }
                }
                else
                {
                    // Shown when the plugin denies document access; the grid stays empty.
                    ShowMessageBox("You do not have permission to perform this task.", false);
                }
                #endregion
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, false);
            }
        }
        #region Document
        /// <summary>
        /// Extracts one document from SIMS into the session's temp folder, creating the folder if
        /// needed. It returns the file's full physical path, or null after showing an Ajax message
        /// when the plugin reports failure. It also sets tempDocuments, which
        /// gridSearchResults_ItemCommand needs to turn the path into a URL. personType decides
        /// whether the ID is a student ID or an application ID.
        /// </summary>
        private string OpenServerDocument(int docID, int studentId, SimsBridgeInterface.PersonType personType)
        {
            try
            {
                string fileName = null;
                // The folder is <site>\temp\<SessionID>\, so each session has its own files and
                // CleanTemporaryFolder can empty that folder.
                tempDocuments = Server.MapPath(".") + "\\temp\\" + System.Web.HttpContext.Current.Session.SessionID + "\\";
                if (!Directory.Exists(tempDocuments))
                {
                    Directory.CreateDirectory(tempDocuments);
                }

                #region impersonate user
                string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                if (splitUserName.Length == 2)
                { //we need to impersonate if this is a network ADFS user
                    Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                }
                #endregion

                if (!plug.Instance.OpenDocument(studentId, docID, tempDocuments, personType, out fileName))
                {
                    ShowMessageBox("Failed to extract selected Document", true);
                    return null;
                }

                // The plugin reports only the file name, so the folder path is prepended.
                return tempDocuments + fileName;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// For each data row, hides the extract link when the row has no attachment name and always
        /// hides the open link. It paints the row red when its LastModifiedDate is earlier than
        /// HighlightDate.
        /// </summary>
        public void gridSearchResults_ItemCreated(Object sender, GridItemEventArgs args)
        {
            try
            {
                if (args.Item.ItemType == GridItemType.Item || args.Item.ItemType == GridItemType.AlternatingItem)
                {
                    GridDataItem item = (GridDataItem)args.Item;
                    LinkButton linkButton = (LinkButton)item["templateColumn"].FindControl("ExtractDocBtn");
                    if (linkButton != null)
                    {
                        // An empty attachment name means there is nothing to extract, so the link
                        // is hidden.
                        if (String.IsNullOrEmpty(item.GetDataKeyValue("AttachmentName").ToString()))
                        {
                            linkButton.Visible = false;
                        }
                        else
                        {
                            linkButton.ToolTip = "Extract document from SIMS and open in a new window";
                        }
                    }

                    HyperLink hyperLink = (HyperLink)item["templateColumn"].FindControl("OpenDocBtn");
                    if (hyperLink != null)
                    {
                        hyperLink.Visible = false;
                        hyperLink.ToolTip = "Open selected Document in a new window";
                    }

                    // A date that fails to parse leaves the row uncoloured. When ItemCreated runs
                    // without LoadData in the same request, HighlightDate is still MinValue, so no
                    // row turns red.
                    try//highlight results last modified date
                    {
                        if (DateTime.Parse(item.GetDataKeyValue("LastModifiedDate").ToString()) < HighlightDate)
                        {
                            item.BackColor = System.Drawing.Color.Red;
                        }
                    }catch{}
                   
                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, false);
            }
        }
        /// <summary>
        /// Handles the Extract command. It puts the document on disk under the site's temp folder
        /// and queues a window.open call on RadAjaxPanel2 so the browser opens the file. Errors
        /// show as an Ajax message.
        /// </summary>
        public void gridSearchResults_ItemCommand(Object sender, GridCommandEventArgs args)
        {
            try
            {
                if (args.CommandName.Equals("Extract"))
                {
                    String docPath = "";

                    if (bool.Parse(Utils.GetParam("DemoMode", "False", Application["connectionString"].ToString())))
                    {
                        // Row data are read from DataKeyValues at the item's index, so these keys
                        // must be among the grid's data keys.
                        string docID = this.gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["DocumentID"].ToString();

                        docPath = WebsiteUtils.GetDemoDocumentPath(docID, Application["connectionString"].ToString());

                        tempDocuments = Server.MapPath(".") + "\\temp\\" + System.Web.HttpContext.Current.Session.SessionID + "\\";
                        if (!Directory.Exists(tempDocuments))
                        {
                            Directory.CreateDirectory(tempDocuments);
                        }

                        // Demo documents are copied as <DocumentID>.pdf, overwriting any earlier
                        // copy, and opened from /temp/<SessionID>/.
                        System.IO.File.Copy(docPath, tempDocuments + docID + ".pdf", true);

                        String strScript = "window.open('/temp/" + System.Web.HttpContext.Current.Session.SessionID + "/" + docID + ".pdf');";

                        RadAjaxPanel2.ResponseScripts.Add(strScript);
                    }
                    else
                    {
                        Object albumID = this.gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["DocumentID"];
                        Object studentID = this.gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["StudentID"];
                        Object applicationID = this.gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["ApplicationID"];
                        // Pupil rows use StudentID as the person key; every other row uses
                        // ApplicationID.
                        if (this.gridSearchResults.MasterTableView.DataKeyValues[args.Item.ItemIndex]["DocumentPersonType"].ToString().Trim().Equals(PersonType.Pupil.ToString()))
                        {
                            docPath = OpenServerDocument(Convert.ToInt32(albumID), Convert.ToInt32(studentID), PersonType.Pupil);
                        }
                        else
                        {
                            docPath = OpenServerDocument(Convert.ToInt32(albumID), Convert.ToInt32(applicationID), PersonType.Application);
                        }
                        if (!String.IsNullOrEmpty(docPath))
                        {
                            // Turns the physical folder into a site-relative URL and escapes only
                            // the file name. Example: site root C:\site, folder C:\site\temp\abc\
                            // and file Report 1.pdf give /temp/abc/Report%201.pdf.
                            String strScript = "window.open('" + tempDocuments.Replace(Server.MapPath("."), "").Replace(@"\", @"/") + Uri.EscapeDataString(docPath.Substring(tempDocuments.Length)) + "');";
                            RadAjaxPanel2.ResponseScripts.Add(strScript);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, true);
            }
        }

        /// <summary>
        /// Paging, sorting and page-size changes rerun the full search instead of reusing the
        /// stored results, so the grid follows the current filter controls.
        /// </summary>
        protected void gridSearchResults_PageIndexChanged(object sender, GridPageChangedEventArgs e)
        {
            LoadData();
        }
        protected void gridSearchResults_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            LoadData();
        }
        #region Advanced Filters menu
        /// <summary>
        /// Sets up the first condition row for the chosen field. List fields get a value list
        /// headed by a Select Value entry, with Equals and Not Equal To comparisons. Date fields
        /// get both date pickers, with After, Before, Between and, when allowed, Current.
        /// Comparison values are FilterComparison names so later code can Enum.Parse them. The
        /// empty Select Field entry does nothing, and other filter types leave the controls
        /// unchanged.
        /// </summary>
        protected void ddlField1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AdvancedFilter curAdvanced = null;
                if (ddlField1.SelectedValue != "")
                {

                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2) 
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                #endregion

                    curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];
                    if (curAdvanced.FilterType == FilterType.List)
                    {
                        ddlField1Values.Items.Clear();
                        ddlField1Values.Items.Add(new ListItem("Select Value", ""));

                        foreach (KeyValuePair<string, string> value in curAdvanced.PossibleValues)
                        {
                            // The key is shown as the text and the value is stored as the item
                            // value.
                            ddlField1Values.Items.Add(new ListItem(value.Key, value.Value));
                        }
                        ddlField1Values.Visible = true;
                        ddlField1Equals.Visible = true;
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                        tbField1Value.Visible = false;
                        ddlField1Equals.Items.Clear();
                        ddlField1Equals.Items.Add(new ListItem("Equals", FilterComparison.Equals.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEquals.ToString()));
                    }
                    else if (curAdvanced.FilterType == FilterType.Date)
                    {
                        ddlField1Values.Items.Clear();
                        ddlField1Values.Visible = false;
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                        tbField1Value.Visible = false;
                        ddlField1Equals.Visible = true;
                        ddlField1Equals.Items.Clear();

                        ddlField1Equals.Items.Add(new ListItem("After", FilterComparison.GreaterThen.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Before", FilterComparison.LessThen.ToString()));
                        ddlField1Equals.Items.Add(new ListItem("Between", FilterComparison.Between.ToString()));
                        if (curAdvanced.ShowComparisonCurrent)
                        {
                            ddlField1Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }
                        // Index 2 is Between, so date fields start with both pickers in use.
                        ddlField1Equals.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:ddlField1_SelectedIndexChanged - " + ex.Message);
            }
        }
        /// <summary>
        /// Works like ddlField1_SelectedIndexChanged for the second row. The difference is that the
        /// value list has no Select Value entry, so its first real value is selected by default.
        /// </summary>
        protected void ddlField2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                AdvancedFilter curAdvanced = null;
                if (ddlField2.SelectedValue != "")
                {
                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2) 
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                    #endregion

                    curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];
                    if (curAdvanced.FilterType == FilterType.List)
                    {
                        ddlField2Values.Items.Clear();
                        foreach (KeyValuePair<string, string> value in curAdvanced.PossibleValues)
                        {
                            ddlField2Values.Items.Add(new ListItem(value.Key, value.Value));
                        }
                        ddlField2Values.Visible = true;
                        ddlField2Equals.Visible = true;
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = false;
                        tbField2Value.Visible = false;
                        ddlField2Equals.Items.Clear();
                        ddlField2Equals.Items.Add(new ListItem("Equals", FilterComparison.Equals.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Not Equal To", FilterComparison.NotEquals.ToString()));
                    }
                    else if (curAdvanced.FilterType == FilterType.Date)
                    {
                        ddlField2Values.Items.Clear();
                        ddlField2Values.Visible = false;
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                        tbField2Value.Visible = false;
                        ddlField2Equals.Visible = true;
                        ddlField2Equals.Items.Clear();

                        ddlField2Equals.Items.Add(new ListItem("After", FilterComparison.GreaterThen.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Before", FilterComparison.LessThen.ToString()));
                        ddlField2Equals.Items.Add(new ListItem("Between", FilterComparison.Between.ToString()));
                        if (curAdvanced.ShowComparisonCurrent)
                        {
                            ddlField2Equals.Items.Add(new ListItem("Current", FilterComparison.Current.ToString()));
                        }
                        ddlField2Equals.SelectedIndex = 2;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:ddlField2_SelectedIndexChanged - " + ex.Message);
            }
        }
        /// <summary>
        /// Picking a value for the first condition reveals the second field and the And/Or choice.
        /// </summary>
        protected void ddlField1Values_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSecondFilter();
        }

        /// <summary>
        /// Only ever shows the controls; btnClearFilters_Click is what hides them again.
        /// </summary>
        private void ShowSecondFilter()
        {
            try
            {
                ddlField2.Visible = true;
                ddlField1AndOr.Visible = true;
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:ShowSecondFilter - " + ex.Message);
            }
        }
        protected void ddlField2Values_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void ddlField3Values_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Picking an end date for the first condition also reveals the second row.
        /// </summary>
        protected void dpField1EndDate_SelectedDateChanged(object sender, Telerik.Web.UI.Calendar.SelectedDateChangedEventArgs e)
        {
            ShowSecondFilter();
        }

        /// <summary>
        /// Shows the date pickers that the chosen comparison needs: both for Between, only the
        /// start date for After or Before, and none for Current.
        /// </summary>
        protected void ddlField1Equals_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlField1Equals.SelectedValue != null)
                {
                    String selectedValue = ddlField1Equals.SelectedValue;

                    if (selectedValue == "Between")
                    {
                        dpField1EndDate.Visible = true;
                        dpField1StartDate.Visible = true;
                    }
                    else if (selectedValue == "After")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (selectedValue == "Before")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = true;
                    }
                    else if (selectedValue == "Current")
                    {
                        dpField1EndDate.Visible = false;
                        dpField1StartDate.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:ddlField1Equals_SelectedIndexChanged - " + ex.Message);
            }
        }
        /// <summary>
        /// Second-row version of ddlField1Equals_SelectedIndexChanged, with the same branch rules.
        /// </summary>
        protected void ddlField2Equals_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (ddlField2Equals.SelectedValue != null)
                {
                    String selectedValue = ddlField2Equals.SelectedValue;

                    if (selectedValue == "Between")
                    {
                        dpField2EndDate.Visible = true;
                        dpField2StartDate.Visible = true;
                    }
                    else if (selectedValue == "After")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (selectedValue == "Before")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = true;
                    }
                    else if (selectedValue == "Current")
                    {
                        dpField2EndDate.Visible = false;
                        dpField2StartDate.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:ddlField2Equals_SelectedIndexChanged - " + ex.Message);
            }
        }

        /// <summary>
        /// Runs only once a search has stored results. It rebuilds the selected conditions from the
        /// controls and records them in session together with the And/Or choice.
        /// AdvancedFilterChanged is set when the conditions or the And/Or differ from the last
        /// apply. Errors are only logged.
        /// </summary>
        protected void btnApplyFilters_Click(object sender, EventArgs e)
        {
            try
            {
                if (Session["StudentDocSearchResults"] != null)
                {
                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2)
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                    #endregion

                    List<SelectedFilter> selectedFilters = new List<SelectedFilter>();

                    // Two slots are created up front. The second is removed when no second field
                    // is chosen, so the list holds one or two conditions.
                    selectedFilters.Add(new SelectedFilter());
                    selectedFilters.Add(new SelectedFilter());
                    AdvancedFilter curAdvanced = null;

                    Boolean AndOr = false;

                    if (ddlField1.SelectedValue != null)
                    {
                        curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];

                        selectedFilters[0].FilterType = curAdvanced.FilterType;
                        selectedFilters[0].Name = ddlField1.SelectedValue;
                        FilterComparison comp = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField1Equals.SelectedValue);
                        selectedFilters[0].Comparison = comp;

                        // List comparisons take the chosen value; date comparisons take the start
                        // date and, for a range, the end date. SelectedDate.Value throws when a
                        // picker has no date, which ends in the catch.
                        if (comp == FilterComparison.Equals || comp == FilterComparison.NotEquals)
                            selectedFilters[0].Value = ddlField1Values.SelectedValue;
                        else if ((comp == FilterComparison.GreaterThen || comp == FilterComparison.LessThen) && dpField1StartDate != null)
                            selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                        else if ((comp == FilterComparison.Between || comp == FilterComparison.LessThen) && dpField1StartDate != null && dpField1EndDate != null)
                        {
                            selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                            selectedFilters[0].EndDate = dpField1EndDate.SelectedDate.Value;
                        }
                    }

                    // The second row counts only when a field other than the empty Select Field
                    // entry is chosen.
                    if (ddlField2.SelectedValue != "")
                    {
                        curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];

                        selectedFilters[1].FilterType = curAdvanced.FilterType;
                        selectedFilters[1].Name = ddlField2.SelectedValue;
                        FilterComparison comp = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField2Equals.SelectedValue);
                        selectedFilters[1].Comparison = comp;

                        if (comp == FilterComparison.Equals || comp == FilterComparison.NotEquals)
                            selectedFilters[1].Value = ddlField2Values.SelectedValue;
                        else if ((comp == FilterComparison.GreaterThen || comp == FilterComparison.LessThen) && dpField2StartDate != null)
                            selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                        else if ((comp == FilterComparison.Between || comp == FilterComparison.LessThen) && (dpField2StartDate != null && dpField1EndDate != null))
                        {
                            selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                            selectedFilters[1].EndDate = dpField2EndDate.SelectedDate.Value;
                        }
                    }
                    else
                    {
                        selectedFilters.RemoveAt(1);
                    }

                    // AndOr true means the conditions are joined with And; any other selection
                    // counts as Or.
                    if (ddlField1AndOr.SelectedValue == "And")
                    {
                        AndOr = true;
                    }
                    else
                    {
                        AndOr = false;
                    }

                    List<SelectedFilter> currentSelectedFilters = (List<SelectedFilter>)Session["SelectedFilters"];


                    //Check if the selected filters has changed
                    if (selectedFilters.Except(currentSelectedFilters).Count() > 0)
                    {
                        // Except is run in both directions, so an added condition and a removed
                        // one are each detected.
                        Session["AdvancedFilterChanged"] = true;
                    }
                    else if (currentSelectedFilters.Except(selectedFilters).Count() > 0)
                    {
                        Session["AdvancedFilterChanged"] = true;
                    }

                    //Check if the AndOr has changed
                    if (((Boolean)Session["AndOr"]) != AndOr)
                    {
                        Session["AdvancedFilterChanged"] = true;
                    }

                    // Session is overwritten only after the change checks, so those checks compare
                    // against the previous apply.
                    Session["SelectedFilters"] = selectedFilters;
                    Session["ApplyAdvancedFilter"] = true;
                    Session["AndOr"] = AndOr;
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ApplyFilters_Click - " + ex.Message);
            }
        }

        /// <summary>
        /// Clears one condition row per click. If the second row's value list is showing, only that
        /// row is reset and hidden. Otherwise the first row is reset and the second row is hidden.
        /// Example: with both rows filled, the first click clears row two and a second click clears
        /// row one.
        /// </summary>
        protected void btnClearFilters_Click(object sender, EventArgs e)
        {
            try
            {
                if (ddlField2Values.Visible == true)
                {
                    ddlField2Values.Visible = false;
                    ddlField2Values.Items.Clear();
                    tbField2Value.Visible = false;
                    tbField2Value.Text = "";
                    dpField2StartDate.Visible = false;
                    dpField2StartDate.SelectedDate = null;
                    dpField2EndDate.Visible = false;
                    dpField2EndDate.SelectedDate = null;
                    ddlField2Equals.Visible = false;
                    ddlField2Equals.Items.Clear();

                    ddlField2.Visible = false;
                    // Index 0 is the Select Field entry added by LoadAdvancedFilters, so the row
                    // goes back to having no field.
                    ddlField2.SelectedIndex = 0;
                    ddlField1AndOr.Visible = false;
                }
                else
                {
                    ddlField1Values.Visible = false;
                    ddlField1Values.Items.Clear();
                    tbField1Value.Visible = false;
                    tbField1Value.Text = "";
                    dpField1StartDate.Visible = false;
                    dpField1StartDate.SelectedDate = null;
                    dpField1EndDate.Visible = false;
                    dpField1EndDate.SelectedDate = null;
                    ddlField1Equals.Visible = false;
                    ddlField1Equals.Items.Clear();

                    ddlField1.SelectedIndex = 0;
                    ddlField2.Visible = false;
                    ddlField2.SelectedIndex = 0;
                    ddlField1AndOr.Visible = false;
                }

            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSelectionScreen:ClearFilters_Click - " + ex.Message);
            }
        }
        /// <summary>
        /// Reads the two condition rows into zero, one or two SelectedFilter objects for LoadData,
        /// skipping a row whose field is the empty Select Field entry. It reports the And/Or choice
        /// through AndOr. Any exception is swallowed, and the conditions built so far are returned.
        /// </summary>
        private List<SelectedFilter> GetCurrentAdvancedFilters(out Boolean AndOr)
        {
            List<SelectedFilter> selectedFilters = new List<SelectedFilter>();
            // Set before the try so the out parameter has a value even when reading fails.
            AndOr = false;
            try
            {

                #region impersonate user
                string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                if (splitUserName.Length == 2) 
                { //we need to impersonate if this is a network ADFS user
                    Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                }
                #endregion

                if (!string.IsNullOrEmpty(ddlField1.SelectedValue))
                {
                    selectedFilters.Add(new SelectedFilter());

                    AdvancedFilter curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField1.SelectedValue];

                    selectedFilters[0].FilterType = curAdvanced.FilterType;
                    selectedFilters[0].Name = ddlField1.SelectedValue;
                    FilterComparison comp = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField1Equals.SelectedValue);
                    selectedFilters[0].Comparison = comp;

                    if (comp == FilterComparison.Equals || comp == FilterComparison.NotEquals)
                        selectedFilters[0].Value = ddlField1Values.SelectedValue;
                    else if ((comp == FilterComparison.GreaterThen || comp == FilterComparison.LessThen) && dpField1StartDate != null)
                        selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                    else if ((comp == FilterComparison.Between || comp == FilterComparison.LessThen) && dpField1StartDate != null && dpField1EndDate != null)
                    {
                        selectedFilters[0].StartDate = dpField1StartDate.SelectedDate.Value;
                        selectedFilters[0].EndDate = dpField1EndDate.SelectedDate.Value;
                    }
                }

                if (!string.IsNullOrEmpty(ddlField2.SelectedValue))
                {
                    selectedFilters.Add(new SelectedFilter());

                    AdvancedFilter curAdvanced = plug.Instance.ReturnAdvancedFilters()[ddlField2.SelectedValue];

                    selectedFilters[1].FilterType = curAdvanced.FilterType;
                    selectedFilters[1].Name = ddlField2.SelectedValue;
                    FilterComparison comp = (FilterComparison)Enum.Parse(typeof(FilterComparison), ddlField2Equals.SelectedValue);
                    selectedFilters[1].Comparison = comp;

                    if (comp == FilterComparison.Equals || comp == FilterComparison.NotEquals)
                        selectedFilters[1].Value = ddlField2Values.SelectedValue;
                    else if ((comp == FilterComparison.GreaterThen || comp == FilterComparison.LessThen) && dpField2StartDate != null)
                        selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                    else if ((comp == FilterComparison.Between || comp == FilterComparison.LessThen) && (dpField2StartDate != null && dpField1EndDate != null))
                    {
                        selectedFilters[1].StartDate = dpField2StartDate.SelectedDate.Value;
                        selectedFilters[1].EndDate = dpField2EndDate.SelectedDate.Value;
                    }
                }

                if (ddlField1AndOr.SelectedValue == "And")
                {
                    AndOr = true;
                }
                else
                {
                    AndOr = false;
                }
            }
            catch (Exception)
            {
            }

            return selectedFilters;

        }


        #endregion

        /// <summary>
        /// Deletes the selected grid rows from SIMS through the plugin, removes their IDs from the
        /// search index, writes one delete action log per document and reruns the search. Rows
        /// whose DocumentType contains SEN are skipped entirely: they are not deleted, unindexed or
        /// logged. If an error occurs partway, earlier SIMS deletions stay done but the index
        /// update and logs are not written; the error is only logged.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridSearchResults.SelectedItems.Count > 0)
                {
                    List<int> indexedDocIds = new List<int>();
                    List<ActionLog> actionLogs = new List<ActionLog>();
                    String actionUser = Session["SIMSUserName"].ToString();
                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2) 
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                #endregion

                    foreach (GridDataItem item in gridSearchResults.SelectedItems)
                    {
                        if (!item.GetDataKeyValue("DocumentType").ToString().Contains("SEN"))
                        {
                            int documentID = int.Parse(item.GetDataKeyValue("DocumentID").ToString());
                            int studentID = int.Parse(item.GetDataKeyValue("StudentID").ToString());
                            // ApplicationID is parsed for every row, so each row, pupils included,
                            // must carry a numeric ApplicationID.
                            int applicationId = int.Parse(item.GetDataKeyValue("ApplicationID").ToString());
                            Object documentPersonType = item.GetDataKeyValue("DocumentPersonType");
                            indexedDocIds.Add(documentID);

                            if (documentPersonType.ToString().Trim().Equals(PersonType.Pupil.ToString()))
                            {
                                plug.Instance.DeleteDocuments(documentID, studentID, PersonType.Pupil);
                            }
                            else
                            {
                                plug.Instance.DeleteDocuments(documentID, applicationId, PersonType.Application);
                            }

                            ActionLog curLog= new ActionLog();

                            curLog.ActionDate = DateTime.Now;
                            curLog.ActionType = (int)ScanToSIMSEnums.ActionType.Delete;
                            curLog.DocumentName = item.GetDataKeyValue("AttachmentName").ToString();
                            curLog.DocumentStatus = item.GetDataKeyValue("DocumentStatus").ToString().Trim();
                            curLog.DocumentType = item.GetDataKeyValue("DocumentType").ToString().Trim();
                            curLog.Notes = item.GetDataKeyValue("DocumentNote").ToString();
                            curLog.PersonID = studentID;
                            curLog.PersonName = item.GetDataKeyValue("StudentName").ToString();
                            curLog.PersonType = (int)PersonType.Pupil;
                            curLog.Summary = item.GetDataKeyValue("DocumentSummary").ToString();
                            curLog.UserName = actionUser;
                            curLog.SIMSDBFriendlyName = Session["SIMSDBFriendlyName"].ToString(); 
                            actionLogs.Add(curLog);
                        }
                    }

                    // Index removal and logging run once for the whole batch, after all SIMS
                    // deletions.
                    IndexingUtils.DeteleDocumentsFromIndex(indexedDocIds, Session["SIMSDBFriendlyName"].ToString());
                    WebsiteUtils.LogActions(actionLogs, Application["connectionString"].ToString());

                    LoadData();

                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentSearchScreen:Delete - " + ex.Message);
            }
        }
        /// <summary>
        /// Fills both field lists from the plugin's advanced filters, each list headed by a Select
        /// Field entry with an empty value. When reload is false and the plugin already holds
        /// filters, the lists are left as they are. In the other cases GetAdvancedfilterValues is
        /// called first to fetch fresh definitions.
        /// </summary>
        private void LoadAdvancedFilters(Boolean reload)
        {
            try
            {
                if (reload || plug.Instance.ReturnAdvancedFilters().Count == 0)
                {
                    ddlField1.Items.Clear();
                    ddlField2.Items.Clear();
                    ddlField1.Items.Add(new ListItem("Select Field", ""));
                    ddlField2.Items.Add(new ListItem("Select Field", ""));

                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2) 
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                    #endregion


                    if (reload || plug.Instance.ReturnAdvancedFilters().Count == 0)
                    {
                        plug.Instance.GetAdvancedfilterValues();
                    }

                    // The description is the visible text and the key is the value, which the
                    // field handlers use to look the filter up again.
                    foreach (KeyValuePair<string, AdvancedFilter> value in plug.Instance.ReturnAdvancedFilters())
                    {
                        ddlField1.Items.Add(new ListItem(value.Value.Description, value.Key));
                        ddlField2.Items.Add(new ListItem(value.Value.Description, value.Key));
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentsSearchScreen:LoadAdvancedFilters - " + ex.Message);
            }
        }

        /// <summary>
        /// Clears the current condition row, then forces the plugin to fetch the filter definitions
        /// again.
        /// </summary>
        protected void btnRelaodFilters_Click(object sender, EventArgs e)
        {
            btnClearFilters_Click(sender, e);
            LoadAdvancedFilters(true);
        }

        /// <summary>
        /// Fills the field lists only when the plugin holds no filters yet.
        /// </summary>
        protected void hdnbtnRelaodFilters_Click(object sender, EventArgs e)
        {
            LoadAdvancedFilters(false);
        }

        /// <summary>
        /// Extracts every selected document into a new folder under the session's temp folder and
        /// zips that folder into Searched_Documents.zip in the session folder. It then sends the
        /// browser to the zip through RadAjaxPanel1. Errors are only logged.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridSearchResults.SelectedItems.Count > 0)
                {
                    List<int> indexedDocIds = new List<int>();
                    List<ActionLog> actionLogs = new List<ActionLog>();
                    #region impersonate user
                    string[] splitUserName = Session["SIMSUserName"].ToString().Split('\\');
                    if (splitUserName.Length == 2)
                    { //we need to impersonate if this is a network ADFS user
                        Impersonator imp = new Impersonator(splitUserName[1], splitUserName[0], Session["SIMSPassword"].ToString());
                    }
                    #endregion

                    string downloadDir= Server.MapPath("~/temp/") +HttpContext.Current.Session.SessionID + "\\";
                    // A GUID with its dashes removed, 32 hex characters, gives each export its own
                    // folder, so files from earlier exports are not included.
                    string tempDir= downloadDir + Guid.NewGuid().ToString().Replace("-", "") + "\\";
                    Directory.CreateDirectory(tempDir);

                    foreach (GridDataItem item in gridSearchResults.SelectedItems)
                    {
                            int documentID = int.Parse(item.GetDataKeyValue("DocumentID").ToString());
                            int studentID = int.Parse(item.GetDataKeyValue("StudentID").ToString());
                            int applicationId = int.Parse(item.GetDataKeyValue("ApplicationID").ToString());
                            Object documentPersonType = item.GetDataKeyValue("DocumentPersonType");

                        // The extracted file name is not needed because the whole folder is
                        // zipped.
                        string dummy = null;
                            if (documentPersonType.ToString().Trim().Equals(PersonType.Pupil.ToString()))
                            {
                                plug.Instance.OpenDocument(studentID,documentID,tempDir, PersonType.Pupil, out dummy);
                            }
                            else {
                                plug.Instance.OpenDocument(applicationId,documentID,tempDir, PersonType.Application, out dummy);
                            }

                 
                    }
                    // The zip always has the same name, so each export in a session writes to the
                    // same file.
                    string zipFilePath = downloadDir + @"\Searched_Documents.zip";

                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                    {
                        // Adds the extracted files from the export folder to the archive.
                        zip.AddDirectory(tempDir);
                        zip.Save(zipFilePath);
                    }
                    
                    // The download is sent only when the zip file exists after saving.
                    FileInfo fi = new FileInfo(zipFilePath);
                    if (fi.Exists)
                    {
                        // Builds the download URL by swapping the page name in the current URL, so
                        // .../StudentsSearchScreen.aspx becomes
                        // .../temp/<SessionID>/Searched_Documents.zip; any query string on the
                        // page URL is kept.
                        string dnldUrl = Request.Url.AbsoluteUri.Replace("StudentsSearchScreen.aspx", "temp/" + HttpContext.Current.Session.SessionID + "/" + fi.Name);
                        RadAjaxPanel1.ResponseScripts.Add(string.Format("window.location.href = \"{0}\"", dnldUrl));
                    }
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("StudentSearchScreen:Delete - " + ex.Message);
            }
        }

        protected void gridSearchResults_PageSizeChanged(object sender, GridPageSizeChangedEventArgs e)
        {
            LoadData();
        }
    }

}
