/*
 * Gives the server's web code one static home for Windows event-log writes, app-settings lookups,
 * a few host queries and all of its reads and writes to the service's SQL database. Every data
 * method opens its own SqlConnection from the connection string the caller passes, runs
 * parameterised commands, and catches any exception, logs it through ErrorLog and returns an empty
 * or default value instead of throwing. Batches follow one path: NewBatchID makes an id,
 * SaveBatchInfo and SaveDeviceTickets store it, and GetBatches and GetDeviceTickets read back what
 * is still open. Import/export logging follows another: LogResult returns the new row's id, the
 * detail loggers write rows under that id, and GetLogResults reads them. No static state is kept
 * between calls.
 */
using DRADANOR.AccessManager;
using DRADANOR.Common;
using SimsBridgeInterface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Web;


namespace ScanToSimsServer
{
  public static class WebsiteUtils
  {
    /// <summary>
    /// Plain property bag with no logic: every property reads and writes its own backing field, and
    /// a new instance starts with empty strings, zero periods and DateTime.MinValue dates.
    /// </summary>
    public class AuthenticationInfo
    {
      private string authenticationKey = "";
      private string simsAuthenticationKey = "";
      private string schoolName = "";
      /// <summary>
      /// new DateTime() is DateTime.MinValue, so a date that was never set can be recognised by
      /// comparing against that value.
      /// </summary>
      private DateTime expiryDate = new DateTime();
      private int expiryPeriod = 0;
      private DateTime simsExpiryDate = new DateTime();
      private int simsExpiryPeriod = 0;
      private string contactName = "";
      private string contactEmail = "";
      private string leaCode = "";
      private string schoolCode = "";

      public AuthenticationInfo()
      {
      }

      public string AuthenticationKey
      {
        get
        {
          return authenticationKey;
        }
        set
        {
          authenticationKey = value;
        }
      }

      public string SimsAuthenticationKey
      {
        get
        {
          return simsAuthenticationKey;
        }
        set
        {
          simsAuthenticationKey = value;
        }
      }

      public string SchoolName
      {
        get
        {
          return schoolName;
        }
        set
        {
          schoolName = value;
        }
      }

      public DateTime ExpiryDate
      {
        get
        {
          return expiryDate;
        }
        set
        {
          expiryDate = value;
        }
      }

      public int ExpiryPeriod
      {
        get
        {
          return expiryPeriod;
        }
        set
        {
          expiryPeriod = value;
        }
      }

      public DateTime SimsExpiryDate
      {
        get
        {
          return simsExpiryDate;
        }
        set
        {
          simsExpiryDate = value;
        }
      }

      public int SimsExpiryPeriod
      {
        get
        {
          return simsExpiryPeriod;
        }
        set
        {
          simsExpiryPeriod = value;
        }
      }

      public string ContactName
      {
        get
        {
          return contactName;
        }
        set
        {
          contactName = value;
        }
      }

      public string ContactEmail
      {
        get
        {
          return contactEmail;
        }
        set
        {
          contactEmail = value;
        }
      }

      public string LeaCode
      {
        get
        {
          return leaCode;
        }
        set
        {
          leaCode = value;
        }
      }

      public string SchoolCode
      {
        get
        {
          return schoolCode;
        }
        set
        {
          schoolCode = value;
        }
      }
    }

    #region Public Methods

    /// <summary>
    /// A batch id from the clock (to the millisecond) that differs from the previous one, so that
    /// covers made in one loop within the same millisecond get ids of their own.
    /// </summary>
    public static string NewBatchID(string previousBatchID)
    {
      // Re-reading the clock in a loop busy-waits until the formatted value changes, which happens
      // at the next millisecond boundary.
      string batchID;
      do
      {
        // Fifteen digits: day, month, two-digit year, hour, minute, second, millisecond. Because
        // the day comes first, the ids do not sort in time order as strings, and uniqueness is
        // only checked against the one id passed in.
        batchID = DateTime.Now.ToString("ddMMyyHHmmssfff");
      } while (batchID == previousBatchID);
      return batchID;
    }

    /// <summary>
    /// Writes one Batches row holding the batch settings and the credentials given. ActionDate is
    /// taken from this server's clock at insert time rather than from the caller. A failed insert
    /// is only logged, so the caller gets no sign that the batch was not stored. The rows for the
    /// people in the batch are written separately, by SaveDeviceTickets, under the same batchID.
    /// </summary>
    public static void SaveBatchInfo(string batchID, string username, string password,
      string summary, string notes, string docType, string docStatus, string docName, int personType,
      bool DoubleSided, bool MultipleDocsPerPerson, bool sameDocumentToAll, int mode, bool isPrivate, string simsDBServer
      , string simsDBName, string simsDBFriendlyName, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();

          // Save the Username and Password for the Batch
          SqlCommand command = new SqlCommand("INSERT INTO Batches(BatchID,UserName,Password,Summary,Notes,DocumentType," +
            "DocumentStatus,DocumentName,PersonType,ActionDate, DoubleSided, MultipleDocsPerPerson," +
                       "SameDocumentToAll,Mode,IsPrivate, SIMSDBServer,SIMSDBName,SIMSDBFriendlyName) VALUES(@BatchID,@UserName" +
            ",@Password,@Summary,@Notes,@DocumentType,@DocumentStatus,@DocumentName,@PersonType,@ActionDate, @DoubleSided, @MultipleDocsPerPerson" +
                       ",@SameDocumentToAll,@Mode,@IsPrivate,@SIMSDBServer,@SIMSDBName,@SIMSDBFriendlyName)", conn);

          // Each value is bound as a typed parameter, so text such as summary or notes cannot
          // change the SQL. A null string passed here becomes a parameter with no value, and
          // SqlClient then reports the parameter as missing, which lands in the catch block.
          command.Parameters.Add("@BatchID", SqlDbType.NVarChar).Value = batchID;
          command.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = username;
          command.Parameters.Add("@Password", SqlDbType.NVarChar).Value = password;
          command.Parameters.Add("@Summary", SqlDbType.NVarChar).Value = summary;
          command.Parameters.Add("@Notes", SqlDbType.NVarChar).Value = notes;
          command.Parameters.Add("@ActionDate", SqlDbType.DateTime).Value = DateTime.Now;
          command.Parameters.Add("@DocumentType", SqlDbType.NVarChar).Value = docType;
          command.Parameters.Add("@DocumentStatus", SqlDbType.NVarChar).Value = docStatus;
          command.Parameters.Add("@DocumentName", SqlDbType.NVarChar).Value = docName;
          command.Parameters.Add("@PersonType", SqlDbType.Int).Value = personType;
          command.Parameters.Add("@DoubleSided", SqlDbType.Bit).Value = DoubleSided;
          command.Parameters.Add("@MultipleDocsPerPerson", SqlDbType.Bit).Value = MultipleDocsPerPerson;
          command.Parameters.Add("@SameDocumentToAll", SqlDbType.Bit).Value = sameDocumentToAll;
          command.Parameters.Add("@Mode", SqlDbType.Int).Value = mode;
          command.Parameters.Add("@IsPrivate", SqlDbType.Bit).Value = isPrivate;
          command.Parameters.Add("@SIMSDBServer", SqlDbType.NVarChar).Value = simsDBServer;
          command.Parameters.Add("@SIMSDBName", SqlDbType.NVarChar).Value = simsDBName;
          command.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = simsDBFriendlyName;

          command.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        // Only the exception message is logged, not the stack trace, and the exception is not
        // rethrown.
        ErrorLog("Utils:SaveBatchInfo - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Writes an Error entry under the fixed event source with event id 0. Any exception from the
    /// write itself is swallowed, so callers inside their own catch blocks can log without risking
    /// a second exception.
    /// </summary>
    public static void ErrorLog(string Message)
    {
      try
      {
        System.Diagnostics.EventLog.WriteEntry("Document Management Server Assistant for SIMS", Message, System.Diagnostics.EventLogEntryType.Error, 0);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Same as ErrorLog but with the Warning entry type.
    /// </summary>
    public static void WarningLog(string Message)
    {
      try
      {
        System.Diagnostics.EventLog.WriteEntry("Document Management Server Assistant for SIMS", Message, System.Diagnostics.EventLogEntryType.Warning, 0);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Writes an Information entry only when Enabled is true, which lets callers pass a debug flag
    /// from their settings on every call without an if of their own.
    /// </summary>
    public static void DebugLog(bool Enabled, string Message)
    {
      if (Enabled)
      {
        try
        {
          System.Diagnostics.EventLog.WriteEntry("Document Management Server Assistant for SIMS", Message, System.Diagnostics.EventLogEntryType.Information, 0);
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Copies connect.ini from the folder at simsPath into both installedPath and runtimePath,
    /// overwriting any existing copy. It returns a message meant for display rather than a flag:
    /// success only when both copies worked. For example, if the first copy works and the second
    /// throws, copySuccess is set back to false and the error text comes back.
    /// </summary>
    public static string CopyConnectIniFile(string simsPath, string installedPath, string runtimePath,
      string userName, string domain, string password)
    {
      bool copySuccess = false;
      //Copy the file connect.ini from the SIMS path - access to a network shared document area
      try
      {
        // The object is built with the given credentials before either copy. Its LastError value
        // is written into the log text of each failed copy to help explain it.
        UNCAccess objUNC = new UNCAccess(simsPath, userName, domain, password);

        string filePath = simsPath + @"\connect.ini";

        // The two copies sit in separate try blocks, so a failure of the first still lets the
        // second be attempted.
        try
        {
          File.Copy(filePath, installedPath + @"\connect.ini", true);
          copySuccess = true;
        }
        catch (Exception ex)
        {
          ErrorLog("CopyConnectIniFile to Service (Code: " + objUNC.LastError.ToString() + "): " + ex.Message);
          copySuccess = false;
        }

        try
        {
          File.Copy(filePath, runtimePath + @"\connect.ini", true);
        }
        catch (Exception ex)
        {
          ErrorLog("CopyConnectIniFile to Website (Code: " + objUNC.LastError.ToString() + "): " + ex.Message);
          copySuccess = false;
        }

        if (copySuccess)
        {
          return "Connection test was successful.";
        }
        else
        {
          return "Connection Error. Please check Windows Event Viewer for more information.";
        }
      }
      catch (Exception ex)
      {
        // Reached when building the access object or anything outside the two inner blocks throws;
        // the stack trace is logged as well.
        ErrorLog("CopyConnectIniFile: " + ex.Message + Environment.NewLine + ex.StackTrace);
        copySuccess = false;
        return "Connection Error. Please check Windows Event Viewer for more information.";
      }
    }

    /// <summary>
    /// Returns the host's domain name, or an empty string when neither lookup gives one. A failure
    /// of the first lookup is ignored silently, while a failure of the second is logged.
    /// </summary>
    public static string GetDomain()
    {
      string Domain = "";
      try
      {
        // Grab the Domain using the IP global properties
        try
        {
          // DomainName can be an empty string on a host with no DNS domain, which is what leads to
          // the second lookup below.
          Domain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
        }
        catch
        {
        }

        // Couldn't grab the Domain this way then grab it another way
        if (string.IsNullOrEmpty(Domain))
        {
          // Falls back to the WMI Win32_ComputerSystem instance for this machine, built from its
          // name, and reads its domain property. If that property is null, ToString throws and the
          // outer catch logs it.
          using (ManagementObject Mgmt = new ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'"))
          {
            Mgmt.Get();
            Domain = Mgmt["domain"].ToString();
            if (string.IsNullOrEmpty(Domain))
            {
              Domain = "";
            }
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils.GetDomain() - " + ex.Message);
      }
      return Domain;
    }

    /// <summary>
    /// Returns the folder that holds the executing assembly, always ending in a backslash, or an
    /// empty string on error.
    /// </summary>
    public static string ReturnExecutionFolder()
    {
      try
      {
        string out_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Substring(6);
        if (!out_path.EndsWith("\\"))
        {
          out_path += "\\";
        }

        return out_path;
      }
      catch (Exception ex)
      {
        ErrorLog("ReturnExecutionFolder: " + ex.Message);
        return "";
      }
    }

    /// <summary>
    /// Inserts all the student ids into the database for checking off at a later time
    /// </summary>
    public static void SaveDeviceTickets(string BatchID, List<SimsStudent> SelectedStudents, string connectionString)
    {
      // One command is built and its parameters are declared once. Only their values change per
      // student, so each student costs one ExecuteNonQuery on the same open connection. No
      // transaction is used: if one insert throws, the rows already written stay and the remaining
      // students are skipped.
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("INSERT INTO DeviceTickets(BatchID,PersonID,Name,RegGroup,YearGroup,Forename,Surname,IntakeGroup,ApplicationStatus)" +
            "VALUES(@BatchID,@PersonID,@Name,@RegGroup,@YearGroup,@Forename,@Surname,@IntakeGroup,@ApplicationStatus)", conn);
          command.Parameters.Add("@BatchID", SqlDbType.NVarChar);
          command.Parameters.Add("@PersonID", SqlDbType.NVarChar);
          command.Parameters.Add("@Name", SqlDbType.NVarChar);
          command.Parameters.Add("@RegGroup", SqlDbType.NVarChar);
          command.Parameters.Add("@YearGroup", SqlDbType.NVarChar);
          command.Parameters.Add("@Forename", SqlDbType.NVarChar);
          command.Parameters.Add("@Surname", SqlDbType.NVarChar);
          command.Parameters.Add("@IntakeGroup", SqlDbType.NVarChar);
          command.Parameters.Add("@ApplicationStatus", SqlDbType.NVarChar);

          foreach (SimsStudent student in SelectedStudents)
          {
            command.Parameters["@BatchID"].Value = BatchID;
            command.Parameters["@PersonID"].Value = student.StudentID;
            command.Parameters["@Name"].Value = student.FullName;
            command.Parameters["@RegGroup"].Value = student.RegistrationGroup;
            command.Parameters["@YearGroup"].Value = student.YearGroup;
            // Forename and Surname are stored as empty strings for students; the display name goes
            // in Name from FullName.
            command.Parameters["@Forename"].Value = "";
            command.Parameters["@Surname"].Value = "";
            // We don't want nulls
            command.Parameters["@IntakeGroup"].Value = string.IsNullOrEmpty(student.IntakeGroup) ? "" : student.IntakeGroup;
            // IntakeGroup and ApplicationStatus are turned from null into "" before being bound. A
            // null .NET value would leave the parameter without a value and make the insert fail.
            command.Parameters["@ApplicationStatus"].Value = string.IsNullOrEmpty(student.ApplicationStatus) ? "" : student.ApplicationStatus;

            command.ExecuteNonQuery();
          }
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:SaveDeviceTickets - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Returns a list of all pending batches
    /// </summary>
    /// <returns></returns>
    public static List<Batch> GetBatches(string userName, string simsDbName, string connectionString)
    {
      // Returns every open batch as a Batch object. Any error is logged and the list read so far
      // is returned, which is empty if the query never ran.
      List<Batch> Batches = new List<Batch>();
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        // Mode = 0 - ScanToSIMS Web
        // Mode = 4 - Bridge for SIMS

        // Check for isdeleted in case data was from previous releases.

        // Select standard batches
        string sql = @"SELECT distinct DeviceTickets.BatchID,Summary,DoubleSided,MultipleDocsPerPerson,SameDocumentToAll,Mode,Notes " +
        @" FROM DeviceTickets INNER JOIN  Batches ON DeviceTickets.BatchID = Batches.BatchID " +
        @" WHERE Mode =0 AND DeviceTickets.Completed IS NULL AND (IsDeleted <> 1 OR IsDeleted IS NULL) ";

        // Select scan to sims batches
        string sql2 = @" UNION SELECT BatchID, Summary, DoubleSided, MultipleDocsPerPerson,SameDocumentToAll,Mode,Notes " +
          @" FROM Batches WHERE (IsDeleted <> 1 OR IsDeleted IS NULL) AND Mode=" + 4.ToString();

        string sql3 = "";

        if (!string.IsNullOrEmpty(userName))
        {
          // The user filter is appended to the first SELECT here and kept in sql3 for the second.
          // Both halves of the UNION are then filtered alike, so with a user name given only that
          // user's private batches come back.
          sql += @" AND Batches.Username=@username AND Batches.IsPrivate=1";

          sql3 = @" AND Batches.Username=@username AND Batches.IsPrivate=1";
        }

        if (!string.IsNullOrEmpty(simsDbName))
        {
          sql += @" AND Batches.SIMSDBFriendlyName=@simsDbName ";

          sql3 += @" AND Batches.SIMSDBFriendlyName=@simsDbName ";
        }

        // Joins the parts into the final query. With both filters empty it is the Mode 0 select
        // (batches with at least one uncompleted ticket) UNION the Mode 4 select (no ticket
        // check). With both filters set, each half ends with the user and database conditions.
        // UNION also removes duplicate rows.
        sql += sql2 + sql3;

        SqlCommand command = new SqlCommand(sql, conn);
        // Parameters are added under the same conditions that put their placeholders into the SQL.
        // Adding one the text does not use, or leaving out one it does, would change the command.
        if (!string.IsNullOrEmpty(userName))
        {
          command.Parameters.Add("@username", SqlDbType.NVarChar).Value = userName;
        }

        if (!string.IsNullOrEmpty(simsDbName))
        {
          command.Parameters.Add("@simsDbName", SqlDbType.NVarChar).Value = simsDbName;
        }
        conn.Open();
        SqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
          // Boolean and Mode columns go through the shared safe converters, so a NULL or
          // unreadable value gives false or 0 rather than an exception.
          Batches.Add(new Batch(reader["batchid"].ToString(), reader["Summary"].ToString(), DRADANOR.Common.Utils.SafeStrToBoolean(reader["DoubleSided"].ToString()),
             DRADANOR.Common.Utils.SafeStrToBoolean(reader["MultipleDocsPerPerson"].ToString()), DRADANOR.Common.Utils.SafeStrToBoolean(reader["SameDocumentToAll"].ToString()),
              DRADANOR.Common.Utils.SafeStrToInt32(reader["Mode"].ToString(), 0), reader["Notes"].ToString()));
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:GetBatches - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }

      return Batches;
    }

    /// <summary>
    /// Returns a list of DeviceTickets
    /// </summary>
    /// <returns></returns>
    /// <param name="BatchID"></param>
    public static List<DeviceTicket> GetDeviceTickets(string BatchID, string connectionString)
    {
      // Reads the uncompleted tickets of one batch, sorted by Name, joined to Batches so that each
      // ticket gets the batch's PersonType.
      List<DeviceTicket> DeviceTickets = new List<DeviceTicket>();
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        SqlCommand command = new SqlCommand("SELECT PersonID, reggroup, Yeargroup,Name, Surname, Forename,PersonType,IntakeGroup,ApplicationStatus " +
          @" FROM DeviceTickets INNER JOIN  Batches ON DeviceTickets.BatchID = Batches.BatchID  " +
          @" WHERE DeviceTickets.BatchID=@BatchID AND Completed IS NULL ORDER BY Name ", conn);

        command.Parameters.Add("@BatchID", SqlDbType.NVarChar).Value = BatchID;

        conn.Open();
        SqlDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
          // The reader's string indexer falls back to a case-insensitive match, so ForeName and
          // SurName find the Forename and Surname columns. int.Parse throws on a NULL or
          // non-numeric PersonType; the catch then returns only the tickets read before that row.
          DeviceTickets.Add(new DeviceTicket(reader["PersonID"].ToString(), reader["reggroup"].ToString(),
              reader["Yeargroup"].ToString(), reader["Name"].ToString(), reader["ForeName"].ToString(),
                 reader["SurName"].ToString(), ((PersonType)int.Parse(reader["PersonType"].ToString())),
                 reader["IntakeGroup"].ToString(), reader["ApplicationStatus"].ToString()
                 ));
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:GetDeviceTickets - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }

      return DeviceTickets;
    }

    /// <summary>
    /// Inserts all the Other People ids into the database for checking off at a later time
    /// </summary>
    public static void SaveDeviceTickets(string BatchID, List<OtherPerson> SelectedPeople, string connectionString)
    {
      // Other-person version of SaveDeviceTickets. It writes only the first seven columns;
      // IntakeGroup and ApplicationStatus are not part of this insert.
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("INSERT INTO DeviceTickets(BatchID,PersonID,Name,RegGroup,YearGroup,Forename,Surname)" +
            "VALUES(@BatchID,@PersonID,@Name,@RegGroup,@YearGroup,@Forename,@Surname)", conn);
          command.Parameters.Add("@BatchID", SqlDbType.NVarChar);
          command.Parameters.Add("@PersonID", SqlDbType.NVarChar);
          command.Parameters.Add("@Name", SqlDbType.NVarChar);
          command.Parameters.Add("@RegGroup", SqlDbType.NVarChar);
          command.Parameters.Add("@YearGroup", SqlDbType.NVarChar);
          command.Parameters.Add("@Forename", SqlDbType.NVarChar);
          command.Parameters.Add("@Surname", SqlDbType.NVarChar);

          foreach (OtherPerson person in SelectedPeople)
          {
            command.Parameters["@BatchID"].Value = BatchID;
            command.Parameters["@PersonID"].Value = person.PersonID;
            // Name is built as "Surname, Forename", so SurName Brown and ForeName Alex give
            // "Brown, Alex". The split name columns and the group columns are stored as empty
            // strings.
            command.Parameters["@Name"].Value = person.SurName + ", " + person.ForeName;
            command.Parameters["@RegGroup"].Value = "";
            command.Parameters["@YearGroup"].Value = "";
            command.Parameters["@Forename"].Value = "";
            command.Parameters["@Surname"].Value = "";

            command.ExecuteNonQuery();
          }
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:SaveDeviceTickets - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Gets the branding assigned to website - BRAVENOR or GITS
    /// </summary>
    /// <returns></returns>
    public static ScanToSIMSEnums.Branding GetBranding()
    {
      // Default used when the setting is missing or cannot be parsed.
      ScanToSIMSEnums.Branding branding = ScanToSIMSEnums.Branding.BRAVENOR;

      try
      {
        // Return the branding which has been configure, default to BRAVENOR
        branding = (ScanToSIMSEnums.Branding)Enum.Parse(typeof(ScanToSIMSEnums.Branding), ConfigurationManager.AppSettings["Branding"].ToString(), true);
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:GetBranding - " + ex.Message);
      }

      return branding;
    }

    /// <summary>
    /// Returns the stored file path for one demo upload id, or an empty string when no row matches
    /// or the query fails.
    /// </summary>
    public static string GetDemoDocumentPath(string uploadID, string connectionString)
    {
      string filePath = "";
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("SELECT FilePath FROM DemoUploads WHERE DemoUploadID = @DemoUploadID", conn);
          command.Parameters.Add("@DemoUploadID", SqlDbType.NVarChar).Value = uploadID;

          // ExecuteScalar returns null when no row matches. A row whose FilePath is NULL gives
          // DBNull instead, whose ToString is also an empty string.
          object result = command.ExecuteScalar();
          if (result != null)
          {
            filePath = result.ToString();
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("GetDemoDocumentPath : " + uploadID + Environment.NewLine + ex.Message);
      }
      finally
      {
        conn.Close();
      }

      return filePath;
    }

    /// <summary>
    /// Returns an empty string for input shorter than seven characters, so every index used below
    /// is in range. Otherwise it joins fixed text segments with single characters of the input at
    /// positions 6, 6, 0, 1, 2, 6, 3 and 5 in that order; position 4 and anything past position 6
    /// are not used.
    /// </summary>
    public static string tmpString(string inString)
    {
      if (inString.Length < 7)
        return "";

      return "<KEY_PART_1>" + inString[6].ToString() + inString[6].ToString() + "<KEY_PART_2>" + inString[0].ToString() +
        inString[1].ToString() + "<KEY_PART_3>" + inString[2].ToString() + inString[6].ToString() + "<KEY_PART_4>" +
         inString[3].ToString() + "<KEY_PART_5>" + inString[5].ToString() + "<KEY_PART_6>";
    }

    /// <summary>
    /// Writes one ImportExportDetails row for each successfully processed document, all under the
    /// ImportExportID that LogResult returned. It also builds one summary result per pupil for
    /// display.
    /// </summary>
    public static List<ImportExportResult> LogResultDetail(int ID, List<PupilAndDocumentInfo> pupilsWithDocuments, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      List<ImportExportResult> results = new List<ImportExportResult>();
      try
      {
        SqlCommand command = new SqlCommand("INSERT INTO ImportExportDetails (ImportExportID , PersonID,DocumentName," +
          " DocumentType ,DocumentStatus,DocumentID) " +
          " VALUES " +
          " (@ImportExportID,@PersonID,@DocumentName," +
          "@DocumentType,@DocumentStatus,@DocumentID) ", conn);

        // The ImportExportID value is set once because it is the same for every row; only the
        // per-pupil and per-document values are reassigned inside the loops.
        command.Parameters.AddWithValue("@ImportExportID", ID);
        command.Parameters.Add("@PersonID", SqlDbType.Int);
        command.Parameters.Add("@DocumentName", SqlDbType.NVarChar);
        command.Parameters.Add("@DocumentType", SqlDbType.NVarChar);
        command.Parameters.Add("@DocumentStatus", SqlDbType.NVarChar);
        command.Parameters.Add("@DocumentID", SqlDbType.Int);

        using (conn)
        {
          conn.Open();
          foreach (PupilAndDocumentInfo pupilWith in pupilsWithDocuments)
          {
            // We are only adding pupils with documents at the moment
            ImportExportResult pupil = new ImportExportResult();
            command.Parameters["@PersonID"].Value = pupilWith.pupilInfo.PersonID;

            // Fill results
            pupil.Name = pupilWith.pupilInfo.Forename + " " + pupilWith.pupilInfo.Surname;
            pupil.UPN = pupilWith.pupilInfo.UPN;
            // Total counts every document of the pupil, successful or not. A pupil with 3
            // documents of which 2 succeeded shows "3 documents" but gets only 2 detail rows.
            pupil.Total = pupilWith.documentList.Count.ToString() + " documents";

            foreach (SimsDocument doc in pupilWith.documentList)
            {
              // We only add documents that imported successfully
              if (doc.ImportExportResult)
              {
                command.Parameters["@DocumentName"].Value = doc.AttachmentName;
                command.Parameters["@DocumentType"].Value = doc.DocumentType;
                command.Parameters["@DocumentStatus"].Value = doc.DocumentStatus;
                command.Parameters["@DocumentID"].Value = doc.ID;

                command.ExecuteNonQuery();
              }
            }

            // Add to results
            results.Add(pupil);
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:LogResultDetail - " + ex.Message);

      }
      finally
      {
        conn.Close();
      }
      return results;
    }

    /// <summary>
    /// Inserts one ImportExports header row and returns its identity value. The return is 0 when
    /// the insert fails, so a 0 here means no header was created. This call has to come before
    /// LogResultDetail or LogBulkImportDetail, which need the id it returns.
    /// </summary>
    public static int LogResult(string userName, string destLEAEstab, ScanToSIMSEnums.ImportExportType importExport, string fileName, string result, int pupilCount, int fileCount, string dbFriendlyName, string connectionString)
    {
      int ID = 0;
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        SqlCommand command = new SqlCommand("INSERT INTO Importexports (ImportExport,FileName ," +
          "ExternalLEAEstab ,ProcessDate ,  PupilsProcessed,FilesProcessed,Result,UserName,SIMSDBFriendlyName) " +
          " VALUES " +
          " (@ImportExport ,@FileName,@ExternalLEAEstab,@ProcessDate," +
          " @PupilsProcessed,@FilesProcessed, @Result,@UserName,@SIMSDBFriendlyName);SELECT SCOPE_IDENTITY();", conn);

        command.Parameters.AddWithValue("@ImportExport", (int)importExport);
        command.Parameters.AddWithValue("@FileName", fileName);
        command.Parameters.AddWithValue("@ExternalLEAEstab", destLEAEstab);
        command.Parameters.AddWithValue("@ProcessDate", DateTime.Now);
        command.Parameters.AddWithValue("@PupilsProcessed", pupilCount);
        command.Parameters.AddWithValue("@FilesProcessed", fileCount);
        command.Parameters.AddWithValue("@Result", result);
        command.Parameters.AddWithValue("@UserName", userName);
        command.Parameters.AddWithValue("@SIMSDBFriendlyName", dbFriendlyName);

        using (conn)
        {
          conn.Open();

          // SCOPE_IDENTITY() runs in the same batch and returns the identity created by the INSERT
          // above as a decimal. Its text, such as "42", is parsed back to an int.
          object result1 = command.ExecuteScalar();
          if (result1 != null)
          {
            ID = int.Parse(result1.ToString());
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:LogResult - " + ex.Message);

      }
      finally
      {
        conn.Close();
      }
      return ID;
    }

    /// <summary>
    /// Fills a DataSet with the detail rows for one import/export id; the table gets the adapter's
    /// default name. The adapter opens and closes the connection itself. Errors are swallowed
    /// without logging, and an empty DataSet comes back.
    /// </summary>
    public static DataSet GetLogResults(int ID, string connectionString)
    {
      DataSet results = new DataSet();
      try
      {
        SqlConnection conn = new SqlConnection(connectionString);
        SqlDataAdapter sqlDataAdapter = new SqlDataAdapter("SELECT  DocumentName, " +
          "DocumentType ,DocumentStatus " +
          "FROM ImportExportDetails WHERE ImportExportID=" + ID, conn);
        sqlDataAdapter.Fill(results);
      }
      catch
      {
      }

      return results;
    }

    /// <summary>
    /// Looks a user up by PIN and returns the user name, with the database friendly name through
    /// simsDbName. With no match both come back empty; with several matches the last row read wins.
    /// simsDbName is assigned before the try so it has a value on every path.
    /// </summary>
    public static string ValidateUser(string PIN, string connectionString, out string simsDbName)
    {
      string userName = "";
      simsDbName = "";

      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("SELECT UserName,SIMSDBFriendlyName FROM Users WHERE PINCode = @PINCode", conn);
          command.Parameters.Add("@PINCode", SqlDbType.NVarChar).Value = PIN;

          SqlDataReader reader = command.ExecuteReader();
          while (reader.Read())
          {
            userName = reader["UserName"].ToString();
            simsDbName = reader["SIMSDBFriendlyName"].ToString();
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("ValidateUser : " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
      return userName;
    }

    /// <summary>
    /// Adds a Users row for the name and database pair unless the same pair already exists, so
    /// repeated calls do not create duplicates. No PIN is set by this insert.
    /// </summary>
    public static void AddNewUser(string userName, string simsDbName, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          // The existence check and the insert run as one batch on the server, which saves a round
          // trip compared with a separate query first.
          SqlCommand command = new SqlCommand("IF NOT EXISTS (SELECT UserName FROM Users WHERE UserName=@UserName AND SIMSDBFriendlyName=@simsDbName) " +
            " INSERT INTO Users(UserName,SIMSDBFriendlyName) VALUES(@UserName,@simsDbName)", conn);
          command.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = userName;
          command.Parameters.Add("@simsDbName", SqlDbType.NVarChar).Value = simsDbName;

          command.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:AddNewUser - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Converts pupils into a DataTable whose columns are named "0" to "6". Consumers index by
    /// position: PersonID, Surname, Forename, AdmissionNumber, RegGroup, YearGroup, HouseGroup. The
    /// columns have the default string type, so every value is stored as text. A null list is
    /// caught, and the table comes back with its columns but no rows.
    /// </summary>
    public static DataTable PupilListToDataTable(List<PupilInformation> data)
    {
      DataTable result = new DataTable();
      result.Columns.Add("0");
      result.Columns.Add("1");
      result.Columns.Add("2");
      result.Columns.Add("3");
      result.Columns.Add("4");
      result.Columns.Add("5");
      result.Columns.Add("6");
      try
      {
        foreach (PupilInformation student in data)
        {
          DataRow row = result.NewRow();

          row["0"] = student.PersonID;
          row["1"] = student.Surname;
          row["2"] = student.Forename;
          row["3"] = student.AdmissionNumber;
          row["4"] = student.RegGroup;
          row["5"] = student.YearGroup;
          row["6"] = student.HouseGroup;

          result.Rows.Add(row);
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:PupilListToDataTable - " + ex.Message);
      }

      return result;
    }

    /// <summary>
    /// Inserts all the action logs into the database
    /// </summary>
    public static void LogActions(List<ActionLog> logs, string connectionString)
    {
      // Writes each ActionLog entry as one row, reusing one prepared parameter set. Logs before a
      // failing entry stay written; those after it are not written.
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand(" INSERT INTO ActionLog(ActionType," +
            "PersonID,PersonName,PersonType,DocumentType,DocumentStatus,Summary,Notes,DocumentName,ActionDate," +
            "UserName,SIMSDBFriendlyName) " +
            " VALUES(@ActionType,@PersonID,@PersonName,@PersonType,@DocumentType,@DocumentStatus,@Summary," +
            "@Notes,@DocumentName,@ActionDate,@UserName,@SIMSDBFriendlyName)",
            conn);

          command.Parameters.Add("@ActionType", SqlDbType.Int);
          command.Parameters.Add("@PersonID", SqlDbType.Int);
          command.Parameters.Add("@PersonName", SqlDbType.NVarChar);
          command.Parameters.Add("@PersonType", SqlDbType.Int);
          command.Parameters.Add("@DocumentType", SqlDbType.NVarChar);
          command.Parameters.Add("@DocumentStatus", SqlDbType.NVarChar);
          command.Parameters.Add("@Summary", SqlDbType.NVarChar);
          command.Parameters.Add("@Notes", SqlDbType.NVarChar);
          command.Parameters.Add("@DocumentName", SqlDbType.NVarChar);
          command.Parameters.Add("@ActionDate", SqlDbType.DateTime);
          command.Parameters.Add("@UserName", SqlDbType.NVarChar);
          command.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar);

          foreach (ActionLog log in logs)
          {
            command.Parameters["@ActionType"].Value = log.ActionType;
            command.Parameters["@PersonID"].Value = log.PersonID;
            command.Parameters["@PersonName"].Value = log.PersonName;
            command.Parameters["@PersonType"].Value = log.PersonType;
            command.Parameters["@DocumentType"].Value = log.DocumentType;
            command.Parameters["@DocumentStatus"].Value = log.DocumentStatus;
            command.Parameters["@Summary"].Value = log.Summary;
            command.Parameters["@Notes"].Value = log.Notes;
            command.Parameters["@DocumentName"].Value = log.DocumentName;
            command.Parameters["@ActionDate"].Value = log.ActionDate;
            command.Parameters["@UserName"].Value = log.UserName;
            command.Parameters["@SIMSDBFriendlyName"].Value = log.SIMSDBFriendlyName;

            command.ExecuteNonQuery();
          }
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:LogActions - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Writes bulk-import detail rows under ID: first one row per successful result marked
    /// "Successful", then one row per unmatched file marked "Failed".
    /// </summary>
    public static void LogBulkImportDetail(int ID, List<BulkImportResult> logs, List<string> failedFiles, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        SqlCommand command = new SqlCommand("INSERT INTO ImportExportDetails (ImportExportID , PersonID,DocumentName," +
          " DocumentType ,DocumentStatus,Result) " +
          " VALUES " +
          " (@ImportExportID,@PersonID,@DocumentName," +
          "@DocumentType,@DocumentStatus,@Result) ", conn);

        command.Parameters.AddWithValue("@ImportExportID", ID);
        command.Parameters.Add("@PersonID", SqlDbType.Int);
        command.Parameters.Add("@DocumentName", SqlDbType.NVarChar);
        command.Parameters.Add("@DocumentType", SqlDbType.NVarChar);
        command.Parameters.Add("@DocumentStatus", SqlDbType.NVarChar);
        command.Parameters.Add("@Result", SqlDbType.NVarChar);

        using (conn)
        {
          conn.Open();
          foreach (BulkImportResult data in logs)
          {
            // Successfully imported and recorded on SIMS
            command.Parameters["@PersonID"].Value = data.PersonID;
            command.Parameters["@DocumentName"].Value = data.UploadedFile;
            command.Parameters["@DocumentType"].Value = data.DocumentType;
            command.Parameters["@DocumentStatus"].Value = data.DocumentStatus;
            command.Parameters["@Result"].Value = "Successful";

            command.ExecuteNonQuery();
          }

          foreach (string failedFile in failedFiles)
          {
            // Unsuccessfully imported and recorded on SIMS - Unable to determine Person information from file
            command.Parameters["@PersonID"].Value = DBNull.Value;
            command.Parameters["@DocumentType"].Value = DBNull.Value;
            command.Parameters["@DocumentStatus"].Value = DBNull.Value;
            command.Parameters["@DocumentName"].Value = failedFile;
            command.Parameters["@Result"].Value = "Failed";

            command.ExecuteNonQuery();
          }
        }
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:LogBulkImportDetail - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Stores a demo-mode upload. The type code and status code are first translated to their
    /// display text by GetDemoDocType and GetDemoDocStatus, so DemoUploads holds readable values
    /// and not codes.
    /// </summary>
    public static void AddDocumentsDemoMode(string personID, string summary, string notes,
      string documentType, string documentStatus, string uploadedBy, string filePath, int personType, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("INSERT INTO DemoUploads(PersonID,Summary,Notes," +
            "DocumentType,DocumentStatus,UploadedOn,UploadedBy,FilePath,PersonType) " +
            " VALUES(@PersonID,@Summary,@Notes,@DocumentType,@DocumentStatus,@UploadedOn," +
            "@UploadedBy,@FilePath,@PersonType)", conn);

          command.Parameters.Add("@PersonID", SqlDbType.NVarChar).Value = personID;
          command.Parameters.Add("@Summary", SqlDbType.NVarChar).Value = summary;
          command.Parameters.Add("@Notes", SqlDbType.NVarChar).Value = notes;
          command.Parameters.Add("@DocumentType", SqlDbType.NVarChar).Value = GetDemoDocType(documentType);
          command.Parameters.Add("@DocumentStatus", SqlDbType.NVarChar).Value = GetDemoDocStatus(documentStatus);
          command.Parameters.Add("@UploadedOn", SqlDbType.DateTime).Value = DateTime.Now;
          command.Parameters.Add("@UploadedBy", SqlDbType.NVarChar).Value = uploadedBy;
          command.Parameters.Add("@FilePath", SqlDbType.NVarChar).Value = filePath;
          command.Parameters.Add("@PersonType", SqlDbType.Int).Value = personType;

          command.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("AddDocumentsDemoMode (WebUI) - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Maps a document category code to its display name. Matching is case-sensitive, and any code
    /// not listed, null included, falls back to "Not Specified". "Exams" must be passed in that
    /// mixed case to match.
    /// </summary>
    private static string GetDemoDocType(string docCategory)
    {
      string demoDocType = "Not Specified";
      try
      {
        switch (docCategory)
        {
          case "NOTSPEC": demoDocType = "Not Specified"; break;
          case "GENERAL": demoDocType = "General Document"; break;
          case "LETTER": demoDocType = "Letter"; break;
          case "SENDOC": demoDocType = "SEN Document"; break;
          case "SENFDESC": demoDocType = "SEN Full Description"; break;
          case "SENRINV": demoDocType = "SEN Review Invitation"; break;
          case "SENRRPT": demoDocType = "SEN Review Report"; break;
          case "STUDMED": demoDocType = "Student Medical Note"; break;
          case "PROF": demoDocType = "Profiles Document"; break;
          case "EMAAPPEAL": demoDocType = "EMA Appeal Document"; break;
          case "ASSESSMENT": demoDocType = "AM Individual Report"; break;
          case "Exams": demoDocType = "Statement of Results"; break;
          case "PEP": demoDocType = "Personal Education Plan"; break;
          // The value keeps the HTML entity text as written, so it reads as an ampersand only
          // where rendered as HTML.
          case "CLPDOC": demoDocType = "C&amp;LP Document"; break;
          case "IMPAIRNOTE": demoDocType = "Staff Impairment Note"; break;
          case "STFABSNOTE": demoDocType = "Staff Absence Note"; break;
          case "EMPMEDNOTE": demoDocType = "Staff Medical Note"; break;
          case "CONTRANOTE": demoDocType = "Staff Contract Note"; break;
          case "ENQUIRY": demoDocType = "Enquiry Documents"; break;
          case "COMMN": demoDocType = "Communication Documents"; break;
          case "BULLETIN": demoDocType = "School Bulletin"; break;
          case "SANOTE": demoDocType = "Staff Service Agreement Note"; break;
        }
      }
      catch (Exception ex)
      {
        ErrorLog("GetDemoDocType (WebUI) - " + ex.Message);
      }

      return demoDocType;
    }

    /// <summary>
    /// Maps status "0", "1" and "2" to Public, Private and Confidential; anything else, null
    /// included, gives Public.
    /// </summary>
    private static string GetDemoDocStatus(string docStatus)
    {
      string demoDocStatus = "Public";
      try
      {
        switch (docStatus)
        {
          case "0": demoDocStatus = "Public"; break;
          case "1": demoDocStatus = "Private"; break;
          case "2": demoDocStatus = "Confidential"; break;
        }
      }
      catch (Exception ex)
      {
        ErrorLog("GetDemoDocStatus (WebUI) - " + ex.Message);
      }

      return demoDocStatus;
    }

    /// <summary>
    /// Records one search with the server's current time, the user, the text searched, the person
    /// type and the database friendly name.
    /// </summary>
    public static void AddSearchHistory(string searchedBy, string searchText, int personType, string dbFriendlyName, string connectionString)
    {
      SqlConnection conn = new SqlConnection(connectionString);
      try
      {
        using (conn)
        {
          conn.Open();
          SqlCommand command = new SqlCommand("INSERT INTO SearchHistory(ActionDate,UserName,SearchText,PersonType,SIMSDBFriendlyName) " +
            " VALUES(@ActionDate,@UserName,@SearchText,@PersonType,@SIMSDBFriendlyName)", conn);

          command.Parameters.Add("@ActionDate", SqlDbType.DateTime).Value = DateTime.Now;
          command.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = searchedBy;
          command.Parameters.Add("@SearchText", SqlDbType.NVarChar).Value = searchText;
          command.Parameters.Add("@PersonType", SqlDbType.Int).Value = personType;
          command.Parameters.Add("@SIMSDBFriendlyName", SqlDbType.NVarChar).Value = dbFriendlyName;

          command.ExecuteNonQuery();
        }
        conn.Close();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils.AddSearchHistory - " + ex.Message);
      }
      finally
      {
        conn.Close();
      }
    }

    /// <summary>
    /// Gets the themeing assigned to website - BRAVENOR or GITS
    /// </summary>
    /// <returns></returns>
    public static ScanToSIMSEnums.Theme GetTheme()
    {
      // Default used when the Theme setting is missing or invalid.
      ScanToSIMSEnums.Theme theme = ScanToSIMSEnums.Theme.BRAVENOR;

      try
      {
        // Return the theme which has been configure, default to BRAVENOR
        theme = (ScanToSIMSEnums.Theme)Enum.Parse(typeof(ScanToSIMSEnums.Theme), ConfigurationManager.AppSettings["Theme"].ToString(), true);
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:GetTheme - " + ex.Message);
      }

      return theme;
    }

    /// <summary>
    /// Returns the app setting of that name, or defaultValue when the key is missing. A missing key
    /// makes ToString throw on null, which is logged. A key that is present with an empty value
    /// returns "", not the default.
    /// </summary>
    public static string GetValueFromConfig(string name, string defaultValue)
    {
      string Value = defaultValue;
      try
      {
        Value = ConfigurationManager.AppSettings[name].ToString();
      }
      catch (Exception ex)
      {
        ErrorLog("Utils:GetValueFromConfig - " + name + " : " + ex.Message);
      }
      return Value;
    }

  }

  #endregion
}
