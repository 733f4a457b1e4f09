/*
 * Static helpers for the file-processing service: they read and write its SQL parameter and batch
 * tables, write to the Windows event log, and prepare the install folders. The install-folder work
 * points the service and web site configs at the assemblies in a given folder, copies connect.ini,
 * clears temp folders and opens folder permissions. Almost every method catches its own exceptions
 * and reports them through ErrorLog, so callers get an empty or default result instead of an
 * exception. The folder helpers share one layout rule: installedPath is the service folder, and
 * the web site lives in a WebSite folder beside it. That WebSite folder is found by stepping up
 * past a folder whose name ends in "Service".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data.SqlClient;
using System.Diagnostics;
using DRADANOR.Common;
using System.IO;
using System.Configuration;
using System.Xml;
using System.Threading;
using ImagingInterface;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ScanToSimsServer
{
    public static class ServiceUtils
    {
        /// <summary>
        /// Plain holder for authorisation details. Strings start as "", the dates as
        /// DateTime.MinValue and the periods as 0 until a caller sets them.
        /// </summary>
        public class AuthenticationInfo
        {
            private string authenticationKey = "";
            private string simsAuthenticationKey = "";
            private string schoolName = "";
            private DateTime expiryDate;
            private int expiryPeriod;
            private DateTime simsExpiryDate;
            private int simsExpiryPeriod;
            private string contactName = "";
            private string contactEmail = "";
            private string leaCode = "";
            private string schoolCode = "";

            public AuthenticationInfo() { }

            public string AuthenticationKey
            {
                get { return authenticationKey; }
                set { authenticationKey = value; }
            }
            public string SimsAuthenticationKey
            {
                get { return simsAuthenticationKey; }
                set { simsAuthenticationKey = value; }
            }
            public string SchoolName
            {
                get { return schoolName; }
                set { schoolName = value; }
            }
            public DateTime ExpiryDate
            {
                get { return expiryDate; }
                set { expiryDate = value; }
            }
            public int ExpiryPeriod
            {
                get { return expiryPeriod; }
                set { expiryPeriod = value; }
            }
            public DateTime SimsExpiryDate
            {
                get { return simsExpiryDate; }
                set { simsExpiryDate = value; }
            }
            public int SimsExpiryPeriod
            {
                get { return simsExpiryPeriod; }
                set { simsExpiryPeriod = value; }
            }
            public string ContactName
            {
                get { return contactName; }
                set { contactName = value; }
            }
            public string ContactEmail
            {
                get { return contactEmail; }
                set { contactEmail = value; }
            }
            public string LeaCode
            {
                get { return leaCode; }
                set { leaCode = value; }
            }
            public string SchoolCode
            {
                get { return schoolCode; }
                set { schoolCode = value; }
            }
        }

        /// <summary>
        /// Runs only when the stored ServerAuthCode reads "FirstRun". It then writes trial values
        /// for both the server and the SIMS code sets, and starts an index update on a background
        /// thread. Any other stored value leaves everything untouched.
        /// </summary>
        public static void ActivateTrial(string connectionString)
        {
            try
            {
                // GetParam is passed "" as its default, so a missing row yields "", which never
                // matches "FirstRun".
                string authentication = Utils.GetParam("ServerAuthCode", "", connectionString);
                try
                {
                    // If decryption throws, the raw stored text is kept and compared instead, so
                    // an unencrypted "FirstRun" still triggers activation.
                    authentication = Utils.decrypt(authentication, "");
                }
                catch { }
                if (authentication.Equals("FirstRun", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // Authentication section for first run
                        string setParamStr = "IF EXISTS(SELECT 1 FROM Params WHERE Name = @Name) "+
                            " BEGIN UPDATE Params SET Value = @Value WHERE Name=@Name END "+
                            " ELSE BEGIN INSERT INTO Params(Name, Value) VALUES (@Name, @Value) END";
                        // The single upsert command is reused with its parameters changed between
                        // runs, so each of the six names ends up as exactly one row whether or not
                        // it existed.
                        SqlConnection _con = new SqlConnection(connectionString);
                        using (_con)
                        {
                            _con.Open();
                            SqlCommand _cmd = new SqlCommand(setParamStr, _con);
                            _cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                            _cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);

                            string rkey, rkeyPwd;

                            // The expiry is the local time two days ahead, formatted by
                            // DateTime.ToString under the current culture and then encrypted. The
                            // same encrypted pair is stored for both the Server and the SIMS
                            // settings.
                            rkey = Utils.encrypt(DateTime.Now.AddDays(2).ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
                            rkeyPwd = Utils.encrypt("Trial", "ENCRYPTION_KEY_PLACEHOLDER");

                            _cmd.Parameters["@Name"].Value = "ServerAuthCode";
                            _cmd.Parameters["@Value"].Value = rkeyPwd;
                            _cmd.ExecuteNonQuery();
                            _cmd.Parameters["@Name"].Value = "ServerExpiryDate";
                            _cmd.Parameters["@Value"].Value = rkey;
                            _cmd.ExecuteNonQuery();
                            _cmd.Parameters["@Name"].Value = "ServerExpiryPeriod";
                            _cmd.Parameters["@Value"].Value = "1";
                            _cmd.ExecuteNonQuery();
                            _cmd.Parameters["@Name"].Value = "SIMSAuthCode";
                            _cmd.Parameters["@Value"].Value = rkeyPwd;
                            _cmd.ExecuteNonQuery();
                            _cmd.Parameters["@Name"].Value = "SIMSExpiryDate";
                            _cmd.Parameters["@Value"].Value = rkey;
                            _cmd.ExecuteNonQuery();
                            _cmd.Parameters["@Name"].Value = "SIMSExpiryPeriod";
                            _cmd.Parameters["@Value"].Value = "1";
                            _cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception err)
                    {
                        ErrorLog("ActivateTrial inner : " + err.Message);
                    }
                    try
                    {
                        // The update thread is started in its own try block, so it still runs when
                        // the parameter writes above failed. Start returns at once and this method
                        // does not wait for it.
                        Thread tUpdate = new System.Threading.Thread(new FileProcessService.AppCode.IndexingThreadClass(false).StartUpdate);
                        tUpdate.Start();
                    }
                    catch (Exception err)
                    {
                        ErrorLog("ActivateTrial (Perform Index Update) : " + err.Message);
                    }
                }
            }
            catch (Exception err)
            {
                ErrorLog("ActivateTrial : " + err.Message);
            }
        }

        /// <summary>
        /// Returns one batch row as column-name to text pairs. If no row matches, or the query
        /// fails, the dictionary is empty, so callers must check ContainsKey before reading.
        /// </summary>
        public static Dictionary<string, string> GetDetails(string batchID, string connectionString)
        {
            Dictionary<string, string> details = new Dictionary<string, string>();
            SqlConnection _con = new SqlConnection(connectionString);
            try
            {
                using (_con)
                {
                    _con.Open();
                    SqlCommand _cmd = new SqlCommand("SELECT * FROM Batches WHERE BatchID = @BatchID", _con);
                    _cmd.Parameters.Add("@BatchID", System.Data.SqlDbType.NVarChar).Value = batchID;
                    SqlDataReader rdr = _cmd.ExecuteReader();
                    // If a second row matches, the first repeated Add of "BatchID" throws. That is
                    // logged, and the first row's values are what get returned.
                    while (rdr.Read())
                    {
                        details.Add("BatchID", rdr["BatchID"].ToString());
                        details.Add("UserName", rdr["UserName"].ToString());
                        // The Password column is copied as stored, with no decryption here.
                        details.Add("Password", rdr["Password"].ToString());
                        details.Add("DocumentStatus", rdr["DocumentStatus"].ToString());
                        details.Add("Summary", rdr["Summary"].ToString());
                        details.Add("Notes", rdr["Notes"].ToString());
                        details.Add("DocumentType", rdr["DocumentType"].ToString());
                        details.Add("DocumentName", rdr["DocumentName"].ToString());
                        details.Add("PersonType", rdr["PersonType"].ToString());
                        details.Add("SIMSDBServer", rdr["SIMSDBServer"].ToString());
                        details.Add("SIMSDBName", rdr["SIMSDBName"].ToString());
                        details.Add("SIMSDBFriendlyName", rdr["SIMSDBFriendlyName"].ToString());
                    }
                }
            }
            catch (Exception err)
            {
                ErrorLog("GetDetails : " + err.Message);
            }
            finally
            {
                _con.Close();
            }
            return details;
        }

        /// <summary>
        /// Lists the people on a batch whose DeviceTickets are not yet Completed, ordered by
        /// surname then forename.
        /// </summary>
        public static List<int> GetPersonIDsForBatch(string BatchID, string connectionString)
        {
            List<int> l_PersonIDs = new List<int>();
            SqlConnection _con = new SqlConnection(connectionString);
            try
            {
              SqlCommand _cmd = new SqlCommand("SELECT PersonID FROM DeviceTickets WHERE BatchID=@BatchID AND Completed IS NULL "
                  + " ORDER BY Surname, Forename ", _con);
              _cmd.Parameters.Add("@BatchID", System.Data.SqlDbType.NVarChar).Value = BatchID;

              _con.Open();
              SqlDataReader rdr = _cmd.ExecuteReader();

              while (rdr.Read())
              {
                  try
                  {
                      // A PersonID that does not convert to an int is skipped without logging, and
                      // the remaining rows are still read.
                      l_PersonIDs.Add(Convert.ToInt32(rdr["PersonID"].ToString()));
                  }
                  catch { }
              }
            }
            catch (Exception err)
            {
                ErrorLog("Utils:GetPersonIDsForBatch - " + err.Message);
            }
            finally
            {
                _con.Close();
            }
            return l_PersonIDs;
        }

        /// <summary>
        /// Writes an Error entry under the service's event source. A failure to write is swallowed
        /// so logging can never throw back into a caller's catch block.
        /// </summary>
        public static void ErrorLog(string Message)
        {
            try { EventLog.WriteEntry("DRADANOR for SIMS Process Service", Message, EventLogEntryType.Error); }
            catch { }
        }

        /// <summary>
        /// Same as ErrorLog but with the Warning entry type.
        /// </summary>
        public static void WarningLog(string Message)
        {
            try { EventLog.WriteEntry("DRADANOR for SIMS Process Service", Message, EventLogEntryType.Warning); }
            catch { }
        }

        /// <summary>
        /// Does nothing unless Enabled is true. Entries go to a separate debug source and log, not
        /// the one used by ErrorLog.
        /// </summary>
        public static void DebugLog(bool Enabled, string Message)
        {
            if (Enabled)
            {
                try
                {
                    string sSource = "DRADANOR Debug";
                    string sLog = "DRADANOR for SIMS Debug Log";

                    // The source is registered in its own custom log on first use. Creating a
                    // source needs admin rights, and if it fails the entry is silently dropped.
                    if (!EventLog.SourceExists(sSource))
                    {
                        EventLog.CreateEventSource(sSource, sLog);
                    }
                    EventLog.WriteEntry(sSource, Message);
                }
                catch { }
            }
        }

        /// <summary>
        /// Rewrites the service's own .exe.config so that every assembly binding points at the DLL
        /// of the same name in simsPath, carrying that DLL's file version.
        /// </summary>
        public static void UpdateSIMSVersionWinService(string simsPath, string installedPath)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(installedPath + "\\FileProcessService.exe.config");
                System.Xml.XPath.XPathNavigator xPathNav = xDoc.CreateNavigator();
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(xPathNav.NameTable);
                // assemblyBinding and its children sit in this namespace, so the XPath needs the
                // "u" prefix bound to it or it would match nothing.
                nsmanager.AddNamespace("u", "urn:schemas-microsoft-com:asm.v1");
                xPathNav.MoveToRoot();

                string assembly_name = "";
                string version = "";

                // The navigator comes from the XmlDocument, so each SetValue edits xDoc in memory
                // and only reaches disk with the Save after the loop.
                foreach (System.Xml.XPath.XPathNavigator xPathNavNode in xPathNav.Select("/configuration/runtime/u:assemblyBinding/u:dependentAssembly", nsmanager))
                {
                    // The moves below expect each dependentAssembly to hold, in order, an element
                    // with "name", then one with "href" and "version", then one with "newVersion".
                    xPathNavNode.MoveToFirstChild();
                    xPathNavNode.MoveToAttribute("name", "");
                    assembly_name = xPathNavNode.Value;
                    // now go back to parent node of configuration and forward to the urlParam node
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToNext();
                    xPathNavNode.MoveToAttribute("href", "");
                    xPathNavNode.SetValue("file:///" + simsPath + "\\" + assembly_name + ".dll");
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToAttribute("version", "");
                    try
                    {
                        if (!File.Exists(simsPath + "\\" + assembly_name + ".dll"))
                        {
                            ErrorLog("UpdateSIMSVersionWinService: " + assembly_name + ".dll missing - this means Capita Removed it from SIMS server");
                        }
                        else
                        {
                            version = FileVersionInfo.GetVersionInfo(simsPath + "\\" + assembly_name + ".dll").FileVersion;
                        }
                    }
                    catch (Exception err)
                    {
                        ErrorLog("UpdateSIMSVersionWinService: Could not find " + assembly_name + ".dll in '" + simsPath + "\\'." + Environment.NewLine + err.Message);
                    }
                    // version is the DLL's FileVersion. Both the codeBase version and the
                    // redirect's newVersion get the same value, so the binding targets the exact
                    // installed build.
                    xPathNavNode.SetValue(version);
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToNext();
                    xPathNavNode.MoveToAttribute("newVersion", "");
                    xPathNavNode.SetValue(version);
                }
                // The file is written back to the path it was read from.
                xDoc.Save(installedPath + "\\FileProcessService.exe.config");
            }
            catch (Exception err)
            {
                ErrorLog("UpdateSIMSVersionWinService: " + err.Message + Environment.NewLine + err.StackTrace);
            }
        }

        /// <summary>
        /// Same rewrite as UpdateSIMSVersionWinService, applied to the web site's Web.config.
        /// </summary>
        public static void UpdateSIMSVersionIIS(string simsPath, string installedPath)
        {
            try
            {
                // Example: "C:\App\Service\" becomes "C:\App\Service", which ends in "Service", so
                // it steps up to "C:\App". The config is then read from
                // "C:\App\WebSite\Web.config".
                installedPath = Path.GetDirectoryName(installedPath);
                if (installedPath.EndsWith("Service", StringComparison.OrdinalIgnoreCase)
                    || installedPath.EndsWith("Service\\", StringComparison.OrdinalIgnoreCase))
                {
                    installedPath = Path.GetDirectoryName(installedPath);
                }
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(installedPath + "\\WebSite\\Web.config");
                System.Xml.XPath.XPathNavigator xPathNav = xDoc.CreateNavigator();
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(xPathNav.NameTable);
                nsmanager.AddNamespace("u", "urn:schemas-microsoft-com:asm.v1");
                xPathNav.MoveToRoot();

                string assembly_name = "";
                string version = "";

                foreach (System.Xml.XPath.XPathNavigator xPathNavNode in xPathNav.Select("/configuration/runtime/u:assemblyBinding/u:dependentAssembly", nsmanager))
                {
                    xPathNavNode.MoveToFirstChild();
                    xPathNavNode.MoveToAttribute("name", "");
                    assembly_name = xPathNavNode.Value;
                    // now go back to parent node of configuration and forward to the urlParam node
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToNext();
                    xPathNavNode.MoveToAttribute("href", "");
                    xPathNavNode.SetValue("file:///" + simsPath + "\\" + assembly_name + ".dll");
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToAttribute("version", "");
                    try
                    {
                        if (!File.Exists(simsPath + "\\" + assembly_name + ".dll"))
                        {
                            ErrorLog("UpdateSIMSVersionIIS: " + assembly_name + ".dll missing - this means Capita Removed it from SIMS server");
                        }
                        else
                        {
                            version = FileVersionInfo.GetVersionInfo(simsPath + "\\" + assembly_name + ".dll").FileVersion;
                        }
                    }
                    catch (Exception err)
                    {
                        ErrorLog("UpdateSIMSVersionIIS: Could not find " + assembly_name + ".dll in '" + simsPath + "\\'." + Environment.NewLine + err.Message);
                    }
                    xPathNavNode.SetValue(version);
                    xPathNavNode.MoveToParent();
                    xPathNavNode.MoveToNext();
                    xPathNavNode.MoveToAttribute("newVersion", "");
                    xPathNavNode.SetValue(version);
                }
                xDoc.Save(installedPath + "\\WebSite\\Web.config");
            }
            catch (Exception err)
            {
                ErrorLog("UpdateSIMSVersionIIS: " + err.Message + Environment.NewLine + err.StackTrace);
            }
        }

        /// <summary>
        /// Copies connect.ini into the service folder and the web site folder. If the copy in
        /// simsPath has a "Redirect=" line, the file at that redirected folder is copied instead.
        /// </summary>
        public static void CopyConnectIniFile(string simsPath, string installedPath)
        {
            try
            {
              // find out if there is a redirect
              string data = File.ReadAllText(simsPath + "\\connect.ini");

              // the web site's folder sits beside the service's, as in UpdateSIMSVersionIIS
              string webSitePath = Path.GetDirectoryName(installedPath);
              if (webSitePath.EndsWith("Service", StringComparison.OrdinalIgnoreCase)
                  || webSitePath.EndsWith("Service\\", StringComparison.OrdinalIgnoreCase))
              {
                webSitePath = Path.GetDirectoryName(webSitePath);
              }

              string iniSimsPath = null;
              // The match ignores case. If simsPath has no connect.ini, ReadAllText throws and the
              // outer catch logs it, so nothing is copied.
              int redirectIndex = data.IndexOf("Redirect=", StringComparison.CurrentCultureIgnoreCase);
              if (redirectIndex != -1)
              {
                // Example: "Redirect=D:\Share\r\n" starting at 0 puts the "\n" at 18. The length
                // is then 18 - 10 = 8, giving "D:\Share".
                int eol = data.IndexOf("\n", redirectIndex, StringComparison.CurrentCultureIgnoreCase);
                if (eol != -1)
                {
                  // 9 = Length of "Redirect=", one more leaves out the character before the line end
                  iniSimsPath = data.Substring(redirectIndex + 9, eol - (redirectIndex + 10));
                }
                else
                {
                  iniSimsPath = data.Substring(redirectIndex + 9);
                }
                // hhaving found the path, make sure it ends with the right char
                iniSimsPath = iniSimsPath.Trim();
                // With the backslash added, the path becomes "D:\Share\connect.ini" whether or not
                // the redirect value ended in one.
                if (!iniSimsPath.EndsWith("\\"))
                {
                  iniSimsPath += "\\";
                }
                // add on the filename
                iniSimsPath += "connect.ini";

                try
                {
                  // installedPath is joined to the file name with no separator, so it must already
                  // end in a backslash, as ReturnExecutionFolder's result does. Existing files are
                  // overwritten.
                  File.Copy(iniSimsPath, installedPath + "connect.ini", true);
                }
                catch (Exception err)
                {
                  ErrorLog("CopyConnectIniFile to Service: " + err.Message);
                }
                try
                {
                  // Each copy has its own try block, so a failure for the service folder still
                  // lets the web site copy go ahead.
                  File.Copy(iniSimsPath, webSitePath + "\\WebSite\\connect.ini", true);
                }
                catch (Exception err)
                {
                  ErrorLog("CopyConnectIniFile to Website: " + err.Message);
                }
              }
              else
              {
                // no redirect, just copy the one that is there.
                iniSimsPath = simsPath + "\\connect.ini";

                try
                {
                  // Same two copies as the redirect branch, taken straight from simsPath.
                  File.Copy(iniSimsPath, installedPath + "connect.ini", true);
                }
                catch (Exception err)
                {
                  ErrorLog("CopyConnectIniFile to Service: " + err.Message);
                }
                try
                {
                  File.Copy(iniSimsPath, webSitePath + "\\WebSite\\connect.ini", true);
                }
                catch (Exception err)
                {
                  ErrorLog("CopyConnectIniFile to Website: " + err.Message);
                }
              }


            }
            catch (Exception err)
            {
                ErrorLog("CopyConnectIniFile: " + err.Message + Environment.NewLine + err.StackTrace);
            }
        }

        /// <summary>
        /// Returns the folder holding this assembly, always with a trailing backslash, or "" if it
        /// cannot be worked out.
        /// </summary>
        public static string ReturnExecutionFolder()
        {
            try
            {
                // CodeBase is a file URI. Going through Uri.LocalPath turns it into an ordinary
                // Windows path before the directory is taken.
                string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                return path;
            }
            catch (Exception err)
            {
                ErrorLog("ReturnExecutionFolder: " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Looks for a SIMS .net folder under Program Files, and then under Program Files (x86).
        /// Whatever it finds, or "" if neither exists, is stored as the SIMSPath param and
        /// returned.
        /// </summary>
        public static string TryToGuessSIMSPath(string connectionString)
        {
            string SIMSPath = "";
            SqlConnection _con = new SqlConnection(connectionString);

            try
            {
                string simsTest = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SIMS\\SIMS .net";
                if (Directory.Exists(simsTest))
                {
                    // found it, use it!
                    SIMSPath = simsTest;
                }
                else
                {
                    // Only tried when the first folder is absent, so the Program Files location
                    // wins if both exist.
                    simsTest = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\SIMS\\SIMS .net";
                    if (Directory.Exists(simsTest))
                    {
                        // found it, use it!
                        SIMSPath = simsTest;
                    }
                }
                
                // The SIMSPath row is written even when no folder was found, which replaces any
                // earlier value with "".
                using (_con)
                {
                    _con.Open();
                    // A delete and then an insert leaves exactly one SIMSPath row, with an empty
                    // Description.
                    SqlCommand _cmd = new SqlCommand("DELETE FROM params WHERE Name = @Name", _con);
                    _cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                    SqlCommand _cmd2 = new SqlCommand("INSERT INTO params (Name,Value,Description) "
                        + " VALUES (@Name,@Value,@Description )", _con);
                    _cmd2.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar);
                    _cmd2.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);
                    _cmd2.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar).Value = "";
                    _cmd.Parameters["@Name"].Value = "SIMSPath";
                    _cmd.ExecuteNonQuery();
                    _cmd2.Parameters["@Name"].Value = "SIMSPath";
                    _cmd2.Parameters["@Value"].Value = SIMSPath;
                    _cmd2.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // ignore
            }
            finally
            {
                _con.Close();
            }
            // Database errors are ignored without logging, so the found path is still returned
            // even if storing it failed.
            return SIMSPath;
        }

        /// <summary>
        /// Joins the messages of the exception and all its InnerExceptions, outermost first, one
        /// per line. Example: outer "A" wrapping "B" gives "A" + NewLine + "B". A null exception
        /// gives "".
        /// </summary>
        public static string GetaAllMessages(this Exception exception)
        {
            var messages = exception.FromHierarchy(ex => ex.InnerException)
                .Select(ex => ex.Message);
            return String.Join(Environment.NewLine, messages);
        }

        /// <summary>
        /// Lazily yields source, then nextItem(source), and so on, stopping before the first item
        /// for which canContinue is false.
        /// </summary>
        private static IEnumerable<TSource> FromHierarchy<TSource>(
            this TSource source,
            Func<TSource, TSource> nextItem,
            Func<TSource, bool> canContinue)
        {
            for (var current = source; canContinue(current); current = nextItem(current))
            {
                yield return current;
            }
        }

        /// <summary>
        /// The class constraint allows the null check. The walk ends when nextItem returns null,
        /// such as an exception with no InnerException.
        /// </summary>
        private static IEnumerable<TSource> FromHierarchy<TSource>(
            this TSource source,
            Func<TSource, TSource> nextItem)
            where TSource : class
        {
            return FromHierarchy(source, nextItem, s => s != null);
        }

        /// <summary>
        /// Empties the service's temp folder and then the web site's, keeping both folders
        /// themselves.
        /// </summary>
        public static void ClearTempFolders(string installedPath)
        {
            try
            {
                DeleteFilesFolders(installedPath + "\\temp");
                
                // The web site folder is found the same way as in UpdateSIMSVersionIIS, by
                // stepping up past a trailing "Service" folder.
                installedPath = Path.GetDirectoryName(installedPath);
                if (installedPath.EndsWith("Service", StringComparison.OrdinalIgnoreCase)
                    || installedPath.EndsWith("Service\\", StringComparison.OrdinalIgnoreCase))
                {
                    installedPath = Path.GetDirectoryName(installedPath);
                }

                DeleteFilesFolders(installedPath + "\\WebSite\\temp");
         
            }
            catch (Exception err)
            {
                ErrorLog("ClearTempFolders: " + err.Message + Environment.NewLine + err.StackTrace);
            }
        }

        /// <summary>
        /// Deletes every file and then every subfolder, recursively, inside path. The first failure
        /// stops the rest, because the catch sits outside both loops.
        /// </summary>
        private static void DeleteFilesFolders(string path)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                foreach (FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo dir in di.GetDirectories())
                {
                    dir.Delete(true);
                }
            }
            catch (Exception err)
            {
                ErrorLog("DeleteFilesFolders: " + err.Message + Environment.NewLine + err.StackTrace);
            }
        }

        /// <summary>
        /// Returns the appSettings value for name, or defaultValue if reading it fails.
        /// </summary>
        public static string GetValueFromConfig(string name, string defaultValue)
        {
            string retval = defaultValue;
            try
            {
                // A missing key gives null from AppSettings, so ToString throws. That case is
                // logged as an error and defaultValue is returned.
                retval = System.Configuration.ConfigurationManager.AppSettings[name].ToString();
            }
            catch (Exception err)
            {
                ErrorLog("Utils:GetValueFromConfig - "+name+" : " + err.Message);
            }
            return retval;
        }

        /// <summary>
        /// Adds an Allow rule giving the Everyone (World) SID full control of the folder.
        /// </summary>
        public static void GrantAccessToEveryone(string fullPath)
        {
            try
            {
                // add everyone to directory for creating docs in scan folder
                DirectoryInfo dInfo = new DirectoryInfo(fullPath);

                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                
                // ContainerInherit and ObjectInherit pass the rule to subfolders and files.
                // NoPropagateInherit stops it at the folder's direct children rather than the
                // whole tree.
                dSecurity.AddAccessRule(new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.NoPropagateInherit,
                    AccessControlType.Allow));

                dInfo.SetAccessControl(dSecurity);
            }
            catch (Exception err)
            {
                ErrorLog("Utils:GrantAccessToEveryone - " + err.Message);
            }
        }

        /// <summary>
        /// Credentials and target database for one indexing login. SIMSServer and SIMSDBName are
        /// filled later, from the dbs map.
        /// </summary>
        public class IndexingUserInfo
        {
            public string SIMSUsername
            {
                get;
                set;
            }
            public string SIMSPassword
            {
                get;
                set;
            }
            public string SIMSDBFriendlyName
            {
                get;
                set;
            }
            public string SIMSServer
            {
                get;
                set;
            }
            public string SIMSDBName
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Builds one IndexingUserInfo per DBInfoForIndexing row with a friendly name, then looks
        /// up its server and database name in dbs by that friendly name.
        /// </summary>
        public static List<IndexingUserInfo> GetMultipleDBInfoForIndexing(Dictionary<string,SIMSDBInfo> dbs, string connectionString)
        {
            List<IndexingUserInfo> l_users = new List<IndexingUserInfo>();
            SqlConnection _con = new SqlConnection(connectionString);
            try
            {
                using (_con)
                {
                    _con.Open();
                    // Rows with an empty DBFriendlyName are excluded, since they could not be
                    // matched against dbs.
                    SqlCommand _cmd = new SqlCommand("SELECT * FROM DBInfoForIndexing WHERE DBFriendlyName <> '' ", _con);
                    SqlDataReader rdr = _cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        try
                        {
                            // A row whose password fails to decrypt, or that throws while being
                            // read, is skipped without logging.
                            l_users.Add(new IndexingUserInfo { SIMSDBFriendlyName = rdr["DBFriendlyName"].ToString(), SIMSUsername = rdr["SIMSUsername"].ToString(), SIMSPassword = Utils.decrypt(rdr["SIMSPassword"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER") });
                        }
                        catch
                        {

                        }
                    }
                }
                if (l_users.Count > 0)
                {
                    try
                    {
                        foreach (IndexingUserInfo user in l_users)
                        {
                            // A friendly name missing from dbs throws KeyNotFoundException. The
                            // silent catch then stops the loop, so that user and any later ones
                            // keep a null SIMSServer and SIMSDBName.
                            user.SIMSServer = dbs[user.SIMSDBFriendlyName].Server;
                            user.SIMSDBName = dbs[user.SIMSDBFriendlyName].DatabaseName;
                        }
                    }
                    catch
                    { }
                }
            }
            catch (Exception err)
            {
                ErrorLog("Utils:GetMultipleDBInfoForIndexing - " + err.Message);
            }
            finally
            {
                _con.Close();
            }
            return l_users;
        }
    }
}
