/*
 * Holds the web application's lifecycle handlers and a set of static helpers for device web
 * services. Application_Start fills application state with display strings, caches keyed by
 * session id, the connection string and settings that SetDefaults reads from the Params table,
 * then tries to initialise a bridge plugin with credentials from the same database. Session_Start
 * and Session_End both run ResetSessionData, and Session_End also drops the ending session's
 * entries from the shared caches. The static helpers build a licensed web service proxy for a
 * device host, and copy or edit nested trees of the device's description and setting document
 * types.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using ScanToSimsServer.SharpMFPCoreWS;
using DRADANOR.Common;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Concurrent; 

using GenericPluginMasterInterfaceNamespace;
using GenericPluginMasterInterfaceNamespace.Types;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using System.Net.Security;
using System.Net;
using System.Reflection;
using System.Collections.Generic;

namespace ScanToSimsServer
{
    /// <summary>
    /// Settings live in the Application and Session collections under string keys, so a key renamed
    /// here is not caught at compile time by code that reads it.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// Sent as the license key in the security SOAP header of each proxy that CreateWS builds;
        /// it is a public static, so assigning it changes the key for every proxy created after
        /// that.
        /// </summary>
        public static string OSA_LICENSE_KEY = "OSA_LICENSE_KEY_PLACEHOLDER";

        public static AvailablePlugin plug; 
         public static string g_WSDLGeneric = "1.0.0.23";

        /// <summary>
        /// Runs once per application domain before the first request is served. The order matters:
        /// the connection string is read and stored before SetDefaults and the plugin setup,
        /// because both query the database with it.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            Application["Title"] = "Document Management Server Assistant for SIMS";
            Application["TabText"] = "Document Management Server Assistant for SIMS";
            // The end year comes from the clock at startup, so it stays fixed until the
            // application restarts.
            Application["Footer"] = "Copyright © Northwind Imaging Co 2015 - " + DateTime.Now.Year.ToString();

            try
            {
                // The version shown is the executing assembly's version, formatted by
                // Version.ToString.
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                string version = assembly.GetName().Version.ToString();

                Application["Version"] = version;
            }
            catch
            {
                // Reached only when reading the assembly name or version throws; the literal is
                // then shown as the version.
                Application["Version"] = "2.1.10"; //To cover compile versions
            }
            //Plugins
            Application["Plugins"] = new ConcurrentDictionary<string, AvailablePlugin>();
            // These table caches and the Plugins map above are keyed by session id.
            // ConcurrentDictionary lets requests running at the same time add and remove entries
            // without extra locking.
            Application["StudentsTables"] = new ConcurrentDictionary<string, DataTable>();
            Application["StaffTables"] = new ConcurrentDictionary<string, DataTable>();
            //For Clients Plugins
            Application["ContactsTables"] = new ConcurrentDictionary<string, DataTable>();
            Application["AgentsTables"] = new ConcurrentDictionary<string, DataTable>(); 

            // This lookup is outside any try block, so a missing connection string entry throws
            // and stops the start handler at this point.
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
            Application["connectionString"] = connectionString;
            Application["Theme"] = "Simple";
            // SetDefaults catches its own errors, so even when the database cannot be reached
            // every setting key exists afterwards with its default value.
            SetDefaults(connectionString);
            // A missing config key falls back to the second argument, which is stored as a string.
            Application["FTPPort"] = WebsiteUtils.GetValueFromConfig("FTPPort", "2714");
            Application["KMPort"] = WebsiteUtils.GetValueFromConfig("KMPort", "51111");

            try
            {
                // A failure to set the SDK log level is ignored so that startup continues.
                SDKServicePointManager.Log.LogLevel = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKLogLevel.INFO;
            }
            catch { }

            try
            {
                //Need to initialise the server under the global in order to use it's methods in the work threads
                string sKey = "ENCRYPTION_KEY_PLACEHOLDER";

                // The stored SimsPass parameter is encrypted and is decrypted with sKey before
                // use, while SimsUser is read as stored.
                string SimsPass = DRADANOR.Common.Utils.decrypt(DRADANOR.Common.Utils.GetParam("SimsPass", null, connectionString), sKey);
                string SimsUser = DRADANOR.Common.Utils.GetParam("SimsUser", null, connectionString);
                //for reading Plugins
                String pathBin = Server.MapPath(@"/");
                GenericPluginServices svcs = new GenericPluginServices();

                // Plugins are looked for in the DLLs folder under the site root that
                // Server.MapPath returns.
                svcs.FindPlugins(pathBin + "\\DLLs\\", false);

                // The plugin to initialise is picked out of the found set by its full file path.
                string sPluginToLoad = pathBin + "\\DLLs\\SimsBridge.dll"; //Normal
                AvailablePlugin plugin = svcs.AvailablePlugins.Find(sPluginToLoad);
                // Initialize gets the two credentials and null for its other two arguments. Any
                // exception in this block, from reading the parameters to Initialize, is
                // swallowed, so startup completes even when the plugin cannot be set up.
                plugin.Instance.Initialize(SimsUser, SimsPass, null, null);
            }
            catch
            {
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // Every new session starts from the same set of defaults.
            ResetSessionData();
        }

        /// <summary>
        /// Writes a fixed set of session keys back to start values: flags false, strings empty,
        /// counters at their start numbers and fresh collections. LicenseExpired starts as true
        /// rather than false. Session_Start and Session_End both call it.
        /// </summary>
        public void ResetSessionData()
        {
            Session["Active"] = false;
            Session["UserName"] = "";
            Session["Password"] = "";
            Session["SIMSActive"] = false;
            Session["SIMSUserName"] = "";
            Session["SIMSPassword"] = "";
            Session["LicenseExpired"] = true;
            Session["DemoMode"] = false;
            Session["BatchID"] = "";
            Session["DeviceTickets"] = null;
            Session["Counter"] = 0;
            Session["IsNetFront"] = false;
            Session["NumberOfDocs"] = 1;
            Session["UserLoggedInSharp"] = false;
            Session["UserLoggedInBrother"] = false;
            // New collections are made on each call, so no two sessions share a dictionary or list
            // instance.
            Session["ScanAccessList"] = new Dictionary<string, string>();
            Session["SearchAccessList"] = new Dictionary<string, string>();
            Session["UserNameInSharp"] = "";
            Session["UserNameInBrother"] = "";
            Session["ApplyAdvancedFilter"] = false;
            Session["AndOr"] = false;
            Session["AdvancedFilterChanged"] = false; 
            // Starts as an empty list rather than null.
            Session["SelectedFilters"] = new List<SimsBridgeInterface.SelectedFilter>();

            //KM
            Session["UserLoggedInKM"] = false;
            Session["UserNameInKM"] = "";
            Session["UserLoggedInDevelop"] = false;
            Session["UserNameInDevelop"] = "";

                Session["SIMSDBServer"] = "";
                Session["SIMSDatabaseName"] = "";
                // Uses the same default name as DBNameUserSetup below.
                Session["SIMSDBFriendlyName"] = "DMSASIMSDBDefault";

            Session["SIMSPasswordIndex"] = "";
            Session["DBFriendlyNameIndex"] = "";

            Session["DBNameUserSetup"] = "DMSASIMSDBDefault";

            Session["SimsDBNameInSharp"] = "";
            Session["SimsDBNameInBrother"] = "";
            Session["SimsDBNameInKM"] = "";
            Session["SimsDBNameInDevelop"] = "";
            Session["SimsDBNameInKodak"] = "";

            //Kodak
            Session["UserLoggedInKodak"] = false;
            Session["UserNameInKodak"] = "";

            //Oki
            Session["SimsDBNameInOki"] = "";
            Session["UserLoggedInOki"] = false;
            Session["UserNameInOki"] = "";

            Session["SimsDBNameInHP"] = "";
            Session["UserLoggedInHP"] = false;
            Session["UserNameInHP"] = "";

            Session["DoubleSided"] = false;
            Session["MultipleDocsPerPerson"] = false; 
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
         {
         }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ASP.NET raises Session_End only for in-process session state; with other session modes
        /// this cleanup does not run.
        /// </summary>
        protected void Session_End(Object sender, EventArgs e)
        {
            ResetSessionData();

            // the plug-in and grid tables that Login keeps under the session's id go with the session
            AvailablePlugin plugin;
            ((ConcurrentDictionary<string, AvailablePlugin>)Application["Plugins"]).TryRemove(Session.SessionID, out plugin);
            DataTable table;
            // TryRemove returns false without throwing when the session id has no entry, so a
            // session that never stored anything ends without error.
            foreach (string tables in new[] { "StudentsTables", "StaffTables", "ContactsTables", "AgentsTables" })
            {
                ((ConcurrentDictionary<string, DataTable>)Application[tables]).TryRemove(Session.SessionID, out table);
            }
        }

        protected void Application_End(Object sender, EventArgs e)
        {
            }

        /// <summary>
        /// Stores a default for each known setting in Application state, then overwrites it with
        /// any matching row of the Params table. Because the defaults are written first, a setting
        /// with no row, or a query that fails, still leaves its key present.
        /// </summary>
        void SetDefaults(string connectionString)
        {
            using (SqlConnection SqlConn = new SqlConnection(connectionString))
            {
            try
                {
                    Application["SIMSPath"] = "";
                    Application["HotFolder"] = "";
                    Application["ArchiveFolderCoverSheets"] = "";
                    Application["ArchiveScans"] = false;
                    Application["ArchiveFolderScans"] = "";
                    Application["CentralSIMSFolder"] = "";
                    Application["ScanPeriod"] = "";
                    Application["DemoMode"] = false;
                    // Mode stays Embedded unless a Mode row holds CoverSheet or Both.
                    Application["Mode"] = ScanToSIMSEnums.Mode.Embedded;
                    Application["EnableDeviceSecurity"] = false;
                    Application["DeviceSecurityPIN"] = "";
                    //Database
                    Application["IndexingInterval"] = "2";
                    Application["DeviceSecurityPINMode"] = ScanToSIMSEnums.DeviceSecurityPINMode.System;
                    Application["DeleteDocuments"] = false;
                    //Email
                    Application["MailServer"] = "";
                    Application["MailServerPort"] = "";
                    Application["MailUser"] = "";
                    Application["MailPassword"] = "";
                    Application["MailServerUseSSL"] = false;
                    Application["FromAddress"] = "";
                    Application["AdditionalEmailText"] = "";
                    Application["NotificationEmail"] = "";
                    Application["ServiceRestartHour"] = "";
                    Application["ServiceRestartMinute"] = "";
                    Application["HighlightDocumentsXYears"] = "";

                    // The whole Params table is read; rows whose Name matches no known setting are
                    // ignored.
                    SqlConn.Open();
                    SqlCommand command = new SqlCommand("SELECT * FROM Params", SqlConn);
                    SqlDataReader myReader = command.ExecuteReader();

                    // Each row's Name is compared case-insensitively against every known setting.
                    // If two rows share a name, the later row read wins, since each match simply
                    // overwrites the value.
                    while (myReader.Read())
                    {
                        if (myReader["Name"].ToString().Equals("SIMSPath", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["SIMSPath"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("HotFolder", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["HotFolder"] = myReader["Value"].ToString();
                        }                   
                        if (myReader["Name"].ToString().Equals("ArchiveFolderCoverSheets", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["ArchiveFolderCoverSheets"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("ArchiveScans", StringComparison.OrdinalIgnoreCase))
                        {
                            // Boolean settings go through SafeStrToBoolean rather than a plain
                            // parse.
                            Application["ArchiveScans"] = Utils.SafeStrToBoolean(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("ArchiveFolderScans", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["ArchiveFolderScans"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("CentralSIMSFolder", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["CentralSIMSFolder"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("ScanPeriod", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["ScanPeriod"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("DemoMode", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["DemoMode"] = Utils.SafeStrToBoolean(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("Mode", StringComparison.OrdinalIgnoreCase))
                        {
                            // A value of "both" or "BOTH" also matches, because the comparison
                            // ignores case; any value other than CoverSheet or Both, such as
                            // Embedded, leaves the Embedded default.
                            if (myReader["Value"].ToString().Equals("CoverSheet", StringComparison.OrdinalIgnoreCase))
                            {
                                Application["Mode"] = ScanToSIMSEnums.Mode.CoverSheet;
                            }
                            if (myReader["Value"].ToString().Equals("Both", StringComparison.OrdinalIgnoreCase))
                            {
                                Application["Mode"] = ScanToSIMSEnums.Mode.Both;
                            }
                        }
                        if (myReader["Name"].ToString().Equals("EnableDeviceSecurity", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["EnableDeviceSecurity"] = Utils.SafeStrToBoolean(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("DeviceSecurityPIN", StringComparison.OrdinalIgnoreCase))
                        {
                            // The PIN is stored encrypted and decrypted on load, so Application
                            // state holds the plain PIN.
                            Application["DeviceSecurityPIN"] = Utils.decrypt(myReader["Value"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                        }
                        if (myReader["Name"].ToString().Equals("IndexingInterval", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["IndexingInterval"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("DeviceSecurityPINMode", StringComparison.OrdinalIgnoreCase))
                        {
                            // The value is stored as an int, while the default above is the enum,
                            // so the stored type depends on whether the row exists. A non-numeric
                            // value makes int.Parse throw, which lands in the catch below and
                            // leaves every later row unread, with those settings at their
                            // defaults.
                            Application["DeviceSecurityPINMode"] = int.Parse(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("DeleteDocuments", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["DeleteDocuments"] = Utils.SafeStrToBoolean(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("MailServer", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["MailServer"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("MailServerPort", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["MailServerPort"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("MailUser", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["MailUser"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("MailPassword", StringComparison.OrdinalIgnoreCase))
                        {
                            // Unlike the device PIN, this value is stored as read, without
                            // decryption.
                            Application["MailPassword"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("MailServerUseSSL", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["MailServerUseSSL"] = Utils.SafeStrToBoolean(myReader["Value"].ToString());
                        }
                        if (myReader["Name"].ToString().Equals("FromAddress", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["FromAddress"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("AdditionalEmailText", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["AdditionalEmailText"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("NotificationEmail", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["NotificationEmail"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("ServiceRestartHour", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["ServiceRestartHour"] = myReader["Value"].ToString();
                        }
                        if (myReader["Name"].ToString().Equals("ServiceRestartMinute", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["ServiceRestartMinute"] = myReader["Value"].ToString();
                        }
 
                        if (myReader["Name"].ToString().Equals("HighlightDocumentsXYears", StringComparison.OrdinalIgnoreCase))
                        {
                            Application["HighlightDocumentsXYears"] = myReader["Value"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message is logged; settings assigned before the error keep their
                    // row values and the rest keep their defaults.
                    WebsiteUtils.ErrorLog("SetDefaults - " + ex.Message);
                }
                finally
                {
                    // Close in finally runs on both paths; the using block also disposes the
                    // connection after this.
                    SqlConn.Close();
                }
            }
        }

        /// <summary>
        /// Builds a proxy for the device at sMFPIP, pointed at the URL from GetMFPURL and carrying
        /// the license key in its security header.
        /// </summary>
        public static SharpMFPCoreWS.MFPCoreWS CreateWS(string sMFPIP)
        {
            string strUrl = GetMFPURL(sMFPIP);
            SharpMFPCoreWS.MFPCoreWS ws = new SharpMFPCoreWS.MFPCoreWS() { Url = strUrl };
            SharpMFPCoreWS.SECURITY_SOAPHEADER_TYPE sec = new SharpMFPCoreWS.SECURITY_SOAPHEADER_TYPE();
            sec.licensekey = OSA_LICENSE_KEY;
            ws.Security = sec;
            return ws;
        }

        public static string GetMFPURL(string sIP)
        {
            string strUrl = null;
            // Plain string equality, so only the exact lowercase "true" picks https; a missing
            // setting or "True" gives http.
            if (System.Configuration.ConfigurationManager.AppSettings["HTTPS"] == "true")
            {
                strUrl = "https://" + sIP + "/MfpWebServices/MFPCoreWS.asmx";
            }
            else
            {
                strUrl = "http://" + sIP + "/MfpWebServices/MFPCoreWS.asmx";
            }

            // The callback is set on ServicePointManager, which is shared by the whole process, so
            // each call replaces the callback set by the call before it.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None || (sender as HttpWebRequest)?.RequestUri.Host == new Uri(strUrl).Host;          

            return strUrl;
        }

        /// <summary>
        /// Copies a description tree into a new setting tree with the same names and values, for
        /// use as settings to send back.
        /// </summary>
        public static XML_DOC_SET_TYPE ConvertDSCToSETType(XML_DOC_DSC_TYPE DSCsettings)
        {
            // A null document or one with an empty complex array gives null, so callers must check
            // the result.
            if (DSCsettings == null || DSCsettings.complex.Length < 1)
            {
                return null;
            }

            XML_DOC_SET_TYPE setSettings = new XML_DOC_SET_TYPE();
            // The array goes through a local passed by ref because PopulateComplexSetType replaces
            // the array instead of filling it in place.
            COMPLEX_SET_TYPE[] complexSET = setSettings.complex;

            PopulateComplexSetType(DSCsettings.complex, ref complexSET);
            setSettings.complex = complexSET;

            return setSettings;
        }

        /// <summary>
        /// Rebuilds a complex array recursively: each entry with a sysname becomes a setting entry
        /// with its properties and nested complexes copied.
        /// </summary>
        private static void PopulateComplexSetType(COMPLEX_DSC_TYPE[] settings, ref COMPLEX_SET_TYPE[] complexSET)
        {
            if (settings != null && settings.Length > 0)
            {
                int index = 0;
                // The array is sized to the input, and skipped entries move later ones forward,
                // leaving null slots at the end. For example, input [A, null, B] gives [A', B',
                // null].
                complexSET = new COMPLEX_SET_TYPE[settings.Length];

                foreach (COMPLEX_DSC_TYPE DSC in settings)
                {
                    if (DSC != null && DSC.sysname != null && DSC.sysname.Length > 0)
                    {
                        complexSET[index] = new COMPLEX_SET_TYPE();

                        //Set the sys name
                        complexSET[index].sysname = DSC.sysname;

                        // The child arrays go through locals passed by ref and are written back
                        // afterwards, because the helpers replace the arrays rather than filling
                        // them.
                        PROPERTY_SET_TYPE[] propertySET = complexSET[index].property;
                        COMPLEX_SET_TYPE[] complexDSC = complexSET[index].complex;
                        PopulatePropertySetType(DSC.property, ref propertySET);
                        complexSET[index].property = propertySET;

                        // When the description has no nested complexes, the new entry keeps the
                        // complex array it was constructed with.
                        if (DSC.complex != null)
                        {
                            PopulateComplexSetType(DSC.complex, ref complexDSC);
                        }

                        complexSET[index].complex = complexDSC;
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Copies properties one for one by index, name and value; a null or empty list leaves
        /// propertySET as it was passed in.
        /// </summary>
        private static void PopulatePropertySetType(PROPERTY_DSC_TYPE[] propertyDSCList, ref PROPERTY_SET_TYPE[] propertySET)
        {
            if (propertyDSCList != null && propertyDSCList.Length > 0)
            {
                propertySET = new PROPERTY_SET_TYPE[propertyDSCList.Length];

                for (int i = 0; i < propertyDSCList.Length; i++)
                {
                    propertySET[i] = new PROPERTY_SET_TYPE();
                    propertySET[i].sysname = propertyDSCList[i].sysname;
                    propertySET[i].Value = propertyDSCList[i].value;
                }
            }
        }

        /// <summary>
        /// Looks for a property named name anywhere under each root entry and sets its value. The
        /// result is true only when a value actually changed, so a match that already holds
        /// new_value counts as not found.
        /// </summary>
        public static bool SetThePropValueInXMLDOCSETType(ref XML_DOC_SET_TYPE xmlDocSET, string name, string new_value)
        {
            bool bFound = false;
            if (xmlDocSET != null && name.Length > 0)
            {
                for (int index = 0; index < xmlDocSET.complex.Length; index++)
                {
                    if (xmlDocSET.complex[index] != null && xmlDocSET.complex[index].sysname != null && xmlDocSET.complex[index].sysname.Length > 0)
                    {
                        bFound = SetThePropValueRecursively(ref xmlDocSET.complex[index], name, new_value);
                    }
                }
            }
            return bFound;
        }

        /// <summary>
        /// Checks this node's properties first and stops at the first name match, whether or not
        /// the value changed. Child nodes are searched only when nothing changed here, in order,
        /// stopping at the first child that changes a value. For example, if "Copies" on this node
        /// already holds "2" and new_value is "2", the result is false and the children are still
        /// searched.
        /// </summary>
        private static bool SetThePropValueRecursively(ref COMPLEX_SET_TYPE complexSET, string name, string new_value)
        {
            bool bFound = false;

            if (complexSET != null)
            {
                if (complexSET.property != null && complexSET.property.Length > 0)
                {
                    for (int i = 0; i < complexSET.property.Length; i++)
                    {
                        if (complexSET.property[i].sysname != null && complexSET.property[i].sysname.Length > 0 && complexSET.property[i].sysname == name)
                        {
                            if (complexSET.property[i].Value != new_value)
                            {
                                complexSET.property[i].Value = new_value;
                                bFound = true;
                            }
                            break;
                        }
                    }
                }

                if (!bFound && complexSET.complex != null && complexSET.complex.Length > 0)
                {
                    for (int j = 0; j < complexSET.complex.Length; j++)
                    {
                        if (complexSET.complex[j] != null && complexSET.complex[j].sysname != null && complexSET.complex[j].sysname.Length > 0)
                        {
                            bFound = SetThePropValueRecursively(ref complexSET.complex[j], name, new_value);
                            if (bFound)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Like the overload above, but only properties inside a complex node named complexName are
        /// looked at, searching that node and its descendants.
        /// </summary>
        public static bool SetThePropValueInXMLDOCSETType(ref XML_DOC_SET_TYPE xmlDocSET, string complexName, string name, string new_value)
        {
            bool bFound = false;
            if (xmlDocSET != null && name.Length > 0)
            {
                for (int index = 0; index < xmlDocSET.complex.Length; index++)
                {
                    if (xmlDocSET.complex[index] != null && xmlDocSET.complex[index].sysname != null && xmlDocSET.complex[index].sysname.Length > 0)
                    {
                        //If name is on the root node, no need to look for the same name again
                        if (xmlDocSET.complex[index].sysname == complexName)
                        {
                            // The parameter itself is cleared, so later root entries are also
                            // searched without the complexName restriction.
                            complexName = null;
                        }
                        bFound = SetThePropValueRecursively(ref xmlDocSET.complex[index], complexName, name, new_value);
                    }
                }
            }
            return bFound;
        }

        /// <summary>
        /// While complexName is not null, this node's properties are skipped and only its children
        /// are searched; once a child's sysname equals complexName, that child and its descendants
        /// are searched for name. For example, with complexName "Scan" and name "Resolution", a
        /// node "Root" skips its properties, finds child "Scan", and sets Resolution there or
        /// below.
        /// </summary>
        private static bool SetThePropValueRecursively(ref COMPLEX_SET_TYPE complexSET, string complexName, string name, string new_value)
        {
            bool bFound = false;

            if (complexSET != null)
            {
                if (complexName == null && complexSET.property != null && complexSET.property.Length > 0)
                {
                    for (int i = 0; i < complexSET.property.Length; i++)
                    {
                        if (complexSET.property[i].sysname != null && complexSET.property[i].sysname.Length > 0 && complexSET.property[i].sysname == name)
                        {
                            if (complexSET.property[i].Value != new_value)
                            {
                                complexSET.property[i].Value = new_value;
                                bFound = true;
                            }
                            break;
                        }
                    }
                }

                if (!bFound && complexSET.complex != null && complexSET.complex.Length > 0)
                {
                    for (int j = 0; j < complexSET.complex.Length; j++)
                    {
                        if (complexSET.complex[j] != null && complexSET.complex[j].sysname != null && complexSET.complex[j].sysname.Length > 0)
                        {
                            //If complex node name found, now look for the node name value by ignoring the complexName
                            if (complexSET.complex[j].sysname == complexName)
                            {
                                // The cleared parameter also applies to the later siblings in this
                                // loop.
                                complexName = null;
                            }

                            bFound = SetThePropValueRecursively(ref complexSET.complex[j], complexName, name, new_value);

                            if (bFound)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return bFound;
        }
    }
}
