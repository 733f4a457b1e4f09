/*
 * Serves paged rows as JSON to grids on the client. Every grid method takes a start row, a page
 * size, the grid's sort and filter expressions and a custom string, and returns a dictionary with
 * the page under "Data" and the total count under "Count". Person lists come from a per-session
 * plugin held in the application's "Plugins" dictionary, and several of them are cached per
 * session ID in application-level dictionaries of DataTables. Log lists come from SQL queries
 * scoped to the session's user and database name, or from the Windows event log. Any exception
 * yields an empty page with count zero after the message is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Services;
using System.Collections.Concurrent;
using Telerik.Web.UI;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using DRADANOR.Common;
using SimsBridgeInterface;
using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;


namespace ScanToSimsServer
{
    /// <summary>
    /// Marked as a script service so the grids' client script can call these methods and receive
    /// the returned dictionaries as JSON. Methods that read Session state set EnableSession;
    /// GetEventLogs and HelloWorld read none and do not.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public class SupplyGridData : System.Web.Services.WebService
    {
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        //escapes quotes so a value can be placed inside a quoted row filter literal
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so a value such as a'b becomes a''b and stays inside the
            // quoted literal of a RowFilter LIKE clause; a null value is returned as null
            // unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns one page of pupils. customParams either asks for a status reload ("Status:"
        /// followed by a status) or carries three ';'-separated class filters. When the session's
        /// ApplyAdvancedFilter flag is set, the pupils that pass the grid filter go through the
        /// plugin's advanced filter, and the page is cut from that result instead of from the
        /// cached table.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetStudents(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {

             
                // The session ID keys both the plugin dictionary and the cached pupil tables, so
                // each browser session works with its own plugin and its own table.
                string sessionID = Session.SessionID;
 
                // The stored user name is split on a backslash. A missing SIMSUserName session
                // value throws here and ends in the empty-result catch at the bottom.
                string[] simsUserName = Session["SIMSUserName"].ToString().Split('\\');

                if (simsUserName.Length == 2)
                {
                    // Only a two-part name such as "X\Y" builds an Impersonator, with the part
                    // after the backslash first, the part before it second and the session
                    // password third; a name with no backslash skips this step.
                    Impersonator temp = new Impersonator(simsUserName[1], simsUserName[0], Session["SIMSPassword"].ToString());
                }

                // Both dictionaries are read from Application state under its lock. Single reads
                // and writes on the dictionaries themselves are thread-safe, because they are
                // ConcurrentDictionary instances.
                Application.Lock();
                //obtain a reference to the plugin interface instance
                ConcurrentDictionary<string, AvailablePlugin> Plugins = (ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"];
                //get Students DataTable from the application
                ConcurrentDictionary<string, DataTable> dtTemps = (ConcurrentDictionary<string, DataTable>)Application["StudentsTables"];
                Application.UnLock();

                DataTable dt;
                DataView dv;
                // Each TryGetValue below overwrites this value through its out argument, so the
                // constructed instance itself is never used for a plugin call.
                AvailablePlugin dmss = new AvailablePlugin();

                //if this DataTable doesn't exist in the Application, create it

                if (dtTemps.TryGetValue(sessionID,out dt) == false)
                {
                    // On the first call of a session the pupils with status "Current" are loaded
                    // from the plugin and cached under the session ID. Later paging, sorting and
                    // filtering requests then reuse that table without calling the plugin again.
                    Plugins.TryGetValue(sessionID, out dmss);
                    dt = dmss.Instance.GetPupils("Current");
                    //store this DataTable in the Application instance
                    Application.Lock();

                    dtTemps[sessionID] = dt;
                    Application.UnLock();
                }

                List<SimsStudent> objStudent = new List<SimsStudent>();

                string str = "";
                // customParams is read with Length directly, so a null value throws into the empty
                // result. An empty string skips both the status reload and the class filters.
                if (customParams.Length > 0)
                {
                    if (customParams.Contains("Status:"))
                    {
                        // Replace removes every "Status:" in the string, and Contains matches the
                        // marker anywhere. For example, "Status:X" becomes "X", while "Status:" or
                        // "Status:any" becomes null, and that null is what GetPupils receives.
                        string customParams2 = customParams.Replace("Status:", "");
                        if (string.IsNullOrEmpty(customParams2) || customParams2.Equals("Any", StringComparison.OrdinalIgnoreCase))
                        {
                            customParams2 = null;
                        }

                        // A status request always reloads from the plugin and overwrites the
                        // session's cached table. Later calls with an empty customParams therefore
                        // keep showing this status until another status request replaces it.
                        Plugins.TryGetValue(sessionID, out dmss);
                        dt = dmss.Instance.GetPupils(customParams2);

                        Application.Lock();
                        dtTemps[sessionID] = dt;
                        Application.UnLock();
                    }
                    else
                    {
                        // Part 0 filters column 5, part 1 column 4 and part 2 column 6, which the
                        // row mapping below reads as year, registration and house group. Each
                        // match is an exact LIKE with no wildcard, and "Any" skips a part. Fewer
                        // than three parts throws into the empty result. Example: "7;Any;R" gives
                        // "[5] LIKE '7' AND [6] LIKE 'R' AND ", and the trailing AND is trimmed
                        // further down.
                        string[] ClassParams = customParams.Split(';');
                        if (!ClassParams[0].Equals("Any"))
                        {
                            str += "[" + 5 + "] LIKE '" + EscapeFilterValue(ClassParams[0]) + "' AND ";
                        }

                        if (!ClassParams[1].Equals("Any"))
                        {
                            str += "[" + 4 + "] LIKE '" + EscapeFilterValue(ClassParams[1]) + "' AND ";
                        }

                        if (!ClassParams[2].Equals("Any"))
                        {
                            str += "[" + 6 + "] LIKE '" + EscapeFilterValue(ClassParams[2]) + "' AND ";
                        }
                    }

                }

                //create a new DataView object and initialize
                //a filtering expression
                dv = dt.DefaultView;
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field

                if (filterExpression.Count > 0)
                {
                    // Each grid filter adds a prefix match on its column, and an unknown field
                    // name adds nothing. Clauses are joined by " AND " except after the last one,
                    // which is when i equals the count. Example: FullName "Sm" gives " (( [1] LIKE
                    // 'Sm%') OR ([2] LIKE 'Sm%')) ", which matches either surname or forename.
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        switch (gridFilterExpression.FieldName)
                        {
                            case "FullName":
                                str += " (( [" + 1 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') OR ([" + 2 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')) ";
                                break;
                            case "YearGroup":
                                str += " ( [" + 5 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "RegistrationGroup":
                                str += " ( [" + 4 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "HouseGroup":
                                str += " ( [" + 6 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "AdmissionNumber":
                                str += " ( [" + 3 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                        }

                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                }

                // Removes the trailing "AND " left when class filters were set and no grid filter
                // followed. For example, "... LIKE 'R' AND " becomes "... LIKE 'R' ". An empty
                // string here means the view shows every row.
                if (str.EndsWith("AND ", StringComparison.OrdinalIgnoreCase))
                {
                    str = str.Remove(str.Length - 4);
                }

                // The DefaultView belongs to the cached table, so RowFilter and Sort stay on that
                // view between calls. RowFilter is replaced on every call, but Sort only changes
                // when a sort expression is sent.
                dv.RowFilter = str;

                if (sortExpression.Count > 0)
                {
                    // Only the last sort expression counts; its string form becomes the view's
                    // Sort. With no sort expressions, the view keeps whatever Sort it had from an
                    // earlier call.
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                try
                {
                    // In demo mode the first seven columns are renamed "0" to "6", so the numeric
                    // names used by the filters and the row mapping exist. Any exception here,
                    // such as a missing DemoMode session value or a table with fewer columns, is
                    // ignored.
                    if ((bool)Session["DemoMode"])
                    {
                        dv.Table.Columns[0].ColumnName = "0";
                        dv.Table.Columns[1].ColumnName = "1";
                        dv.Table.Columns[2].ColumnName = "2";
                        dv.Table.Columns[3].ColumnName = "3";
                        dv.Table.Columns[4].ColumnName = "4";
                        dv.Table.Columns[5].ColumnName = "5";
                        dv.Table.Columns[6].ColumnName = "6";
                    }
                }
                catch (Exception ex)
                {
                }
                // Paging copies rows from start up to min(start + max, count) - 1. Example: start
                // 20, max 10 and 25 matching rows give rows 20 to 24. A start at or past the count
                // gives an empty page with the full count still reported.
                int max = maximumRows;
                int start = startRowIndex;

                // start bind local pupils that pass the filter
                if ((bool)Session["ApplyAdvancedFilter"])
                {
                    // The IDs come from column "0" of the currently filtered and sorted view, so
                    // the class and grid filters narrow the set before the advanced filter runs.
                    // Each ID must parse as an int, or the whole call ends in the empty result.
                    List<SelectedFilter> Sf = (List<SelectedFilter>)Session["SelectedFilters"];
                    Plugins.TryGetValue(sessionID, out dmss);
                    List<int> PupilIds = dv.ToTable().AsEnumerable().Select(p => Int32.Parse(p.Field<string>("0"))).ToList();
                    bool hasChanged = true;
                    if (Session["PupilIDs"] != null)
                    {
                        List<int> PupilIdsOld = (List<int>)Session["PupilIDs"];
                        // The ID set counts as unchanged only when neither list has an element
                        // missing from the other. Except ignores order and duplicates, so [1,2,2]
                        // and [2,1] compare as equal.
                        if (PupilIds.Except(PupilIdsOld).Count() == 0 && PupilIdsOld.Except(PupilIds).Count() == 0)
                        {
                            hasChanged = false;
                        }
                    }
                    List<PupilInformation> allPupils = new List<PupilInformation>();
                    // The cached plugin result is reused only when the IDs are unchanged,
                    // AdvancedFilterChanged is false and a cached list exists. Otherwise the
                    // plugin is asked again with the selected filters and the AndOr flag. The new
                    // result and IDs are then stored and the flag is reset, so the next identical
                    // request skips the plugin.
                    if (!hasChanged && (bool)Session["AdvancedFilterChanged"] == false && Session["FilteredPupils"] != null)
                    {
                        allPupils = (List<PupilInformation>)Session["FilteredPupils"];
                    }
                    else
                    {
                        allPupils = dmss.Instance.GetFilteredStudentList(PupilIds, Sf, (bool)Session["AndOr"]);
                        // cache query results in session to speed up subclass navigation
                        Session["FilteredPupils"] = allPupils;
                        Session["PupilIDs"] = PupilIds;
                        Session["AdvancedFilterChanged"] = false;
                    }
                    // The advanced result becomes a fresh table, and the same row filter string is
                    // applied to it again. That only works if its columns carry the same numeric
                    // names "0" to "6" as the pupil table.
                    DataTable DT = WebsiteUtils.PupilListToDataTable(allPupils);
                    DataView dvPupils = DT.DefaultView;
                    dvPupils.RowFilter = str;
                    if (sortExpression.Count > 0)
                    {
                        dvPupils.Sort = sortExpression[sortExpression.Count - 1].ToString();
                    }
                    else
                    {
                        // Without a sort expression, the advanced list falls back to ascending
                        // column 1, which is the surname read below.
                        dvPupils.Sort = "[" + 1 + "] ASC";
                    }
                    // This uses the same paging bounds as described above, but counted against the
                    // advanced view rather than the cached one.
                    for (int i = start; i < Math.Min(start + max, dvPupils.Count); ++i)
                    {
                        SimsStudent stu = new SimsStudent();

                        stu.StudentID = (string)dvPupils[i]["0"].ToString();
                        stu.SurName = (string)dvPupils[i]["1"].ToString();
                        stu.ForeName = (string)dvPupils[i]["2"].ToString();
                        stu.AdmissionNumber = (string)dvPupils[i]["3"].ToString();
                        stu.RegistrationGroup = (string)dvPupils[i]["4"].ToString();
                        stu.YearGroup = (string)dvPupils[i]["5"].ToString();
                        stu.HouseGroup = (string)dvPupils[i]["6"].ToString();
                        // The full name joins surname and forename with a comma, e.g. "A, B".
                        stu.FullName = stu.SurName + ", " + stu.ForeName;
                        objStudent.Add(stu);
                    }
                    result.Add("Data", objStudent);
                    // Count is the total number of rows that pass the filter, not the page length,
                    // so the grid can size its pager.
                    result.Add("Count", dvPupils.Count);

                }
                else
                {
                    // Without the advanced filter, the page is cut directly from the filtered
                    // cached view.
                    for (int i = start; i < Math.Min(start + max, dv.Count); ++i)
                    {
                        SimsStudent stu = new SimsStudent();

                        stu.StudentID = (string)dv[i]["0"].ToString();
                        stu.SurName = (string)dv[i]["1"].ToString();
                        stu.ForeName = (string)dv[i]["2"].ToString();
                        stu.AdmissionNumber = (string)dv[i]["3"].ToString();
                        stu.RegistrationGroup = (string)dv[i]["4"].ToString();
                        stu.YearGroup = (string)dv[i]["5"].ToString();
                        stu.HouseGroup = (string)dv[i]["6"].ToString();
                        stu.FullName = stu.SurName + ", " + stu.ForeName;
                        objStudent.Add(stu);
                    }
                    result.Add("Data", objStudent);
                    result.Add("Count", dv.Count);
                }
                // end of bind local pupils

            }
            catch (Exception e)
            {
                // Any failure above, including missing session values or plugin errors, produces
                // an empty page with Count 0. Only the message is logged, and nothing is rethrown
                // to the client.
                result.Add("Data", new List<SimsStudent>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetStudents - " + e.Message);
            }
            //pass the result to the JSON-enabled Telerik Grid
            return result;

        }//end of GetStudents()

        /// <summary>
        /// Returns a page of staff: ID, surname, forename and title. A non-empty customParams is
        /// converted to an int and passed to the plugin's GetStaff overload, and the result
        /// replaces the session's cached staff table. A value that is not an integer throws into
        /// the empty result.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetStaff(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {

                string sessionID = Session.SessionID;

                string[] simsUserName = Session["SIMSUserName"].ToString().Split('\\');

                if (simsUserName.Length == 2)
                {
                    Impersonator temp = new Impersonator(simsUserName[1], simsUserName[0], Session["SIMSPassword"].ToString());
                }

                Application.Lock();
                //obtain a reference to the plugin interface instance
                ConcurrentDictionary<string, AvailablePlugin> Plugins = (ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"];
                //get Staff DataTable from the application
                ConcurrentDictionary<string, DataTable> dtTemps = (ConcurrentDictionary<string, DataTable>)Application["StaffTables"];
                Application.UnLock();

                DataTable dt;
                DataView dv;
                AvailablePlugin dmss = new AvailablePlugin();
                // Because of this branch, any non-empty customParams forces a fresh plugin call on
                // every request, even when a table is already cached.
                if (customParams.Length > 0)
                {
                    Plugins.TryGetValue(sessionID, out dmss);
                    dt = dmss.Instance.GetStaff(Convert.ToInt32(customParams));
                    Application.Lock();
                    dtTemps[sessionID] = dt;
                    Application.UnLock();
                }
                else
                {
                    // With an empty customParams the cached table is used; only the first call of
                    // the session loads it through the parameterless GetStaff.
                    if (dtTemps.TryGetValue(sessionID, out dt) == false)
                    {
                        Plugins.TryGetValue(sessionID, out dmss);
                        dt = dmss.Instance.GetStaff();
                        Application.Lock();
                        dtTemps[sessionID] = dt;
                        Application.UnLock();
                    }
                }

                List<OtherPerson> objPerson = new List<OtherPerson>();

                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                string str = "";
                // Unlike GetStudents, no trailing "AND " is trimmed here, because only the grid
                // filters add clauses and the loop adds no separator after the last filter.
                dv = dt.DefaultView;
                if (filterExpression.Count > 0)
                {
                    // Filters are prefix matches: SurName on column 1, ForeName on column 2 and
                    // Title on column 3; other field names add nothing. Example: SurName "Jo" and
                    // Title "Dr" give " ( [1] LIKE 'Jo%') AND  ( [3] LIKE 'Dr%') ".
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        switch (gridFilterExpression.FieldName)
                        {
                            case "SurName":
                                str += " ( [" + 1 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                                break;
                            case "ForeName":
                                str += " ( [" + 2 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "Title":
                                str += " ( [" + 3 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                        }

                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                }
                dv.RowFilter = str;

                // As with the pupils, only the last sort expression is applied, and the cached
                // view keeps its earlier Sort when none is sent.
                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                try
                {
                    // Demo mode renames only the first four columns, since staff rows read columns
                    // "0" to "3". Failures are ignored, as in GetStudents.
                    if ((bool)Session["DemoMode"])
                    {
                        dv.Table.Columns[0].ColumnName = "0";
                        dv.Table.Columns[1].ColumnName = "1";
                        dv.Table.Columns[2].ColumnName = "2";
                        dv.Table.Columns[3].ColumnName = "3";
                    }
                }
                catch (Exception ex)
                {
                }
                int max = maximumRows;
                int start = startRowIndex;
                // Each row in the page bounds becomes an OtherPerson built from the four numbered
                // columns; Count below is the filtered total.
                for (int i = start; i < Math.Min(start + max, dv.Count); ++i)
                {
                    OtherPerson stu = new OtherPerson();
                    stu.PersonID = dv[i]["0"].ToString();
                    stu.SurName = dv[i]["1"].ToString();
                    stu.ForeName = dv[i]["2"].ToString();
                    stu.Title = dv[i]["3"].ToString();
                    objPerson.Add(stu);
                }

                //at this point, our List is populated by the desired rows,
                //either retrieved from the database or only filtered
                //pass the result to the JSON-enabled Telerik Grid

                result.Add("Data", objPerson);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty OtherPerson list with Count 0, and the
                // message is logged.
                result.Add("Data", new List<OtherPerson>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetStaff - " + e.Message);
            }
            return result;


        }//end of GetStaff()

        /// <summary>
        /// Returns a page of contacts from the per-session cached table. customParams is not read,
        /// so once a table is cached for the session, every later call reuses it. Filtering, demo
        /// renaming and row mapping work as in GetStaff, with the same three filterable columns.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetContacts(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {

                string sessionID = Session.SessionID;

                string[] simsUserName = Session["SIMSUserName"].ToString().Split('\\');

                if (simsUserName.Length == 2)
                {
                    Impersonator temp = new Impersonator(simsUserName[1], simsUserName[0], Session["SIMSPassword"].ToString());
                }

                Application.Lock();
                //obtain a reference to the plugin interface instance
                ConcurrentDictionary<string, AvailablePlugin> Plugins = (ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"];
                //get Contacts DataTable from the application
                ConcurrentDictionary<string, DataTable> dtTemps = (ConcurrentDictionary<string, DataTable>)Application["ContactsTables"];
                Application.UnLock();

                DataTable dt;
                DataView dv;
                AvailablePlugin dmss = new AvailablePlugin();
                //if this DataTable doesn't exist in the Application, create it

                if (dtTemps.TryGetValue(sessionID, out dt) == false)
                {
                    // Only the first call of a session reaches the plugin's GetContacts; its table
                    // is stored under the session ID.
                    Plugins.TryGetValue(sessionID, out dmss);
                    dt = dmss.Instance.GetContacts();
                    //store this DataTable in the Application instance
                    Application.Lock();
                    dtTemps[sessionID] = dt;
                    Application.UnLock();
                }

                List<OtherPerson> objPerson = new List<OtherPerson>();
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                string str = "";

                // The view belongs to the cached contacts table, so its RowFilter and Sort carry
                // over between calls on this session.
                dv = dt.DefaultView;
                if (filterExpression.Count > 0)
                {
                    // Prefix matches on columns 1, 2 and 3 for SurName, ForeName and Title, joined
                    // by " AND ", exactly as in GetStaff.
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        switch (gridFilterExpression.FieldName)
                        {
                            case "SurName":
                                str += " ( [" + 1 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                                break;
                            case "ForeName":
                                str += " ( [" + 2 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "Title":
                                str += " ( [" + 3 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                        }

                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                }
                dv.RowFilter = str;

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                try
                {
                    // Renames the first four columns to "0" to "3" in demo mode; errors, including
                    // a missing DemoMode value, are ignored.
                    if ((bool)Session["DemoMode"])
                    {
                        dv.Table.Columns[0].ColumnName = "0";
                        dv.Table.Columns[1].ColumnName = "1";
                        dv.Table.Columns[2].ColumnName = "2";
                        dv.Table.Columns[3].ColumnName = "3";
                    }
                }
                catch (Exception ex)
                {
                }
                int max = maximumRows;
                int start = startRowIndex;
                // Copies the requested slice of the filtered view; a start past the filtered count
                // gives an empty Data list.
                for (int i = start; i < Math.Min(start + max, dv.Count); ++i)
                {
                    OtherPerson stu = new OtherPerson();
                    stu.PersonID = dv[i]["0"].ToString();
                    stu.SurName = dv[i]["1"].ToString();
                    stu.ForeName = dv[i]["2"].ToString();
                    stu.Title = dv[i]["3"].ToString();
                    objPerson.Add(stu);
                }

                result.Add("Data", objPerson);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty list with Count 0, and the message is
                // logged.
                result.Add("Data", new List<OtherPerson>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetContacts - " + e.Message);
            }
            return result;


        }//end of GetContacts()


        /// <summary>
        /// Returns a page of agents from the per-session cached table. It works the same way as
        /// GetContacts, but uses the "AgentsTables" cache and the plugin's GetAgents. customParams
        /// is ignored.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetAgents(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                string sessionID = Session.SessionID;
 
                string[] simsUserName = Session["SIMSUserName"].ToString().Split('\\');

                if (simsUserName.Length == 2)
                {
                    Impersonator temp = new Impersonator(simsUserName[1], simsUserName[0], Session["SIMSPassword"].ToString());
                }

                Application.Lock();
                //obtain a reference to the plugin interface instance
                ConcurrentDictionary<string, AvailablePlugin> Plugins = (ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"];
                //get Agents DataTable from the application
                ConcurrentDictionary<string, DataTable> dtTemps = (ConcurrentDictionary<string, DataTable>)Application["AgentsTables"];
                Application.UnLock();

                DataTable dt;
                DataView dv;
                AvailablePlugin dmss = new AvailablePlugin();
                //if this DataTable doesn't exist in the Application, create it

                if (dtTemps.TryGetValue(sessionID, out dt) == false)
                {
                    // On the first call of a session the plugin's GetAgents fills the cache; later
                    // calls reuse that table unchanged.
                    Plugins.TryGetValue(sessionID, out dmss);
                    dt = dmss.Instance.GetAgents();
                    //store this DataTable in the Application instance
                    Application.Lock();
                    dtTemps[sessionID] = dt;
                    Application.UnLock();
                }

                List<OtherPerson> objPerson = new List<OtherPerson>();
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                string str = "";

                // The agents view is shared through the cached table, so it keeps its filter and
                // sort between calls.
                dv = dt.DefaultView;
                if (filterExpression.Count > 0)
                {
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        switch (gridFilterExpression.FieldName)
                        {
                            case "SurName":
                                str += " ( [" + 1 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                                break;
                            case "ForeName":
                                str += " ( [" + 2 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "Title":
                                str += " ( [" + 3 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                        }

                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                }
                dv.RowFilter = str;

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                try
                {
                    // Demo mode renames the first four columns so the numbered reads below find
                    // them.
                    if ((bool)Session["DemoMode"])
                    {
                        dv.Table.Columns[0].ColumnName = "0";
                        dv.Table.Columns[1].ColumnName = "1";
                        dv.Table.Columns[2].ColumnName = "2";
                        dv.Table.Columns[3].ColumnName = "3";
                    }
                }
                catch (Exception ex)
                {
                }
                int max = maximumRows;
                int start = startRowIndex;
                // Copies the page of agents as OtherPerson objects, with the same four numbered
                // columns as staff and contacts.
                for (int i = start; i < Math.Min(start + max, dv.Count); ++i)
                {
                    OtherPerson stu = new OtherPerson();
                    stu.PersonID = dv[i]["0"].ToString();
                    stu.SurName = dv[i]["1"].ToString();
                    stu.ForeName = dv[i]["2"].ToString();
                    stu.Title = dv[i]["3"].ToString();
                    objPerson.Add(stu);
                }

                result.Add("Data", objPerson);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty list with Count 0, and the message is
                // logged.
                result.Add("Data", new List<OtherPerson>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetAgents - " + e.Message);
            }
            return result;


        }//end of GetAgents()

        /// <summary>
        /// Returns a page of batches for the session's user and database name. The data is queried
        /// from SQL again on every call, with no caching.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetBatches(int startRowIndex, int maximumRows,
         List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                // A missing SIMSUserName or SIMSDBFriendlyName session value throws here. A
                // database error is caught inside LoadBatches, which then returns an empty table,
                // so the grid shows no rows.
                DataView dv = LoadBatches(Context.Session["SIMSUserName"].ToString(), Context.Session["SIMSDBFriendlyName"].ToString()).DefaultView;


                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    string str = "";
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        // The grid's field name itself is used as the column name, with a contains
                        // match. For example, Summary "inv" gives "(Summary LIKE '%inv%')". A
                        // field name that is not a column of the query makes RowFilter throw,
                        // which gives the empty result.
                        str += "(" + gridFilterExpression.FieldName + " LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                    dv.RowFilter = str;
                }

                if (sortExpression.Count > 0)
                {
                    // Only the last sort expression is applied. The query already returns rows
                    // newest ActionDate first, so that order holds when no sort is sent.
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                List<BatchInfo> objBatches = new List<BatchInfo>();

                // The loop uses the same paging bounds as the person lists, applied to the
                // filtered batch view.
                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, dv.Count); ++i)
                {
                    BatchInfo batch = new BatchInfo();
                    batch.BatchID = (string)dv[i]["ID"].ToString();
                    batch.Summary = (string)dv[i]["Summary"].ToString();
                    batch.Notes = (string)dv[i]["Notes"].ToString();

                    try
                    {
                        // The date is shown in its default string form; if the read fails, the
                        // field becomes an empty string.
                        batch.ActionDate = (string)dv[i]["ActionDate"].ToString();
                    }
                    catch
                    {
                        batch.ActionDate = "";
                    }
                    batch.UserName = (string)dv[i]["UserName"].ToString();
                    string type = "";
                    try
                    {
                        // PersonType is stored as an int and shown as the enum member name. A null
                        // value fails the cast, and the text is left empty.
                        type = ((SimsBridgeInterface.PersonType)((int)dv[i]["PersonType"])).ToString();
                    }
                    catch
                    { }
                    batch.PersonType = type;
                    // BarcodeBatchID starts empty and is only filled for barcode batches further
                    // down.
                    batch.BarcodeBatchID = "";
                    string mode = "";
                    try
                    {


                        // Maps the stored mode to a display label. Barcode mode also copies the
                        // BatchID column into BarcodeBatchID. Unknown or unreadable modes leave
                        // the label empty.
                        switch ((int)dv[i]["Mode"])
                        {
                            case (int)ScanToSIMSEnums.FilingMode.CoverSheet:
                                mode = "Cover Sheet";
                                break;
                            case (int)ScanToSIMSEnums.FilingMode.Embedded:
                                mode = "Embedded";
                                break;
                            case (int)ScanToSIMSEnums.FilingMode.Barcode:
                                mode = "Barcode";
                                batch.BarcodeBatchID = (string)dv[i]["BatchID"].ToString();
                                break;
                        }
                    }
                    catch { }
                    batch.Mode = mode;
                    objBatches.Add(batch);
                }

                result.Add("Data", objBatches);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty BatchInfo list with Count 0, and the message
                // is logged.
                result.Add("Data", new List<BatchInfo>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetBatches - " + e.Message);
            }
            return result;
        }//end of GetBatches()

        /// <summary>
        /// Reads the open batches. A batch qualifies if it has at least one device ticket with no
        /// Completed value, or if it is in cover sheet or barcode mode with no Jobs row. UNION
        /// removes duplicate IDs, so a batch that meets both rules joins only once. Batches with
        /// IsDeleted 1 are excluded, and a null IsDeleted counts as not deleted.
        /// </summary>
        private DataTable LoadBatches(string userName, string dbFriendlyName)
        {
            try
            {
                //connect to the database  
                using (SqlConnection cn = new SqlConnection(Application["connectionString"].ToString()))
                {

                    // The two mode numbers come from the FilingMode enum and are written into the
                    // SQL text. The user and database name are passed as parameters.
                    SqlCommand dataCommand =
                        new SqlCommand("SELECT * FROM Batches INNER JOIN (SELECT BatchID FROM DeviceTickets " +
                                        " WHERE DeviceTickets.Completed IS NULL GROUP BY BatchID " +
                                        " UNION " +
                                        " SELECT batchid FROM Batches " +
                                        " WHERE batchid NOT IN(SELECT batchid FROM Jobs) AND (mode=" + (int)ScanToSIMSEnums.FilingMode.CoverSheet + " OR mode=" + (int)ScanToSIMSEnums.FilingMode.Barcode + ")) as temp " +
                                        " ON temp.batchid=Batches.BatchID WHERE (IsDeleted <> 1 OR IsDeleted IS NULL) " +
                                        " AND Batches.UserName=@UserName AND Batches.SIMSDBFriendlyName=@SIMSDBFriendlyName " +
                                        " ORDER BY ActionDate DESC")
                    {
                        Connection = cn
                    };
                    // The user and database name scope the batches to the signed-in user on the
                    // current database.
                    dataCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName; ;
                    dataCommand.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = dbFriendlyName; ;

                    using (SqlDataAdapter adap = new SqlDataAdapter(dataCommand))
                    {
                        DataTable dt = new DataTable();
                        // The connection is never opened explicitly; Fill opens it for the query
                        // and closes it again afterwards.
                        adap.Fill(dt);
                        return dt;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are logged and turned into an empty table, so the caller pages over zero
                // rows instead of failing.
                WebsiteUtils.ErrorLog("SupplyGridData:LoadBatches - " + e.Message);
                return new DataTable();
            }

        }//end of LoadBatches()
        /// <summary>
        /// Returns a page of job records for the session's user and database from the audit-trail
        /// procedure, queried again on every call. Filtering and sorting work as in GetBatches.
        /// Each row also carries its status, its person name and a mode label that includes Direct
        /// Upload.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetJobLogs(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                // Missing session values throw here into the empty result, while database errors
                // become an empty table inside LoadJobLogs.
                DataView dv = LoadJobLogs(Context.Session["SIMSUserName"].ToString(), Context.Session["SIMSDBFriendlyName"].ToString()).DefaultView;


                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    string str = "";
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        // Contains matches on the grid's own field names, joined by " AND ", as in
                        // GetBatches.
                        str += "(" + gridFilterExpression.FieldName + " LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                    dv.RowFilter = str;
                }

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                List<JobLog> objJobLogs = new List<JobLog>();

                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, dv.Count); ++i)
                {
                    JobLog jobLog = new JobLog();
                    // ID, Summary and Notes are read without a guard, so a result set lacking any
                    // of these columns fails the whole call into the empty result.
                    jobLog.JobID = (string)dv[i]["ID"].ToString();
                    jobLog.Summary = (string)dv[i]["Summary"].ToString();
                    jobLog.Notes = (string)dv[i]["Notes"].ToString();

                    try
                    {
                        jobLog.ActionDate = (string)dv[i]["ActionDate"].ToString();
                    }
                    catch
                    {
                        jobLog.ActionDate = "";
                    }

                    jobLog.UserName = (string)dv[i]["UserName"].ToString();

                    // The status text is taken as stored, through its string form.
                    jobLog.JobStatus = (string)dv[i]["Status"].ToString();
                    string type = "";
                    try
                    {
                        type = ((SimsBridgeInterface.PersonType)((int)dv[i]["PersonType"])).ToString();
                    }
                    catch
                    { }
                    jobLog.PersonType = type;
                    string mode = "";
                    try
                    {
                        // The same mode mapping as for batches, plus the Direct value shown as
                        // "Direct Upload". An unreadable mode leaves the label empty.
                        switch ((int)dv[i]["Mode"])
                        {
                            case (int)ScanToSIMSEnums.FilingMode.CoverSheet:
                                mode = "Cover Sheet";
                                break;
                            case (int)ScanToSIMSEnums.FilingMode.Embedded:
                                mode = "Embedded";
                                break;
                            case (int)ScanToSIMSEnums.FilingMode.Barcode:
                                mode = "Barcode";
                                break;
                            case (int)ScanToSIMSEnums.FilingMode.Direct:
                                mode = "Direct Upload";
                                break;
                        }
                    }
                    catch { }
                    jobLog.Mode = mode;
                    jobLog.PersonName = (string)dv[i]["Name"].ToString();
                    objJobLogs.Add(jobLog);
                }

                result.Add("Data", objJobLogs);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure Count is 0 and the message is logged.
                result.Add("Data", new List<JobLog>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetJobLogs - " + e.Message);
            }
            return result;
        }//end of GetJobLogs()

        private DataTable LoadJobLogs(string userName, string dbFriendlyName)
        {
            try
            {
                //connect to the database  
                using (SqlConnection cn = new SqlConnection(Application["connectionString"].ToString()))
                {

                    // CommandType is StoredProcedure, so CommandText is taken as the procedure
                    // name, not as a query.
                    SqlCommand dataCommand = new SqlCommand()
                    {
                        CommandText = "SP_AuditTrail",
                        Connection = cn,
                        CommandType = CommandType.StoredProcedure                        
                    };

                   
                    
                    // Both values are sent as NVarChar parameters of the procedure.
                    dataCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName; ;
                    dataCommand.Parameters.Add("@DBName", SqlDbType.NVarChar).Value = dbFriendlyName; ;

                    using (SqlDataAdapter adap = new SqlDataAdapter(dataCommand))
                    {
                        DataTable dt = new DataTable();
                        adap.Fill(dt);
                        // Fill opens and closes the connection around the procedure call.
                        return dt;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are logged and give an empty table.
                WebsiteUtils.ErrorLog("SupplyGridData:LoadJobLogs - " + e.Message);
                return new DataTable();
            }

        }//end of LoadJobLogs()

        /// <summary>
        /// Returns a page of Windows event log entries written by two fixed event sources, merged
        /// and ordered newest first. It reads no session state. The sort, filter and customParams
        /// arguments are not applied, and Count is the total number of matching entries.
        /// </summary>
        [WebMethod]
        public Dictionary<string, object> GetEventLogs(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {
                // Collects entries from both sources before sorting, so paging works over the
                // merged list.
                List<EventLogRecord> evtList = new List<EventLogRecord>();
                string str = "Document Management Server Assistant for SIMS";
                // Setting Source lets the EventLog find the log that the source is registered to.
                // Entries then lists every entry in that log, so the Source check below is needed
                // to keep only this source's entries.
                EventLog eventLog = new EventLog();
                eventLog.Source = str;
                foreach (EventLogEntry Event in eventLog.Entries)
                {
                    // The check is an exact, case-sensitive string comparison against the current
                    // source name.
                    if (Event.Source.Equals(str))
                    {
                        evtList.Add(new EventLogRecord()
                        {
                            Description = Event.Message,
                            DateTime = Event.TimeGenerated.ToString(),
                            EventID = Event.Index,
                            eventtime = Event.TimeGenerated
                        });
                    }
                }
                // The same EventLog object is given the second source and read the same way,
                // adding its entries to the one list.
                str = "DRADANOR for SIMS Process Service";
                eventLog.Source = str;

                foreach (EventLogEntry Event in eventLog.Entries)
                {
                    if (Event.Source.Equals(str))
                    {
                        evtList.Add(new EventLogRecord()
                        {
                            Description = Event.Message,
                            DateTime = Event.TimeGenerated.ToString(),
                            EventID = Event.Index,
                            eventtime = Event.TimeGenerated
                        });
                    }

                }

                // The comparison is of y to x, so later TimeGenerated values come first. For
                // example, an entry from 10:05 comes before one from 09:30.
                evtList.Sort(delegate(EventLogRecord x, EventLogRecord y)
                {
                    return DateTime.Compare(y.eventtime, x.eventtime);
                });

                List<EventLogRecord> TempList = new List<EventLogRecord>();
                // Uses the same paging bounds as the other grids, applied to the sorted in-memory
                // list.
                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, evtList.Count); ++i)
                {
                    EventLogRecord record = new EventLogRecord();
                    record = evtList[i];
                    TempList.Add(record);
                }
                 

                result.Add("Data", TempList);
                // Count is the size of the merged list, not of the page.
                result.Add("Count", evtList.Count);
            }
            catch (Exception e)
            {
                // On any failure Count is 0 and the message is logged.
                result.Add("Data", new List<JobLog>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetEventLogs - " + e.Message);
            }
            return result;
        }//end of GetEventLogs()




        /// <summary>
        /// Returns a page of delete actions for the session's user and database, queried again on
        /// every call. Filtering and sorting work as in GetBatches, and every row gets the fixed
        /// action text "Deleted".
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetDeleteActionLog(int startRowIndex, int maximumRows,
            List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                // Missing session values throw into the empty result, while database errors become
                // an empty table inside the loader.
                DataView dv = LoadDeleteActionLog(Context.Session["SIMSUserName"].ToString(), Context.Session["SIMSDBFriendlyName"].ToString()).DefaultView;
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    string str = "";
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        // Contains matches on the grid's field names, joined by " AND ".
                        str += "(" + gridFilterExpression.FieldName + " LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                    dv.RowFilter = str;
                }

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                List<ActionLog> objList = new List<ActionLog>();

                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, dv.Count); ++i)
                {
                    ActionLog deleteLog = new ActionLog();

                    deleteLog.Summary = (string)dv[i]["Summary"].ToString();
                    deleteLog.Notes = (string)dv[i]["Notes"].ToString();

                    try
                    {
                        // ActionDate is cast straight to DateTime. A null date fails the cast, and
                        // the field keeps its default.
                        deleteLog.ActionDate = (DateTime)dv[i]["ActionDate"];
                    }
                    catch
                    {
                    }

                    deleteLog.UserName = (string)dv[i]["UserName"].ToString();
                    string type = "";
                    try
                    {
                        type = ((SimsBridgeInterface.PersonType)((int)dv[i]["PersonType"])).ToString();
                    }
                    catch
                    { }
                    deleteLog.PersonTypeDescription = type;
                    // The loader only returns delete actions, so the label is constant.
                    deleteLog.Action = "Deleted";
                    deleteLog.PersonName = (string)dv[i]["PersonName"].ToString();
                    deleteLog.DocumentName = (string)dv[i]["DocumentName"].ToString();

                    objList.Add(deleteLog);
                }

                result.Add("Data", objList);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty ActionLog list with Count 0, and the message
                // is logged.
                result.Add("Data", new List<ActionLog>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetDeleteActionLog - " + e.Message);
            }
            return result;


        }//end of GetDeleteActionLog()

        /// <summary>
        /// Selects the ActionLog rows whose ActionType equals the Delete enum value, for this user
        /// and database, newest first.
        /// </summary>
        private DataTable LoadDeleteActionLog(string userName, string dbFriendlyName)
        {
            try
            {
                //connect to the database  
                using (SqlConnection cn = new SqlConnection(Application["connectionString"].ToString()))
                {

                    // The Delete value is written into the SQL as a number, while the user and
                    // database name are parameters.
                    SqlCommand dataCommand = new SqlCommand() { CommandText = "SELECT * FROM ActionLog WHERE ActionType=" + (int)ScanToSIMSEnums.ActionType.Delete + " AND UserName=@UserName AND SIMSDBFriendlyName=@SIMSDBFriendlyName ORDER BY ActionDate DESC", Connection = cn };
                    dataCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName; ;
                    dataCommand.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = dbFriendlyName; ;

                    using (SqlDataAdapter adap = new SqlDataAdapter(dataCommand))
                    {
                        DataTable dt = new DataTable();
                        adap.Fill(dt);
                        return dt;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are logged and give an empty table.
                WebsiteUtils.ErrorLog("SupplyGridData:LoadDeleteActionLog - " + e.Message);
                return new DataTable();
            }

        }//end of LoadDeleteActionLog()

        /// <summary>
        /// Returns a page of import and export records for the session's user and database, queried
        /// again on every call, with filtering and sorting as in GetBatches. Each row shows a type
        /// description, a result text, the process date, the person type and person name, and the
        /// document name.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetImportExportLog(int startRowIndex, int maximumRows,
          List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                // Missing session values throw into the empty result, while database errors become
                // an empty table inside the loader.
                DataView dv = LoadImportExportLog(Context.Session["SIMSUserName"].ToString(), Context.Session["SIMSDBFriendlyName"].ToString()).DefaultView;
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    string str = "";
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        str += "(" + gridFilterExpression.FieldName + " LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                    dv.RowFilter = str;
                }

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                List<ImportExportLogs> objList = new List<ImportExportLogs>();

                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, dv.Count); ++i)
                {
                    ImportExportLogs record = new ImportExportLogs();

                    // Type is read outside any inner guard, so a null or non-int Type fails the
                    // whole call into the empty result.
                    record.Type = (int)dv[i]["Type"];
                    string type = "";
                    try
                    {
                        // Export and Import rows show the run-level result (aliased Result2),
                        // while bulk imports show the per-document detail result. The description
                        // text comes from the enum's description helper.
                        switch ((ScanToSIMSEnums.ImportExportType)record.Type)
                        {
                            case ScanToSIMSEnums.ImportExportType.Export:
                                type = DRADANOR.Common.Utils.ToDescription(ScanToSIMSEnums.ImportExportType.Export);
                                record.Result = (string)dv[i]["Result2"].ToString();
                                break;
                            case ScanToSIMSEnums.ImportExportType.Import:
                                type = DRADANOR.Common.Utils.ToDescription(ScanToSIMSEnums.ImportExportType.Import);
                                record.Result = (string)dv[i]["Result2"].ToString();
                                break;

                            case ScanToSIMSEnums.ImportExportType.BulkImport:
                                type = DRADANOR.Common.Utils.ToDescription(ScanToSIMSEnums.ImportExportType.BulkImport);
                                record.Result = (string)dv[i]["Result"].ToString();
                                break;
                        }
                        // A result of exactly "OK" is shown as "Successful". Any exception in this
                        // block is ignored, and the type description keeps whatever the switch had
                        // set.
                        if (record.Result.Equals("OK"))
                        {
                            record.Result = "Successful";
                        }
                    }
                    catch
                    {
                    }
                    record.TypeDescription = type;

                    try
                    {
                        // A null ProcessDate fails the cast, and the field keeps its default.
                        record.ProcessDate = (DateTime)dv[i]["ProcessDate"];
                    }
                    catch
                    {
                    }

                    record.UserName = (string)dv[i]["UserName"].ToString();
                    string temp = "";
                    try
                    {
                        temp = ((SimsBridgeInterface.PersonType)((int)dv[i]["PersonType"])).ToString();
                    }
                    catch
                    { }
                    record.PersonTypeDescription = temp;

                    // PersonName comes from the left join, so a detail with no matching person
                    // gives an empty string.
                    record.PersonName = (string)dv[i]["PersonName"].ToString();
                    record.DocumentName = (string)dv[i]["DocumentName"].ToString();

                    objList.Add(record);
                }

                result.Add("Data", objList);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty list with Count 0, and the message is
                // logged.
                result.Add("Data", new List<ImportExportLogs>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetImportExportLog - " + e.Message);
            }
            return result;


        }//end of GetImportExportLog()

        /// <summary>
        /// Joins each import/export run to its per-document details, and left-joins People on
        /// person ID and the same database name. Details without a matching person still appear.
        /// The rows are those for the session's user and database, newest ProcessDate first.
        /// </summary>
        private DataTable LoadImportExportLog(string userName, string dbFriendlyName)
        {
            try
            {
                //connect to the database  
                using (SqlConnection cn = new SqlConnection(Application["connectionString"].ToString()))
                {

                    // ImportExport is aliased Type, and the run-level Result is aliased Result2 so
                    // it does not clash with the detail-level Result column.
                    SqlCommand dataCommand = new SqlCommand() { CommandText = "SELECT ImportExport as Type,ProcessDate,PersonID,DocumentName,DocumentType,DocumentStatus,DocumentID,UserName,person_name as PersonName,ImportExportDetails.Result " +
                       " ,ImportExports.Result as Result2 FROM ImportExports INNER JOIN ImportExportDetails ON ImportExports.ID=ImportExportDetails.ImportExportID " +
                       " LEFT JOIN People ON People.person_id=ImportExportDetails.PersonID AND People.SIMSDBFriendlyName=@SIMSDBFriendlyName " +
                       " WHERE UserName=@UserName AND ImportExports.SIMSDBFriendlyName=@SIMSDBFriendlyName " +
                       " ORDER BY ProcessDate DESC",
                        Connection = cn };
                    dataCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName; ;
                    dataCommand.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = dbFriendlyName; ;

                    using (SqlDataAdapter adap = new SqlDataAdapter(dataCommand))
                    {
                        DataTable dt = new DataTable();
                        adap.Fill(dt);
                        return dt;
                    }

                }
            }
            catch (Exception e)
            {
                // Errors are logged and give an empty table.
                WebsiteUtils.ErrorLog("SupplyGridData:LoadImportExportLog - " + e.Message);
                return new DataTable();
            }

        }//end of LoadImportExportLog()

        /// <summary>
        /// Returns a page of the user's search history for the session database, queried again on
        /// every call, with filtering and sorting as in GetBatches. Each row gives the date, user,
        /// person type name and search text.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetSearchHistory(int startRowIndex, int maximumRows,
       List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {


                // Missing session values throw into the empty result, while database errors become
                // an empty table inside the loader.
                DataView dv = LoadSearchHistory(Context.Session["SIMSUserName"].ToString(), Context.Session["SIMSDBFriendlyName"].ToString()).DefaultView;
                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    string str = "";
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        str += "(" + gridFilterExpression.FieldName + " LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')";
                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                    dv.RowFilter = str;
                }

                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                List<SearchHistory> objList = new List<SearchHistory>();

                for (int i = startRowIndex; i < Math.Min(startRowIndex + maximumRows, dv.Count); ++i)
                {
                    SearchHistory record = new SearchHistory();

                    try
                    {
                        // A null ActionDate fails the cast, and the field keeps its default.
                        record.ActionDate = (DateTime)dv[i]["ActionDate"];
                    }
                    catch
                    {
                    }

                    record.UserName = (string)dv[i]["UserName"].ToString();
                    string temp = "";
                    try
                    {
                        temp = ((SimsBridgeInterface.PersonType)((int)dv[i]["PersonType"])).ToString();
                    }
                    catch
                    { }
                    record.PersonTypeDescription = temp;

                    // The search text is copied as stored, through its string form.
                    record.SearchText = (string)dv[i]["SearchText"].ToString();
                    objList.Add(record);
                }

                result.Add("Data", objList);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure Count is 0 and the message is logged.
                result.Add("Data", new List<ActionLog>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetSearchHistory - " + e.Message);
            }
            return result;


        }//end of GetSearchHistory()

        /// <summary>
        /// Selects every SearchHistory row for this user and database, newest ActionDate first;
        /// errors give an empty table.
        /// </summary>
        private DataTable LoadSearchHistory(string userName, string dbFriendlyName)
        {
            try
            {
                //connect to the database  
                using (SqlConnection cn = new SqlConnection(Application["connectionString"].ToString()))
                {

                    // The user and database name are parameters, while the ordering is fixed in
                    // the SQL.
                    SqlCommand dataCommand = new SqlCommand()
                    {
                        CommandText =
                        "SELECT * FROM SearchHistory WHERE UserName=@UserName AND SIMSDBFriendlyName=@SIMSDBFriendlyName ORDER BY ActionDate DESC",
                        Connection = cn
                    };
                    dataCommand.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName; ;
                    dataCommand.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = dbFriendlyName; ;

                    using (SqlDataAdapter adap = new SqlDataAdapter(dataCommand))
                    {
                        DataTable dt = new DataTable();
                        adap.Fill(dt);
                        return dt;
                    }

                }
            }
            catch (Exception e)
            {
                WebsiteUtils.ErrorLog("SupplyGridData:LoadSearchHistory - " + e.Message);
                return new DataTable();
            }

        }//end of LoadSearchHistory()

        /// <summary>
        /// Returns a page of pre-admission students. They are fetched from the plugin on every
        /// call, with no session cache, and the plugin's table is filtered directly through its
        /// DefaultView.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Dictionary<string, object> GetPreAdmissionStudents(int startRowIndex, int maximumRows,
        List<GridSortExpression> sortExpression, List<GridFilterExpression> filterExpression, string customParams)
        {

            Dictionary<string, object> result = new Dictionary<string, object>();
            try
            {

                string sessionID = Session.SessionID;

                string[] simsUserName = Session["SIMSUserName"].ToString().Split('\\');

                if (simsUserName.Length == 2)
                {
                    Impersonator temp = new Impersonator(simsUserName[1], simsUserName[0], Session["SIMSPassword"].ToString());
                }

                Application.Lock();
                //obtain a reference to the plugin interface instance
                ConcurrentDictionary<string, AvailablePlugin> Plugins = (ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"];
                Application.UnLock();


                DataView dv;
                AvailablePlugin dmss = new AvailablePlugin();
                List<PreAdmissionStudent> objStudent = new List<PreAdmissionStudent>();

                string str = "";

                // These defaults are used when customParams is empty; they are passed to the
                // plugin unchanged.
                int periodIndex = -1;	//inclusive
                int schoolFlag = -1;
                int archiveFlag = -2;
                int unclassifiedOption = -1; //(None)

                string firstNameOrder = "*";
                // A non-empty customParams holds five ';'-separated values: archive flag, period
                // index, school flag, first-name order and unclassified option. For example,
                // "0;2;1;A;3" sets archiveFlag 0, periodIndex 2, schoolFlag 1, firstNameOrder "A"
                // and unclassifiedOption 3. Fewer parts, or a non-integer in an int position,
                // throws into the empty result.
                if (customParams.Length > 0)
                {
                    string[] tmpSplit = customParams.Split(';');
                    archiveFlag = int.Parse(tmpSplit[0]);
                    periodIndex = int.Parse(tmpSplit[1]);
                    schoolFlag = int.Parse(tmpSplit[2]);
                    firstNameOrder = tmpSplit[3];
                    unclassifiedOption = int.Parse(tmpSplit[4]);
                }

                // No student table is cached here; only the plugin is looked up by session ID.
                Plugins.TryGetValue(sessionID, out dmss);

                // The first two arguments are empty strings and the last is false. All other
                // arguments come from the parsed or default values above.
                dv = dmss.Instance.GetPreAdmissionStudents("", "", periodIndex, schoolFlag, archiveFlag,
                                        firstNameOrder, unclassifiedOption, false).DefaultView;

                //get all filtering expressions from the filterExpression list
                //the filter parameter name will differ depending on the type
                //of the bound field
                if (filterExpression.Count > 0)
                {
                    // FullName keeps the prefix match on surname or forename, while the other
                    // fields use contains matches with % on both sides. For example, IntakeGroup
                    // "09" gives " ( [3] LIKE '%09%') ". Columns 3 to 7 follow the row mapping
                    // below.
                    int i = 1;
                    foreach (GridFilterExpression gridFilterExpression in filterExpression)
                    {
                        switch (gridFilterExpression.FieldName)
                        {
                            case "FullName":
                                str += " (( [" + 1 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') OR ([" + 2 + "] LIKE '" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%')) ";
                                break;
                            case "IntakeGroup":
                                str += " ( [" + 3 + "] LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "AdmissionGroup":
                                str += " ( [" + 4 + "] LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "HouseGroup":
                                str += " ( [" + 6 + "] LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "DoB":
                                str += " ( [" + 5 + "] LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                            case "ApplicationStatus":
                                str += " ( [" + 7 + "] LIKE '%" + EscapeFilterValue(gridFilterExpression.FieldValue) + "%') ";
                                break;
                        }

                        if (i < filterExpression.Count)
                        {
                            str += " AND ";
                        }
                        i++;
                    }
                }

                // Drops a trailing "AND " before the filter is applied, as in GetStudents.
                if (str.EndsWith("AND ", StringComparison.OrdinalIgnoreCase))
                {
                    str = str.Remove(str.Length - 4);
                }

                // An empty filter string leaves every returned row visible.
                dv.RowFilter = str;

                // Only the last sort expression is applied. Since the table is fetched fresh on
                // every call, no earlier sort carries over.
                if (sortExpression.Count > 0)
                {
                    dv.Sort = sortExpression[sortExpression.Count - 1].ToString();
                }

                int max = maximumRows;
                int start = startRowIndex;
                // Eight columns, "0" to "7", are read. No demo-mode renaming happens here, so the
                // plugin's table must already use these names, or the reads throw into the empty
                // result.
                for (int i = start; i < Math.Min(start + max, dv.Count); ++i)
                {
                    PreAdmissionStudent stu = new PreAdmissionStudent();

                    stu.StudentID = (string)dv[i]["0"].ToString();
                    stu.SurName = (string)dv[i]["1"].ToString();
                    stu.ForeName = (string)dv[i]["2"].ToString();
                    stu.IntakeGroup = (string)dv[i]["3"].ToString();
                    stu.AdmissionGroup = (string)dv[i]["4"].ToString();
                    stu.DoB = (string)dv[i]["5"].ToString();
                    stu.HouseGroup = (string)dv[i]["6"].ToString();
                    stu.ApplicationStatus = (string)dv[i]["7"].ToString();
                    // The full name joins surname and forename with a comma, as for pupils.
                    stu.FullName = stu.SurName + ", " + stu.ForeName;
                    objStudent.Add(stu);
                }

                //at this point, our List is populated by the desired rows,
                //either retrieved from the database or only filtered
                //pass the result to the JSON-enabled Telerik Grid
                result.Add("Data", objStudent);
                result.Add("Count", dv.Count);
            }
            catch (Exception e)
            {
                // On any failure the page is an empty list with Count 0, and the message is
                // logged.
                result.Add("Data", new List<PreAdmissionStudent>());
                result.Add("Count", 0);
                WebsiteUtils.ErrorLog("SupplyGridData:GetPreAdmissionStudents - " + e.Message);
            }
            return result;

        }//end of GetPreAdmissionStudents()



    }
}
