// Stand-in for the SIMS API's entity namespaces (SIMS.Entities, SIMS.Entities.Admissions): the members that
// 006_SimsBridge/src/Bridge.cs uses, filled from the school in SIMSSchool.txt (School.cs). The records the
// school file does not describe (addresses, phones, e-mails, medical, exclusion, behaviour and SEN records)
// are empty lists. Helper types reached only through members (Attr, Lookup, Coll, ...) are named freely.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SIMS.Entities
{
    public static class Cache
    {
        public static readonly string WildcardAny = "*";
        public static bool ThirdPartyLogin;
        public static readonly DatabaseInfo CurrentDatabase = new DatabaseInfo();
        public static SchoolInfo CurrentSchool;
        // The one user of the school may view and update every domain.
        public static readonly DomainRights InformationDomains = new DomainRights();
    }

    public class DatabaseInfo { public DatabaseMode DatabaseMode; }
    public class DatabaseMode { public DatabaseMode(bool readOnly) { } }
    public class DomainRights
    {
        public bool ViewPermitted(InformationDomainEnum domain) => true;
        public bool UpdatePermitted(InformationDomainEnum domain) => true;
    }

    public class SchoolInfo
    {
        public int SchoolId, LEAId;
        public string SchoolName, SchoolNumber, LEANumber, HeadTeacher;
    }

    public enum InformationDomainEnum
    {
        StudentPersonalBasic, Attendance, SENSENBasic, BehaviourTrackingBasic, RegistrationSchoolInformation, ContactContactDetails,
        AgencyAgentsGeneral, EmployeeGeneral, EmployeeDocuments, ContactDocuments, AdmissionsApplicationAdmissionsHub
    }
    public enum StudentFilter { CurrentOnRoll, CurrentGuest }
    // The codes of SimsBridgeInterface.SimsSetupData.StaffStatusCodes; BrowseEmployee reads the others as ints.
    public enum EmployeeFilter { CurrentAll = 5 }
    public enum DocumentState { Unchanged, Create }

    public class Attr<T>
    {
        public T Value;
        public bool IsNull => Value == null;
    }
    public class Lookup
    {
        public string Code, Description;
        public Attr<string> CodeAttribute => new Attr<string> { Value = Code };
        public override string ToString() => Description;
    }
    public class Coll<T>
    {
        public List<T> Value = new List<T>();
        public T Item(int i) => Value[i];
    }

    // Year groups, registration groups and houses (group records of the school file).
    public class SchoolGroup
    {
        public int ID;
        public string ShortName, Description, Active = "A";
    }
    public class House : SchoolGroup { }
    public class RegistrationGroup : SchoolGroup { }
    public class YearGroup : SchoolGroup { }
    public class AbstractGroups : List<SchoolGroup>
    {
        public SchoolGroup Item(int i) => this[i];
    }
    public class GroupList<T> : List<T> where T : SchoolGroup, new()
    {
        public GroupList(string kind) => AddRange(School.Rows("group").Where(r => r[1] == kind)
            .Select(r => new T { ID = int.Parse(r[2]), ShortName = r[3], Description = r[4] }));
        public AbstractGroups ItemsByShortName(string shortName)
        {
            AbstractGroups groups = new AbstractGroups();
            groups.AddRange(this.Where(g => g.ShortName == shortName));
            return groups;
        }
    }

    public interface IIDEntity { int ID { get; } }
    public class Person : IIDEntity
    {
        public Person(int id) => ID = id;
        public int ID { get; }
    }
    public class PersonID : Person { public PersonID(int id) : base(id) { } }

    public class StudentSummary
    {
        public int PersonID, ID;
        public string Surname, Forename, ChosenName, AdmissionNumber, LegalListName;
        public Attr<string> RegGroupAttribute, YearGroupAttribute, HouseAttribute;
    }
    public class Student
    {
        public int ID;
        public string Forename, Surname, LegalListName, UPN, AdmissionNumber;
        public DateTime DateOfAdmission;
        public SchoolGroup RegGroup, YearGroup, House;
        public AdditionalInformation AdditionalInformation;
        public Communication Communication = new Communication();
        public List<Address> AddressCollection = new List<Address>();
        public Coll<StudentMedicalCondition> MedicalConditions = new Coll<StudentMedicalCondition>();
        public Coll<StudentMedicalEvent> MedicalEvents = new Coll<StudentMedicalEvent>();
        public Coll<StudentContact> StudentContacts = new Coll<StudentContact>();
    }
    public class AdditionalInformation { public DateTime DateOfAdmission, DateOfBirth; }
    public class Communication
    {
        public TelephoneCollection Phones = new TelephoneCollection();
        public EMailCollection Emails = new EMailCollection();
    }
    public class Address { public string HouseNumber, Street, Town, County, Postcode; }
    public class Telephone { public Lookup Location, Main; public string Number; }
    public class EMail { public Lookup Location, Main; public string Address; }
    public class TelephoneCollection : Coll<Telephone> { }
    public class EMailCollection : Coll<EMail> { }
    public class StudentContact { public int ContactPerson; public bool Correspondence; }
    public class StudentRelationshipExt { public int Priority; public bool Correspondence; public StudentSummary Student; }
    public class StudentRelationships : Coll<StudentRelationshipExt> { }
    public class StudentMedicalCondition { public int PerMedicalConditionId; public string ConditionDescription; public DateTime InformationReceivedOn; }
    public class StudentMedicalEvent { public int PerMedicalEventId; public DateTime EventDate; public string EventDescription; }
    public class StudentExclusion { public int ExclusionId; public DateTime StartDate, EndDate; public string ExclusionReason; }
    public class Behaviour { public int ID; public DateTime EventDate; public Attr<Lookup> BehaviourTypeAttribute; public string Description; }
    public class StudentBehaviour { public List<Behaviour> NegativeBehaviours = new List<Behaviour>(), PositiveBehaviours = new List<Behaviour>(); }

    public class SENStudent
    {
        public Coll<SENReview> SENReviews = new Coll<SENReview>();
        public Coll<SENStatement> SENStatements = new Coll<SENStatement>();
        public Coll<SENProvision> SENProvisions = new Coll<SENProvision>(), SENGiftProvisions = new Coll<SENProvision>();
        public Coll<SENEvent> SENEvents = new Coll<SENEvent>(), SENGiftEvents = new Coll<SENEvent>();
    }
    public class SENReview { public int ReviewID; public DateTime StartDateTime; public Lookup ReviewType, ReviewStatus; }
    public class SENStatement { public int StatementID; public DateTime AssessmentRequestDate; public Lookup StatutoryAssessmentAgreed; }
    public class SENProvision : IDocumentLinkedEntity
    {
        public int ProvisionID;
        public Lookup ProvisionType;
        public DateTime StartDate;
        public int ID => ProvisionID;
        public Lookup EntityType => new Lookup { Code = "SENPROV" };
        public Document CreateNewDocument() => new Document(null, InformationDomainEnum.SENSENBasic);
    }
    public class SENEvent : IDocumentLinkedEntity
    {
        public int EventID;
        public DateTime EventDate;
        public Lookup EventType;
        public string Comments;
        public int ID => EventID;
        public Lookup EntityType => new Lookup { Code = "SENEVENT" };
        public Document CreateNewDocument() => new Document(null, InformationDomainEnum.SENSENBasic);
    }

    public class EmployeeSummary
    {
        public int PersonID, ID;
        public string Surname, Forename, Title, EmployeeCode, LegalSurname;
    }
    public class Employee { public int ID, PersonID; public string Title, LegalSurname; }
    public class Agency { }
    public class AgentSummary
    {
        public int PersonID, ID;
        public string Surname, Forename, LegalSurname;
        public Lookup Title;
    }
    public class Agent { public int ID, PersonID; }
    public class ContactSummary : IIDEntity
    {
        public ContactSummary() { }
        public ContactSummary(int contactPerson) => ID = PersonID = contactPerson;
        public int PersonID { get; set; }
        public int ID { get; set; }
        public string Surname, Forename, LegalSurname;
        public Lookup Title;
    }
    public class Contact
    {
        public int ID, PersonID;
        public string Forename, Surname;
        public Lookup Title;
        public Coll<EMail> Emails = new Coll<EMail>();
        public Coll<Telephone> Phones = new Coll<Telephone>();
        public StudentRelationships Relationships = new StudentRelationships();
    }

    // Documents: the entity a document hangs on (a person "PERSON", an application "APPLN", ...) by id and code.
    public interface IDocumentLinkedEntity
    {
        int ID { get; }
        Lookup EntityType { get; }
    }
    public class DocumentLinkedEntity : IDocumentLinkedEntity
    {
        public DocumentLinkedEntity(int id, string entityCode)
        {
            ID = id;
            EntityType = new Lookup { Code = entityCode };
        }
        public int ID { get; }
        public Lookup EntityType { get; }
    }
    public class DocumentLinkedEntitys { public DocumentLinkedEntity MainEntity, SubEntity; }
    public class DocumentType : Lookup { public string MajorEntityCode; }
    public class DocumentStatus : Lookup { }
    public class CodeList<T> : List<T> where T : Lookup
    {
        public T ItemByCode(string code) => this.FirstOrDefault(i => i.Code == code);
    }
    public static class DocManagementCache
    {
        public static CodeList<DocumentType> DocumentTypes = new CodeList<DocumentType>();
        public static CodeList<DocumentStatus> DocumentStatuss = new CodeList<DocumentStatus>();
        public static IEnumerable<DocumentType> GetDocumentTypes() => DocumentTypes;
    }

    public class Document
    {
        public Document(DocumentLinkedEntitys entities, InformationDomainEnum domain) { }
        public int ID;
        public DocumentState State;
        public bool Deleted;
        public string LocalFilename;
        public DocumentType DocumentType;
        public DocumentStatus DocumentStatus;
        public Attr<string> AttachmentNameAttribute = new Attr<string>(), SummaryAttribute = new Attr<string>(), NoteAttribute = new Attr<string>();
        public Attr<int> CreatedByIDAttribute = new Attr<int>();
        public DateTime LastModificationDate;
        public string AttachmentName => AttachmentNameAttribute.Value;
        public string Summary => SummaryAttribute.Value;
        public string Note => NoteAttribute.Value;
        public void Delete() => Deleted = true;
    }
    public class Documents : List<Document> { }
}

namespace SIMS.Entities.Admissions
{
    public class Applicant
    {
        public int ID;
        public string Surname, Forename, ChosenName, LegalListName, UniquePupilNo;
        public DateTime DateOfBirth;
    }
    public class IntakeGroup { public int ID; public string Name; public bool Active = true; }
    public class AdmissionGroup
    {
        public int ID;
        public string Name;
        public Attr<bool> ActiveAttribute = new Attr<bool> { Value = true };
    }
    public class ApplicationStatus { public int ID; public string Description; public bool Active = true; }
    public class Tier { public string Active, Code, ShortName, Description; }
    public class Application
    {
        public int ID, HouseID;
        public Applicant Applicant;
        public IntakeGroup AppliedIntakeGroup;
        public AdmissionGroup AppliedAdmissionGroup;
        public string HouseName;
        public ApplicationStatus Status;
    }
}
