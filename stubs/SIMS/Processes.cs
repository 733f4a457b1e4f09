// Stand-in for the SIMS API's process namespaces (SIMS.Processes, SIMS.Processes.Admissions): the members that
// 006_SimsBridge/src/Bridge.cs calls, over the school in SIMSSchool.txt and the documents in SIMSDocuments (School.cs).
// Login checks the server and database (given, or else the first that connect.ini lists under [SIMSDatabases]
// as Server0 / DatabaseName0, read in the current folder or else the runtime folder, where the site and the service
// put it) and the user name and password against the school file's login record; a mismatch throws.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using SIMS.Entities;
using SIMS.Entities.Admissions;

namespace SIMS.Processes
{
    public class Login
    {
        private readonly string server, database;

        public Login()
        {
            string ini = Path.Combine(Environment.CurrentDirectory, "connect.ini");
            if (!File.Exists(ini))
                ini = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "connect.ini");
            var values = File.ReadAllLines(ini).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToLookup(p => p[0].Trim(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
            server = values["Server0"].FirstOrDefault();
            database = values["DatabaseName0"].FirstOrDefault();
        }

        public Login(string server, string database)
        {
            this.server = server;
            this.database = database;
        }

        public int GetDatabaseSignature(string userName, string password, string application, bool thirdParty)
        {
            string[] login = School.Rows("login").First();
            if (server != login[1] || database != login[2])
                throw new Exception("Cannot open SIMS database " + database + " on server " + server);
            if (userName != login[3] || password != login[4])
                throw new Exception("Login failed: incorrect user name or password");
            return 1;
        }

        public void Init(int signature, string userName, string password)
        {
            School.LoggedIn = true;
            string[] s = School.Rows("school").First();
            Cache.CurrentSchool = new SchoolInfo { SchoolId = int.Parse(s[1]), SchoolName = s[2], SchoolNumber = s[3], LEAId = int.Parse(s[4]), LEANumber = s[5], HeadTeacher = s[6] };
            DocumentStore.User = int.Parse(School.Rows("login").First()[5]); // the staff id of the user, the documents' creator
        }
    }

    public class DocManagementCache
    {
        public static void Populate()
        {
            SIMS.Entities.DocManagementCache.DocumentTypes.Clear();
            SIMS.Entities.DocManagementCache.DocumentTypes.AddRange(School.Rows("doctype").Select(r => new DocumentType { Code = r[1], Description = r[2], MajorEntityCode = r[3] }));
            SIMS.Entities.DocManagementCache.DocumentStatuss.Clear();
            SIMS.Entities.DocManagementCache.DocumentStatuss.AddRange(School.Rows("docstatus").Select(r => new DocumentStatus { Code = r[1], Description = r[2] }));
        }
    }
    public class DocumentServers { }

    public class MaintainHomeSchool
    {
        public HomeSchool HomeSchool;
        public void Load(int schoolId, bool withLogo, string code) => HomeSchool = new HomeSchool();
    }
    public class HomeSchool { public Image Logo; }

    public class StudentBrowseProcess
    {
        public GroupList<House> Houses = new GroupList<House>("House");
        public GroupList<RegistrationGroup> RegistrationGroups = new GroupList<RegistrationGroup>("Reg");
        public GroupList<YearGroup> YearGroups = new GroupList<YearGroup>("Year");
        public Lookup RegistrationGroupAny = new Lookup { Code = Cache.WildcardAny }, YearGroupAny = new Lookup { Code = Cache.WildcardAny },
            HouseAny = new Lookup { Code = Cache.WildcardAny }, TierAny = new Lookup { Code = Cache.WildcardAny };

        // The pupils whose statuses (school file) include the given one; the other arguments are the callers' wildcards.
        public IEnumerable<StudentSummary> GetStudents(string status, string surname, string forename, string regGroup, string yearGroup,
            string house, string tier, DateTime date, bool flag)
        {
            status = status == "CurrentOnRoll" ? "On Roll" : status == "CurrentGuest" ? "Guest" : status;
            return School.Rows("pupil").Where(r => r[12].Split(',').Contains(status)).Select(r => new StudentSummary
            {
                PersonID = int.Parse(r[1]), ID = int.Parse(r[1]), Surname = r[2], Forename = r[3], ChosenName = r[4], AdmissionNumber = r[8],
                LegalListName = r[2] + ", " + r[3], YearGroupAttribute = new Attr<string> { Value = r[9] },
                RegGroupAttribute = new Attr<string> { Value = r[10] }, HouseAttribute = new Attr<string> { Value = r[11] }
            });
        }
    }

    public class EditStudentInformation
    {
        public Student Student;

        // Leaves Student null for an id that is no pupil's.
        public void Load(IIDEntity person, DateTime date)
        {
            string[] r = School.Row("pupil", person.ID);
            if (r == null)
                return;
            DateTime admitted = School.Date(r[13]);
            Student = new Student
            {
                ID = person.ID, Surname = r[2], Forename = r[3], LegalListName = r[2] + ", " + r[3], UPN = r[7], AdmissionNumber = r[8], DateOfAdmission = admitted,
                YearGroup = new GroupList<YearGroup>("Year").ItemsByShortName(r[9]).FirstOrDefault(),
                RegGroup = new GroupList<RegistrationGroup>("Reg").ItemsByShortName(r[10]).FirstOrDefault(),
                House = new GroupList<House>("House").ItemsByShortName(r[11]).FirstOrDefault(),
                AdditionalInformation = new AdditionalInformation { DateOfAdmission = admitted, DateOfBirth = School.Date(r[6]) }
            };
        }
    }
    public class EditStudentInformationReadOnly : EditStudentInformation { }

    public class MaintainExclusionDetails
    {
        public IIDEntity StudentSummaryEntity;
        public List<StudentExclusion> StudentExclusions;
        public void LoadExclusionDetails() => StudentExclusions = new List<StudentExclusion>();
    }
    public class MaintainBehaviourDetails
    {
        public StudentBehaviour StudentBehaviour;
        public void LoadBehaviourDetails(IIDEntity student) => StudentBehaviour = new StudentBehaviour();
    }
    public class EditSENStudent
    {
        public SENStudent Student;
        public void Load(IIDEntity student, DateTime date) => Student = new SENStudent();
    }
    public class EditSENProvision
    {
        public SENProvision Provision;
        public EditSENProvision(SENStudent student, SENProvision provision) => Provision = provision;
    }
    public class EditSENEvent
    {
        public SENEvent Event;
        public EditSENEvent(SENStudent student, SENEvent senEvent) => Event = senEvent;
    }

    public class BrowseEmployee
    {
        public List<EmployeeSummary> Employees;
        // What each EmployeeFilter code (SimsSetupData.StaffStatusCodes) asks of a staff record's kind and status.
        static readonly string[] filters = { null, "Teaching Leaver", "Teaching Current", "Support Current", "", "Current", "Future", "Support Leaver", "Leaver" };

        public void Load(EmployeeFilter filter, string surname, string forename, string code, string role, string post, bool flag, DateTime date)
        {
            Employees = School.Rows("staff").Where(r => filters[(int)filter].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).All(r[6].Split(' ').Contains))
                .Select(r => new EmployeeSummary { PersonID = int.Parse(r[1]), ID = int.Parse(r[1]), Title = r[2], Surname = r[3], Forename = r[4], LegalSurname = r[3], EmployeeCode = r[5] })
                .ToList();
        }
    }
    public class EditEmployee
    {
        public Employee Employee;

        // Loads the title and surname of any person, as Bridge also reads agents and contacts this way.
        public void Load(int personId, DateTime date)
        {
            string[] r = new[] { "staff", "contact", "agent" }.Select(kind => School.Row(kind, personId)).FirstOrDefault(row => row != null);
            if (r != null)
                Employee = new Employee { ID = personId, PersonID = personId, Title = r[2], LegalSurname = r[3] };
        }
    }

    public class BrowseAgent
    {
        public List<AgentSummary> Agents;

        public void Browse(string surname, string forename, string code, string type, Agency agency, bool flag, DateTime date)
        {
            Agents = School.Rows("agent").Select(r => new AgentSummary
            { PersonID = int.Parse(r[1]), ID = int.Parse(r[1]), Title = new Lookup { Description = r[2] }, Surname = r[3], Forename = r[4], LegalSurname = r[3] }).ToList();
        }
    }
    public class EditAgent
    {
        public Agent Agent;
        public void Load(int personId, DateTime date) => Agent = School.Row("agent", personId) == null ? null : new Agent { ID = personId, PersonID = personId };
    }

    public class BrowseContacts
    {
        public List<ContactSummary> ContactSummarys;

        public void Search(string surname, string forename, string a, string b)
        {
            ContactSummarys = School.Rows("contact").Select(r => new ContactSummary
            { PersonID = int.Parse(r[1]), ID = int.Parse(r[1]), Title = new Lookup { Description = r[2] }, Surname = r[3], Forename = r[4], LegalSurname = r[3] }).ToList();
        }
    }
    public class EditContact
    {
        public Contact Contact;

        public void Populate(IIDEntity person)
        {
            string[] r = School.Row("contact", person.ID);
            if (r != null)
                Contact = new Contact { ID = person.ID, PersonID = person.ID, Title = new Lookup { Description = r[2] }, Surname = r[3], Forename = r[4] };
        }
    }

    // The documents of one entity; Save writes the new ones (with their attachment) and the deleted ones to the store.
    public class ManageEntityDocuments
    {
        private readonly IDocumentLinkedEntity entity;
        public DocumentedEntity Entity = new DocumentedEntity();

        public ManageEntityDocuments(IDocumentLinkedEntity entity)
        {
            this.entity = entity;
            Entity.Documents.AddRange(School.ReadIndex().Where(r => r[1] == entity.EntityType.Code && r[2] == entity.ID.ToString()).Select(r => new Document(null, 0)
            {
                ID = int.Parse(r[0]), DocumentType = SIMS.Entities.DocManagementCache.DocumentTypes.ItemByCode(r[3]),
                DocumentStatus = SIMS.Entities.DocManagementCache.DocumentStatuss.ItemByCode(r[4]),
                SummaryAttribute = { Value = r[5] }, NoteAttribute = { Value = r[6] }, AttachmentNameAttribute = { Value = r[7] },
                CreatedByIDAttribute = { Value = int.Parse(r[8]) }, LastModificationDate = School.Date(r[9]), Deleted = r[10] == "True"
            }));
        }

        public void Save()
        {
            List<string[]> rows = School.ReadIndex();
            foreach (Document d in Entity.Documents)
            {
                if (d.State == DocumentState.Create)
                {
                    d.ID = rows.Count + 1;
                    d.AttachmentNameAttribute.Value = Path.GetFileName(d.LocalFilename);
                    d.CreatedByIDAttribute.Value = DocumentStore.User;
                    d.LastModificationDate = DateTime.Now;
                    d.State = DocumentState.Unchanged;
                    Directory.CreateDirectory(School.Documents);
                    File.Copy(d.LocalFilename, DocumentStore.File(d), true);
                    rows.Add(new[] { d.ID.ToString(), entity.EntityType.Code, entity.ID.ToString(), d.DocumentType?.Code, d.DocumentStatus?.Code,
                        d.Summary, d.Note, d.AttachmentName, d.CreatedByIDAttribute.Value.ToString(), d.LastModificationDate.ToString("s"), "False" });
                }
                else if (d.Deleted)
                    rows[d.ID - 1][10] = "True";
            }
            School.WriteIndex(rows);
        }
    }
    public class DocumentedEntity { public Documents Documents = new Documents(); }

    internal static class DocumentStore
    {
        internal static int User;
        internal static string File(Document d) => Path.Combine(School.Documents, d.ID + ".bin");
    }
    public static class DocumentManagement
    {
        public static bool DownloadAttachment(Document document, string fullPath, bool flag)
        {
            File.WriteAllBytes(fullPath, File.ReadAllBytes(DocumentStore.File(document)));
            return true;
        }
    }

    // The school's pupils as the third-party XML feed, and its ethnic and free school meal groups.
    public class TPPersonStudent
    {
        public string GetXmlStudents()
        {
            return new XElement("SuperStarReport", School.Rows("pupil").Select(r => new XElement("Student",
                new XElement("PersonID", r[1]), new XElement("Surname", r[2]), new XElement("Forename", r[3]), new XElement("Gender", r[5] == "F" ? "Female" : "Male"),
                new XElement("DOB", r[6]), new XElement("UPN", r[7]), new XElement("AdmissionNumber", r[8]),
                new XElement("YearGroup", new GroupList<YearGroup>("Year").ItemsByShortName(r[9]).FirstOrDefault()?.Description),
                new XElement("RegGroup", new GroupList<RegistrationGroup>("Reg").ItemsByShortName(r[10]).FirstOrDefault()?.Description),
                new XElement("House", new GroupList<House>("House").ItemsByShortName(r[11]).FirstOrDefault()?.Description), new XElement("AdmissionDate", r[13]),
                new XElement("HomeLanguage", r[14]), new XElement("Religion", r[15])))).ToString();
        }
    }
    public class TPGroupManagement
    {
        public string GetXmlGroups(DateTime date, string kind)
        {
            return new XElement("Groups", School.Rows("pgroup").Where(r => r[1] == kind).Select(r => new XElement("Group",
                new XElement("BaseGroupID", r[2]), new XElement("Description", r[3])))).ToString();
        }

        public string GetXmlMemberships(DateTime date, XmlDocument groups)
        {
            var ids = groups.SelectNodes("//BaseGroupID").Cast<XmlNode>().Select(n => n.InnerText).ToList();
            return new XElement("Memberships", School.Rows("pgroup").Where(r => ids.Contains(r[2])).SelectMany(r => r[5].Split(',').Select(id =>
                new XElement("Membership", new XElement("PersonID", id), new XElement("StartDate", r[4]), new XElement("EndDate", ""))))).ToString();
        }
    }
}

namespace SIMS.Processes.Admissions
{
    public class ApplicationBrowser
    {
        public List<Application> Applications;
        public List<ApplicationStatus> ApplicationStatusCollection = School.Rows("appstatus").Select(r => new ApplicationStatus { ID = int.Parse(r[1]), Description = r[2] }).ToList();
        public List<IntakeGroup> IntakeGroups = School.Rows("intake").Select(r => new IntakeGroup { ID = int.Parse(r[1]), Name = r[2] }).ToList();
        public List<AdmissionGroup> AdmissionGroups = School.Rows("admgroup").Select(r => new AdmissionGroup { ID = int.Parse(r[1]), Name = r[2] }).ToList();
        public List<Tier> Tiers;

        // Empty names and negative ids match every application.
        public void Search(string forename, string surname, int intakeGroupId, int admissionGroupId, int statusId, string tier, int houseId)
        {
            Applications = School.Rows("applicant").Select(r => new Application
            {
                ID = int.Parse(r[1]), HouseID = int.Parse(r[9]),
                Applicant = new Applicant { ID = int.Parse(r[2]), Surname = r[3], Forename = r[4], LegalListName = r[3] + ", " + r[4], DateOfBirth = School.Date(r[5]), UniquePupilNo = r[6] },
                AppliedIntakeGroup = IntakeGroups.First(g => g.ID == int.Parse(r[7])), AppliedAdmissionGroup = AdmissionGroups.First(g => g.ID == int.Parse(r[8])),
                HouseName = new GroupList<House>("House").First(h => h.ID == int.Parse(r[9])).Description,
                Status = ApplicationStatusCollection.First(s => s.ID == int.Parse(r[10]))
            }).Where(a => (forename == "" || a.Applicant.Forename == forename) && (surname == "" || a.Applicant.Surname == surname)
                && (intakeGroupId < 0 || a.AppliedIntakeGroup.ID == intakeGroupId) && (admissionGroupId < 0 || a.AppliedAdmissionGroup.ID == admissionGroupId)
                && (statusId < 0 || a.Status.ID == statusId) && (houseId < 0 || a.HouseID == houseId)).ToList();
        }
    }
    public class MaintainApplication
    {
        public Applicant DetailedApplication;

        public void RetrieveApplication(int applicationId)
        {
            ApplicationBrowser browser = new ApplicationBrowser();
            browser.Search("", "", -1, -1, -1, "*", -1);
            DetailedApplication = browser.Applications.First(a => a.ID == applicationId).Applicant;
        }
    }
}
