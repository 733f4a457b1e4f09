/*
 * Declares what a SIMS bridge implementation must provide: setup, document listing, opening,
 * extraction, import and deletion, person and pupil lookups, permission checks and filter support.
 * It also declares two enums, one that names the kind of person an ID belongs to and one that says
 * where a given summary goes. Filter objects from the other files travel through
 * ReturnAdvancedFilters, GetFilteredStudentList and ReturnPreAdmissionFilters.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace SimsBridgeInterface
{
    /// <summary>
    /// Values run Agent 0, Contact 1, Staff 2, Student 3, Application 4, and each alias shares its
    /// member's number, so Pupil == Student is true and ToString on such a value may print either
    /// name. Unknown is set to -1, so it collides with none of them.
    /// </summary>
    public enum PersonType
    {
        Agent,
        Contact,
        Staff,
        Student,
        Application,
        // Names the callers and the plug-ins use for the members above.
        Pupil = Student, PreAdmission = Application, Applicant = Application, Applicants = Application, PEAPPLICANT = Application,
        /// <summary>
        /// Enum.Parse is case-sensitive by default, so "AGENCY" and "Agent" both give 0, but
        /// "agency" fails unless ignoreCase is passed.
        /// </summary>
        AGENCY = Agent, CONTACT = Contact, PESTAFF = Staff,
        // The "multiple people" pseudo ticket of a panel page, which is none of them.
        Unknown = -1
    }

    /// <summary>
    /// None, Before and After are 0, 1 and 2; every alias below equals None, so a value parsed from
    /// "Replace" or "OVERWRITE_EXISTING_WITH_NEW" behaves exactly as None.
    /// </summary>
    public enum SummaryAppendOptions
    {
        None,
        Before,
        After,
        // Names the callers use for leaving the summary as given.
        none = None, Default = None, Replace = None, OVERWRITE_EXISTING_WITH_NEW = None
    }

    public interface ISimsBridgeInterface
    {
        /// <summary>
        /// Default values come from the type named at the call site, so a call through this
        /// interface that omits server and database passes null, whatever defaults an
        /// implementation declares.
        /// </summary>
        void Initialize(string userName, string password, string server=null, string database=null);
        /// <summary>
        /// Implementations must assign fileName before returning normally, even when they return
        /// false.
        /// </summary>
        bool OpenDocument(int studentId, int docId, string savePath, PersonType personType, out string fileName);
        List<SimsDocument> GetStudentDocumentsSummary();
        List<SimsDocument> GetStaffDocumentsSummary();
        List<SimsDocument> GetContactsDocuments();
        List<SimsDocument> GetAgentsDocuments();
        /// <summary>
        /// An int argument binds to this overload and a PersonType argument binds to the one below
        /// it, because an enum value does not convert to int implicitly.
        /// </summary>
        List<SimsDocument> GetSpecificUserDocs(int personId, int PersonType);
        int ReturnSchoolId();
        int ReturnLeaId();
        string ReturnSchoolName();
        string ReturnSchoolNumber();
        string ReturnLeaNumber();
        string ReturnHeadTeacher();
        Image ReturnSchoolLogo();
        SimsSetupData ReturnSetupData();
        bool IsStudentsAvailable(bool writable);
        bool IsContactsAvailable(bool writable);
        bool IsAgentsAvailable(bool writable);
        bool IsStaffAvailable(bool writable);
        DataTable GetAgents();
        DataTable GetContacts();
        DataTable GetStaff();
        DataTable GetPupils(string status);
        DataTable GetPupilContacts(int pupilId);
        string[] GetPupilEmailAddresses(int pupilId);
        DataTable GetPupilDocumentCatagories(string[] pupilIds);
        PupilInformation GetPupilInformation(int pupilID);
        DataTable GetPupilSubDocumentCatagories(int pupilId, string masterCatagory);
        void AddDocuments(int[] personIds, PersonType PersonType, string docCatagory, int subCatagory, string docType, string notes, string summary, SummaryAppendOptions summaryOptions, string documentStatusCode, string[] filePaths);
        DataTable GetStaff(int filter);
        bool CanSeeStaffDocuments();
        bool CanSeeContactDocuments();
        bool CanSeeAgencyDocuments();
        bool CanSeeStudentMedical();
        bool CanSeeStudentSEN();
        bool CanSeeStudentDocuments();
        List<SimsDocument> GetSpecificUserDocs(int personId, PersonType personType);
        /// <summary>
        /// Because the list is passed by ref, an implementation may replace the caller's list
        /// object, not only edit its items.
        /// </summary>
        void LookupPupilIDs(ref List<PupilInformation> pupils);
        void LookupPupilIDs(ref List<PupilAndDocumentInfo> pupils);
        /// <summary>
        /// flags is a bit set, so options combine, e.g. IncludeMedical | IncludeNote gives 0x2 |
        /// 0x10 = 0x12; docInfoList must be assigned before a normal return.
        /// </summary>
        bool ExtractAllStudentDocsWithInfo(int studentId, string savePath, DocumentExportFlags flags, bool isDRADANORZip, out List<SimsDocument> docInfoList);
        List<PupilInformation> GetStudentList();
        SortedDictionary<string, AdvancedFilter> ReturnAdvancedFilters();
        void GetAdvancedfilterValues();
        List<PupilInformation> GetFilteredStudentList(List<int> PupildIds, List<SelectedFilter> filters, bool AndOr);

        /// <summary>
        /// This function deletes a document.
        /// </summary>
        void DeleteDocuments(int docID, int studentID, PersonType personType);

        PreAdmissionFilters ReturnPreAdmissionFilters();
        /// <summary>
        /// Returns a datatable representing the list of current pre-admission students
        /// </summary>
        DataTable GetPreAdmissionStudents(string forename, string surname, int intakeGroupID, int admissionGroupID, int applicationStatus, string tier, int houseID, bool getUPN = false);

        List<SimsDocument> GetApplicationsDocuments();

    }
}
