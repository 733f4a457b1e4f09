/*
 * Implements ISimsBridgeInterface by serving school data from a local XML dataset rather than a
 * live connection. Initialize must run first: it reads Data.xml from the folder given as the
 * username into an array of eleven tables, and the getter methods pick tables from that array by
 * index. School details come back as fixed constants. Setup data, pupil details and document
 * categories are built by filtering the loaded tables. Most document, filter and pre-admission
 * methods return empty, null or fixed values.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SimsBridgeInterface;
using System.Drawing;
using System.Xml;
using System.IO;

namespace SimsInterfaceDemo
{
    /// <summary>
    /// This is a demo of the SIMS interface, it demonstrates the functions in the DLL and can be extended upon when needed.
    /// 
    /// In this demo the data is simulated by the use of an xml file, the main data reading process is a module and extensible.
    /// </summary>
    public class ISimsInterfaceDemo : ISimsBridgeInterface
    {
        /// <summary>
        /// Holds the eleven tables in the order loadData fills them: 0 agents, 1 contacts, 2 staff,
        /// 3 students, 4 additional info, 5 category details, 6 doc types, 7 year groups, 8
        /// registration groups, 9 houses, 10 status codes. It is null until Initialize runs, so any
        /// getter that indexes it before then throws NullReferenceException.
        /// </summary>
        private DataTable[] data;

        #region Initialize

        public ISimsInterfaceDemo()
        {
        }

        /// <summary>
        /// Initalise the interface with a username and password
        /// </summary>
        public void Initialize(string username, string password, string server = null, string database = null)
        {
            // The username is used as a directory, so "C:\demo" reads "C:\demo\Data.xml". The
            // password, server and database are ignored. Calling this again replaces the whole
            // array, and ReadXml throws if the file is missing.
            data = loadData(username + "\\Data.xml", "00:00:00:00:00:00");
        }

        #endregion

        #region School Info

        /// <summary>
        /// Both ids are fixed values and are not taken from the loaded data.
        /// </summary>
        public int ReturnSchoolId()
        {
            return 0;
        }


        public int ReturnLeaId()
        {
            return 1;
        }
        /// <summary>
        /// Returns the school name
        /// </summary>
        public string ReturnSchoolName()
        {
            XmlDocument doc = new XmlDocument();
            string schoolName = "Sample Demo Academy";
            return schoolName;
        }

        /// <summary>
        /// Returns the school number
        /// </summary>
        public string ReturnSchoolNumber()
        {
            return "Sch1";
        }

        /// <summary>
        /// Returns the Local education authority number
        /// </summary>
        public string ReturnLeaNumber()
        {
            return "001";
        }

        /// <summary>
        /// Returns the head teacher name
        /// </summary>
        public string ReturnHeadTeacher()
        {
            XmlDocument doc = new XmlDocument();
            string leaderName = "Mr. H. Teacher";
            return leaderName;
        }


        /// <summary>
        /// Returns the Image of the Schools Logo
        /// </summary>
        public Image ReturnSchoolLogo()
        {
            XmlDocument doc = new XmlDocument();
            string path = "";

            // An image is returned only when the path is non-empty and the file exists; otherwise
            // the result is null. Image.FromFile keeps the file locked until the returned image is
            // disposed.
            if (!string.IsNullOrEmpty(path))
            {
                if (File.Exists(path))
                {
                    return Image.FromFile(path);
                }
                else
                    return null;
            }
            else
                return null;
        }
        #endregion

        #region Setup Data Stuff
        /// <summary>
        /// Builds the setup lookups from tables 6 to 9, keyed on each row's first column and
        /// described by its second. Dictionary.Add throws ArgumentException if a first-column value
        /// repeats within a table. The local variable shadows the field, which is why the tables
        /// are reached through this.data.
        /// </summary>
        public SimsSetupData ReturnSetupData()
        {
            SimsSetupData data = new SimsSetupData();
            data.DocumentTypes = new Dictionary<string, string>();
            data.HouseGroups = new Dictionary<string, DescriptionsClass>();
            data.RegistrationGroups = new Dictionary<string, DescriptionsClass>();
            data.YearGroups = new Dictionary<string, DescriptionsClass>();
            data.DocumentStatuses = new Dictionary<string, string>();

            // The document statuses are fixed here; table 10 (status codes) is loaded but not read
            // by this method.
            data.DocumentStatuses.Add("0", "Public");
            data.DocumentStatuses.Add("1", "Private");
            data.DocumentStatuses.Add("2", "Confidential");

            foreach (DataRow row in this.data[6].Rows)
            {
                data.DocumentTypes.Add(row.ItemArray[0].ToString(), row.ItemArray[1].ToString());
            }
            foreach (DataRow row in this.data[7].Rows)
            {
                // Column 1 fills both arguments of DescriptionsClass, so both descriptions carry
                // the same text.
                data.YearGroups.Add(row.ItemArray[0].ToString(), new DescriptionsClass(row.ItemArray[1].ToString(), row.ItemArray[1].ToString()));
            }
            foreach (DataRow row in this.data[8].Rows)
            {
                data.RegistrationGroups.Add(row.ItemArray[0].ToString(), new DescriptionsClass(row.ItemArray[1].ToString(), row.ItemArray[1].ToString()));
            }
            foreach (DataRow row in this.data[9].Rows)
            {
                data.HouseGroups.Add(row.ItemArray[0].ToString(), new DescriptionsClass(row.ItemArray[1].ToString(), row.ItemArray[1].ToString()));
            }
            return data;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Every availability check returns true, whatever the writable flag says.
        /// </summary>
        public bool IsStudentsAvailable(bool writable)
        {
            return true;
        }

        public bool IsContactsAvailable(bool writable)
        {
            return true;
        }

        public bool IsAgentsAvailable(bool writable)
        {
            return true;
        }

        public bool IsStaffAvailable(bool writable)
        {
            return true;
        }

        /// <summary>
        /// Returns the stored table itself rather than a copy, so a caller's edits show up in later
        /// calls.
        /// </summary>
        public DataTable GetAgents()
        {
            return data[0];
        }

        public DataTable GetContacts()
        {
            return data[1];
        }

        public DataTable GetStaff()
        {
            return data[2];
        }

        /// <summary>
        /// The status argument is ignored, so every call returns the full students table.
        /// </summary>
        public DataTable GetPupils(string status)
        {
            return data[3];
        }

        /// <summary>
        /// Returns columns named "0", "1" and "2", holding the category type, the heading, and a
        /// flag. The flag is "1" if table 5 has any row for that pupil and category, and "0"
        /// otherwise. For example, pupil "12" with category "MED" in table 4 and two matching
        /// detail rows gives ("MED", heading, "1"). A repeated id adds its rows again, and a null
        /// array throws.
        /// </summary>
        public DataTable GetPupilDocumentCatagories(string[] pupilIds)
        {
            DataTable categories = new DataTable();
            for (int i = 0; i < 3; i++)
            {
                categories.Columns.Add(i.ToString());
            }

            foreach (string pupilId in pupilIds)
            {
                // Filter values are quoted as strings. The escape doubles single quotes, so O'Neil
                // becomes 'O''Neil' and the expression stays well formed.
                DataRow[] s = this.data[4].Select("[PersonID] = '" + EscapeFilterValue(pupilId) + "'");
                for (int i = 0; i < s.Length; i++)
                {
                    string status = "";
                    if (this.data[5].Select("[PersonID] = '" + EscapeFilterValue(pupilId) + "' AND [CatagoryType] = '" + EscapeFilterValue(s[i]["CatagoryType"].ToString()) + "'").Length == 0)
                    {
                        status = "0";
                    }
                    else
                    {
                        status = "1";
                    }
                    categories.Rows.Add(new object[] { s[i]["CatagoryType"].ToString(), s[i]["CatagoryHeading"].ToString(), status });
                }
            }
            return categories;
        }

        /// <summary>
        /// Returns columns "0" (detail id) and "1" (description) for one pupil and category. An
        /// unmatched pair gives an empty table.
        /// </summary>
        public DataTable GetPupilSubDocumentCatagories(int pupilId, string masterCatagory)
        {
            DataTable categories = new DataTable();
            for (int i = 0; i < 2; i++)
            {
                categories.Columns.Add(i.ToString());
            }
            // The pupil id is an int, so only the category needs escaping.
            DataRow[] s = data[5].Select("[PersonID] = '" + pupilId.ToString() + "' AND [CatagoryType] = '" + EscapeFilterValue(masterCatagory) + "'");
            for (int i = 0; i < s.Length; i++)
            {
                categories.Rows.Add(new object[] { s[i]["DetailID"].ToString(), s[i]["DetailDesc"].ToString() });
            }
            return categories;
        }

        /// <summary>
        /// A null value becomes the empty string before single quotes are doubled.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Accepts the documents and stores nothing.
        /// </summary>
        public void AddDocuments(int[] personIds, PersonType PersonType, string docCatagory, int subCatagory, string docType, string notes, string summary, SummaryAppendOptions summaryOptions, string documentStatusCode, string[] filePaths)
        {
        }

        /// <summary>
        /// Reads the matched row by position: 1 surname, 2 forename, 3 admission number, 4
        /// registration group, 5 year group, 6 house. The students table therefore needs at least
        /// seven columns.
        /// </summary>
        public PupilInformation GetPupilInformation(int pupilID)
        {
            PupilInformation pupil = new PupilInformation();

            // Matches on the first column of the students table, whatever its name (the grid
            // service renames the columns "0".."6"); an unknown id gives an empty array and
            // indexing [0] throws IndexOutOfRangeException.
            DataRow row = data[3].Select("[" + data[3].Columns[0].ColumnName + "] = '" + pupilID.ToString() + "'")[0];
            pupil.Forename = row.ItemArray[2].ToString();
            pupil.Surname = row.ItemArray[1].ToString();
            pupil.AdmissionNumber = row.ItemArray[3].ToString();
            pupil.RegGroup = row.ItemArray[4].ToString();
            pupil.YearGroup = row.ItemArray[5].ToString();
            pupil.HouseGroup = row.ItemArray[6].ToString();

            return pupil;
        }



        #endregion

        #region Load Data

        /// <summary>
        /// XmlReadMode.ReadSchema applies the file's inline schema. Every named table must be
        /// present, because a missing one makes ds.Tables[name] null and Copy throws
        /// NullReferenceException. Copy detaches each table from the dataset so it can be renamed.
        /// Each name is the macAddress prefix followed by a fixed suffix.
        /// </summary>
        private DataTable[] loadData(string location, string macAddress)
        {
            DataSet ds = new DataSet();

            ds.ReadXml(location, XmlReadMode.ReadSchema);
            DataTable[] data = new DataTable[11];
            data[0] = ds.Tables["Agents"].Copy();
            data[0].TableName = macAddress + "SIMS0";
            data[1] = ds.Tables["Contacts"].Copy();
            data[1].TableName = macAddress + "SIMS1";
            data[2] = ds.Tables["Staff"].Copy();
            data[2].TableName = macAddress + "SIMS2";
            data[3] = ds.Tables["Students"].Copy();
            data[3].TableName = macAddress + "SIMS3";
            data[4] = ds.Tables["StudentAdditionalInfo"].Copy();
            data[4].TableName = macAddress + "StudentAdditionalInfo";
            data[5] = ds.Tables["StudentDocCatagoryDetails"].Copy();
            data[5].TableName = macAddress + "StudentDocCatagoryDetails";
            data[6] = ds.Tables["DocTypes"].Copy();
            data[6].TableName = macAddress + "DocTypes";
            data[7] = ds.Tables["YearGroups"].Copy();
            data[7].TableName = macAddress + "YearGroups";
            data[8] = ds.Tables["RegistrationGroups"].Copy();
            data[8].TableName = macAddress + "RegistrationGroups";
            data[9] = ds.Tables["Houses"].Copy();
            data[9].TableName = macAddress + "Houses";
            data[10] = ds.Tables["StatusCodes"].Copy();
            data[10].TableName = macAddress + "StatusCodes";
            return data;
        }

        #endregion

        #region New Methods

        /// <summary>
        /// Always reports failure with an empty file name, and nothing is written to savePath.
        /// </summary>
        public bool OpenDocument(int studentId, int docId, string savePath, string personType, out string fileName)
        {
            fileName = "";
            return false;
        }

        #endregion
        #region New 

        /// <summary>
        /// These summary and lookup methods return null rather than empty lists, so callers must
        /// check for null.
        /// </summary>
        public List<SimsDocument> GetStudentDocumentsSummary()
        {
            return null;
        }

        public List<SimsDocument> GetStaffDocumentsSummary()
        {
            return null;
        }

        public List<SimsDocument> GetContactsDocuments()
        {
            return null;
        }

        public List<SimsDocument> GetAgentsDocuments()
        {
            return null;
        }

        public DataTable GetPupilContacts(int pupilId)
        {
            return null;
        }

        public List<SimsDocument> GetSpecificUserDocs(int personId, int PersonType)
        {
            return null;
        }

        public string[] GetPupilEmailAddresses(int pupilId)
        {
            return null;
        }

        /// <summary>
        /// The filter is ignored, and the result is the same stored staff table that GetStaff()
        /// returns.
        /// </summary>
        public DataTable GetStaff(int filter)
        {
            return data[2];
        }

        /// <summary>
        /// Every permission check returns true.
        /// </summary>
        public bool CanSeeStaffDocuments()
        {
            return true;
        }

        public bool CanSeeContactDocuments()
        {
            return true;
        }

        public bool CanSeeAgencyDocuments()
        {
            return true;
        }

        public bool CanSeeStudentMedical()
        {
            return true;
        }

        public bool CanSeeStudentSEN()
        {
            return true;
        }

        public bool CanSeeStudentDocuments()
        {
            return true;
        }

        public List<SimsDocument> GetSpecificUserDocs(int personId, PersonType personType)
        {
            return null;
        }

        /// <summary>
        /// Both LookupPupilIDs overloads leave the passed list unchanged.
        /// </summary>
        public void LookupPupilIDs(ref List<PupilInformation> pupils)
        {
        }

        public void LookupPupilIDs(ref List<PupilAndDocumentInfo> pupils)
        {
        }

        #endregion

        /// <summary>
        /// Reports success with an empty list, and no files are extracted to savePath.
        /// </summary>
        public bool ExtractAllStudentDocsWithInfo(int studentId, string savePath, DocumentExportFlags flags, bool isDRADANORZip, out List<SimsDocument> docInfoList)
        {
            docInfoList = new List<SimsDocument>();
            return true;
        }

        /// <summary>
        /// These list and filter methods return new empty collections, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public List<PupilInformation> GetStudentList()
        {
            return new List<PupilInformation>();
        }

        public SortedDictionary<string, AdvancedFilter> ReturnAdvancedFilters()
        {
            return new SortedDictionary<string, AdvancedFilter>();
        }
        public void GetAdvancedfilterValues()
        {
        }

        /// <summary>
        /// The ids, filters and AndOr flag are all ignored.
        /// </summary>
        public List<PupilInformation> GetFilteredStudentList(List<int> PupildIds, List<SelectedFilter> filters,bool AndOr)
        {
            return new List<PupilInformation>();
        }

        /// <summary>
        /// Removes nothing.
        /// </summary>
        public void DeleteDocuments(int docID, int studentID, PersonType personType)
        {
        }

        public PreAdmissionFilters ReturnPreAdmissionFilters()
        {
            return new PreAdmissionFilters();
        }

        /// <summary>
        /// Both overloads return a new DataTable with no columns or rows, whatever the search
        /// arguments are.
        /// </summary>
        public DataTable GetPreAdmissionStudents(string forename, string surname, int intakeGroupID, int admissionGroupID, int applicationStatus, string tier, int houseID)
        {
            return new DataTable();
        }

        /// <summary>
        /// Behaves like the string-typed overload: it returns false with an empty file name.
        /// </summary>
        public bool OpenDocument(int studentId, int docId, string savePath, PersonType personType, out string fileName)
        {
            fileName = "";
            return false;
        }

        public List<SimsDocument> GetApplicationsDocuments()
        {
            return new List<SimsDocument>();
        }

        public DataTable GetPreAdmissionStudents(string forename, string surname, int intakeGroupID, int admissionGroupID, int applicationStatus, string tier, int houseID, bool getUPN = false)
        {
            return new DataTable();
        }
    }
}
