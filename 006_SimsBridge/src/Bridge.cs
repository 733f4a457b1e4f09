/*
 * Wraps the SIMS libraries behind ISimsBridgeInterface so a caller can log in once and then work
 * with school, pupil, staff, contact, agent and applicant data, and list, add, download and delete
 * the documents linked to those records. Initialize must run first: it logs in, sets up the static
 * SIMS Cache that most methods read, populates the document cache and creates the AdvancedFilters
 * dictionary. Browse results come back as DataTables whose columns are named "0", "1" and so on,
 * so callers read them by position. Document queries return SimsDocument lists whose Person object
 * carries the owner's id, display name and type. Student matching and filtering parse the students
 * XML from TPPersonStudent, and GetAdvancedfilterValues fills the filter value lists that
 * GetFilteredStudentList then applies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;

using SIMS.Entities;
using SIMS.Processes;
using SIMS.Processes.Admissions;
using SIMS.Entities.Admissions;
using SimsBridgeInterface;


namespace SimsBridge
{
    /// <summary>
    /// Holds only the login objects from Initialize and the AdvancedFilters dictionary as its own
    /// state. Every other call creates fresh SIMS process objects and reads the static Cache, so
    /// results reflect the database at the moment of the call. Nothing is kept between calls apart
    /// from those three members.
    /// </summary>
    public class Bridge : ISimsBridgeInterface
    {
        /// <summary>
        /// Login object built in Initialize against either the given server and database or the
        /// default connection. No other method reads it again, but it stays referenced for the life
        /// of the bridge.
        /// </summary>
        private Login loginprocess;
        /// <summary>
        /// Signature returned by GetDatabaseSignature and handed straight back into Init together
        /// with the same credentials. Only Initialize uses it.
        /// </summary>
        private int signature;
        
        /// <summary>
        /// Logs in to SIMS, optionally against the given server and database, and prepares the document cache.
        /// </summary>        
        public void Initialize(string userName, string password, string server = null, string database = null)
        {

            // A custom connection is used only when both server and database are non-empty.
            // Passing only one of them falls back to the default Login constructor without any
            // error.
            if (!string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(database))
            {
                loginprocess = new Login(server, database);
            }
            else
            {
                loginprocess = new Login();
            }
            // The signature is fetched first because Init takes it together with the same user
            // name and password. The two calls must stay in this order.
            signature = loginprocess.GetDatabaseSignature(userName, password, "ATW", true);
            loginprocess.Init(signature, userName, password);
            // These Cache settings are applied after Init and before the document caches below are
            // built. Every later method in the class works through that same static Cache.
            DatabaseMode mode = new DatabaseMode(false);
            Cache.CurrentDatabase.DatabaseMode = mode;
            Cache.ThirdPartyLogin = true;
            // Both constructors are called only for their effects, and their instances are
            // discarded. Populate is then called as a static method on the same process-side cache
            // class, after the document servers object exists.
            new SIMS.Processes.DocManagementCache();
            new DocumentServers();
            SIMS.Processes.DocManagementCache.Populate();
            // AdvancedFilters is created only here. BuildAdvancedFilterList calls Clear on it, so
            // GetAdvancedfilterValues needs Initialize to have run first or it will meet a null
            // dictionary.
            AdvancedFilters = new SortedDictionary<string, AdvancedFilter>();
        }

        /// <summary>
        /// This accessor and the ones after it read Cache.CurrentSchool directly, with no loading
        /// of their own. They return whatever the Cache holds for the current school.
        /// </summary>
        public int ReturnSchoolId()
        {
            return Cache.CurrentSchool.SchoolId;
        }

        public int ReturnLeaId()
        {
            return Cache.CurrentSchool.LEAId;
        }

        public string ReturnSchoolName()
        {
            return Cache.CurrentSchool.SchoolName;
        }

        public string ReturnSchoolNumber()
        {
            return Cache.CurrentSchool.SchoolNumber;
        }

        public string ReturnLeaNumber()
        {
            return Cache.CurrentSchool.LEANumber;
        }
        /// <summary>
        /// The head teacher text also comes straight from the cached school record, unchanged.
        /// </summary>
        public string ReturnHeadTeacher()
        {
            return Cache.CurrentSchool.HeadTeacher;
        }

        /// <summary>
        /// The logo is not taken from Cache.CurrentSchool. On every call a MaintainHomeSchool
        /// process is loaded for the current school id, and its HomeSchool image is returned.
        /// </summary>
        public System.Drawing.Image ReturnSchoolLogo()
        {
            MaintainHomeSchool process = new MaintainHomeSchool();
            process.Load(ReturnSchoolId(), true, "SCH:HOME");
            return process.HomeSchool.Logo;
        }             
        
        /// <summary>
        /// Builds lookup tables for a client. Document types and statuses are keyed by code. Active
        /// houses, registration groups and year groups are keyed by their description and hold both
        /// the short name and the description.
        /// </summary>
        public SimsSetupData ReturnSetupData()
        {
            SimsSetupData setupData = new SimsSetupData();
            Dictionary<string, string> items = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key. Two document types sharing a code would end
            // the whole call with an exception instead of returning partial data.
            foreach (DocumentType item in SIMS.Entities.DocManagementCache.GetDocumentTypes())
            {
                items.Add(item.Code, item.Description);
            }
            setupData.DocumentTypes = items;

            items = new Dictionary<string, string>();
            foreach (SIMS.Entities.DocumentStatus item in SIMS.Entities.DocManagementCache.DocumentStatuss)
            {
                items.Add(item.Code, item.Description);
            }
            setupData.DocumentStatuses = items;
            
            // A single StudentBrowseProcess supplies all three group lists below, so the houses,
            // registration groups and year groups are read from the same process instance.
            StudentBrowseProcess studentProcess = new StudentBrowseProcess();
            Dictionary<string, DescriptionsClass> groups = new Dictionary<string, DescriptionsClass>();
            foreach (House item in studentProcess.Houses)
            {
                // Only groups whose Active text equals "A", compared without regard to case, are
                // offered. Every other value leaves the group out.
                if (item.Active.Equals("A", StringComparison.OrdinalIgnoreCase))
                {
                    // The key is the description, not the short name. Two active houses sharing a
                    // description would make Add throw.
                    groups.Add(item.Description, new DescriptionsClass(item.ShortName, item.Description));
                }
            }
            setupData.HouseGroups = groups;

            groups = new Dictionary<string, DescriptionsClass>();
            foreach (RegistrationGroup item in studentProcess.RegistrationGroups)
            {
                if (item.Active.Equals("A", StringComparison.OrdinalIgnoreCase))
                {
                    groups.Add(item.Description, new DescriptionsClass(item.ShortName, item.Description));
                }
            }
            setupData.RegistrationGroups = groups;

            groups = new Dictionary<string, DescriptionsClass>();
            foreach (YearGroup item in studentProcess.YearGroups)
            {
                if (item.Active.Equals("A", StringComparison.OrdinalIgnoreCase))
                {
                    groups.Add(item.Description, new DescriptionsClass(item.ShortName, item.Description));
                }
            }
            setupData.YearGroups = groups;

            return setupData;
        }

        /// <summary>
        /// Returns true as soon as the user holds the needed right on any one of five information
        /// domains. A true writable argument tests update rights, and false tests view rights. The
        /// order of the checks only decides which test ends the search early.
        /// </summary>
        public bool IsStudentsAvailable(bool writable)
        {
            if (!writable)
            {
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.StudentPersonalBasic))//210600
                    return true;
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.Attendance))//215600
                    return true;
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.SENSENBasic))//250100
                    return true;
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.BehaviourTrackingBasic))//215500
                    return true;
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.RegistrationSchoolInformation))//210100
                    return true;
                return false;
            }
            else
            {
                // The writable branch repeats the same five domains in the same order, using
                // UpdatePermitted instead of ViewPermitted.
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.StudentPersonalBasic))//210600
                    return true;
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.Attendance))//215600
                    return true;
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.SENSENBasic))//250100
                    return true;
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.BehaviourTrackingBasic))//215500
                    return true;
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.RegistrationSchoolInformation))//210100
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Contacts depend on a single domain. It is checked for update when writable is true and
        /// for view otherwise.
        /// </summary>
        public bool IsContactsAvailable(bool writable)
        {
            if (writable)
            {
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.ContactContactDetails))//350500
                    return true;
                return false;
            }
            else
            {
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.ContactContactDetails))//350500
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Agents follow the same pattern as contacts: one domain, with update or view chosen by
        /// writable.
        /// </summary>
        public bool IsAgentsAvailable(bool writable)
        {
            if (writable)
            {
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.AgencyAgentsGeneral))//201700
                    return true;
                return false;
            }
            else
            {
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.AgencyAgentsGeneral))//201700
                    return true;
                return false;
            }
        }
        
        /// <summary>
        /// Staff availability is the employee general domain, tested for update or view according
        /// to writable.
        /// </summary>
        public bool IsStaffAvailable(bool writable)
        {
            if (writable)
            {
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.EmployeeGeneral))//220100
                    return true;
                return false;
            }
            else
            {
                if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.EmployeeGeneral))//220100
                    return true;
                return false;
            }
        }

        
        /// <summary>
        /// Returns every agent as a four-column table: 0 person id, 1 trimmed surname, 2 forename,
        /// and 3 title description, which stays null when the agent has no title. The columns are
        /// added by name only, so they are string columns and the id is stored as text.
        /// </summary>
        public DataTable GetAgents()
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 4; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            BrowseAgent beBrowseAgents = new BrowseAgent();
            // The browse is run with wildcard name arguments, an empty string, a new Agency and
            // the current time. Its results are read from the Agents collection afterwards.
            beBrowseAgents.Browse(Cache.WildcardAny, Cache.WildcardAny, "", Cache.WildcardAny, new Agency(), false,
                DateTime.Now);

            foreach (AgentSummary ages in beBrowseAgents.Agents)
            {
                object[] objs = new object[4];
                objs[0] = ages.PersonID;
                // Surname is trimmed but forename is stored as returned, so trailing spaces can
                // remain in column 2.
                objs[1] = ages.Surname.Trim();
                objs[2] = ages.Forename;
                if (ages.Title!=null)
                    objs[3] = ages.Title.Description;

                dt.Rows.Add(objs);
            }
            return dt;
        }

        /// <summary>
        /// Same four-column layout as GetAgents, built from a contact search with four wildcard
        /// arguments instead of an agent browse.
        /// </summary>
        public DataTable GetContacts()
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 4; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            SIMS.Processes.BrowseContacts contacts = new BrowseContacts();
            // Search fills ContactSummarys on the same object, and the loop below reads it from
            // there.
            contacts.Search(SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny);

            foreach (ContactSummary item in contacts.ContactSummarys)
            {
                object[] objs = new object[4];
                objs[0] = item.PersonID;
                objs[1] = item.Surname.Trim();
                objs[2] = item.Forename;
                if (item.Title != null)
                    objs[3] = item.Title.Description;

                dt.Rows.Add(objs);
            }

            return dt;
        }



        /// <summary>
        /// Five columns: 0 person id, 1 trimmed surname, 2 forename, 3 title, and 4 employee code.
        /// The browse is fixed to EmployeeFilter.CurrentAll, so this overload lists current staff
        /// only.
        /// </summary>
        public DataTable GetStaff()
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 5; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            BrowseEmployee beBrowseEmployee = new BrowseEmployee();
            beBrowseEmployee.Load(EmployeeFilter.CurrentAll, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, 
                Cache.WildcardAny, Cache.WildcardAny, false, DateTime.Now);

            foreach (EmployeeSummary emp in beBrowseEmployee.Employees)
            {
                object[] objs = new object[5];
                objs[0] = emp.PersonID;
                objs[1] = emp.Surname.Trim();
                objs[2] = emp.Forename;
                // Column 3 takes the title object itself rather than its description, unlike the
                // agent and contact tables.
                if (emp.Title != null) objs[3] = emp.Title;
                objs[4] = emp.EmployeeCode;

                dt.Rows.Add(objs);
            }
            return dt;
        }

        /// <summary>
        /// Same table as GetStaff, but the caller picks the employee filter. The integer is cast
        /// straight to EmployeeFilter with no range check, so any number reaches Load unchanged.
        /// </summary>
        public DataTable GetStaff(int filter)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 5; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            BrowseEmployee beBrowseEmployee = new BrowseEmployee();
            beBrowseEmployee.Load((EmployeeFilter)filter, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, false, DateTime.Now);

            foreach (EmployeeSummary emp in beBrowseEmployee.Employees)
            {
                object[] objs = new object[5];
                objs[0] = emp.PersonID;
                objs[1] = emp.Surname.Trim();
                objs[2] = emp.Forename;
                if (emp.Title != null) objs[3] = emp.Title;
                objs[4] = emp.EmployeeCode;

                dt.Rows.Add(objs);
            }
            return dt;
        }


        
        /// <summary>
        /// Seven columns: 0 person id, 1 surname, 2 display first name, 3 admission number, and 4
        /// to 6 the registration group, year group and house descriptions. Empty strings fill the
        /// group cells that cannot be resolved.
        /// </summary>
        public DataTable GetPupils(string status)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 7; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            // Maps the caller's status text. Null or empty means current on roll, "Guest" means
            // the current guest filter, and "Leavers" becomes "Leaver". Any other text is passed
            // to GetStudents unchanged. The checks are exact and case-sensitive, so "guest" goes
            // through as written.
            if (string.IsNullOrEmpty(status))
                status = StudentFilter.CurrentOnRoll.ToString();
            else if (status.Equals("Guest"))
                status = StudentFilter.CurrentGuest.ToString();
            else if (status.Equals("Leavers"))
                status = "Leaver";


            // The Any codes of this process's own group, year, house and tier lists are passed, so
            // the browse is limited only by the status.
            StudentBrowseProcess beStudentBrowser = new StudentBrowseProcess();
            foreach (StudentSummary stu in beStudentBrowser.GetStudents(status, Cache.WildcardAny, Cache.WildcardAny, 
                beStudentBrowser.RegistrationGroupAny.Code, beStudentBrowser.YearGroupAny.Code, beStudentBrowser.HouseAny.Code, beStudentBrowser.TierAny.Code, DateTime.Now, false))
            {
                object[] objs = new object[7];
                objs[0] = stu.PersonID;
                objs[1] = stu.Surname;
                // A non-empty chosen name takes precedence over the forename in column 2.
                if (!string.IsNullOrEmpty(stu.ChosenName))
                    objs[2] = stu.ChosenName;
                else
                    objs[2] = stu.Forename;

                objs[3] = stu.AdmissionNumber;

                // The group cells start as empty strings rather than null, so a caller can read
                // every cell as text.
                objs[4] = "";
                // Student summaries carry only group short names. Each short name is looked up in
                // the process's matching list, and the description of the first match is used. For
                // example, a registration short name that matches two groups shows the first
                // group's description, and a name with no match leaves column 4 empty.
                if (!string.IsNullOrEmpty(stu.RegGroupAttribute.Value))
                {
                    AbstractGroups groups = beStudentBrowser.RegistrationGroups.ItemsByShortName(stu.RegGroupAttribute.Value);
                    if (groups.Count > 0)
                        objs[4] = groups.Item(0).Description;
                }
                objs[5] = "";
                if (!string.IsNullOrEmpty(stu.YearGroupAttribute.Value))
                {
                    AbstractGroups groups = beStudentBrowser.YearGroups.ItemsByShortName(stu.YearGroupAttribute.Value);
                    if (groups.Count > 0)
                        objs[5] = groups.Item(0).Description;
                }
                objs[6] = "";
                if (!string.IsNullOrEmpty(stu.HouseAttribute.Value))
                {
                    AbstractGroups groups = beStudentBrowser.Houses.ItemsByShortName(stu.HouseAttribute.Value);
                    if (groups.Count > 0)
                        objs[6] = groups.Item(0).Description;
                }

                dt.Rows.Add(objs);
            }
            return dt;
        }

        /// <summary>
        /// Returns three columns: 0 category code, 1 label and 2 a flag. The three base categories
        /// are always listed with flag "0". Rows with flag "1" are added only for a single pupil,
        /// and each of their codes is one that GetPupilSubDocumentCatagories can list records for.
        /// </summary>
        public DataTable GetPupilDocumentCatagories(string[] pupilIds)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 3; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            dt.Rows.Add("STUDMED", "Medical Note", "0");
            dt.Rows.Add("PERSON", "General Document", "0");
            dt.Rows.Add("SENFDESC", "SEN Full Description", "0");

            // With zero pupils or several pupils, only the three base rows are returned, because
            // the record checks below are made for one pupil.
            if (pupilIds.Length == 1)
            {
                // int.Parse throws on text that is not a whole number, and that ends the call.
                int pupilId = int.Parse(pupilIds[0]);

                EditStudentInformationReadOnly beEditStudentInformation;
                IIDEntity studentEntity;

                studentEntity = new PersonID(pupilId);
                beEditStudentInformation = new EditStudentInformationReadOnly();
                beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

                // Each block needs update rights on its domain, not only view rights. It adds a
                // category only when the pupil has at least one record of that kind. For example,
                // a pupil with two medical events and no conditions gains only the STUDMEDEVT row.
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.StudentPersonalBasic))//210600
                {
                    if (beEditStudentInformation.Student.MedicalConditions.Value.Count > 0)
                        dt.Rows.Add("STUDMEDCND", "Medical Condition", "1");

                    if (beEditStudentInformation.Student.MedicalEvents.Value.Count > 0)
                        dt.Rows.Add("STUDMEDEVT", "Medical Event", "1");
                }

                // Exclusions are gated by the attendance domain. They are loaded through the
                // summary entity property and then LoadExclusionDetails, in that order.
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.Attendance))//215600
                {
                    //Utilize - Student Exclusions
                    MaintainExclusionDetails beExclusions = new MaintainExclusionDetails();
                    beExclusions.StudentSummaryEntity = new PersonID(pupilId);
                    beExclusions.LoadExclusionDetails();
                    if (beExclusions.StudentExclusions.Count > 0)
                        dt.Rows.Add("EXCLUSION", "Exclusion", "1");
                }

                // Behaviour and achievements share one load. They are split by the negative and
                // positive collections of the same StudentBehaviour.
                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.BehaviourTrackingBasic))//215500
                {

                    //Utilize - Student Behaviour
                    MaintainBehaviourDetails beBehaviour = new MaintainBehaviourDetails();
                    IIDEntity studentSummaryEntity = new PersonID(pupilId);
                    beBehaviour.LoadBehaviourDetails(studentSummaryEntity);
                    // Negative entries give the BEHAVIOUR category and positive entries give
                    // ACHIEVE.
                    if (beBehaviour.StudentBehaviour.NegativeBehaviours.Count > 0)
                        dt.Rows.Add("BEHAVIOUR", "Behaviour", "1");
                    if (beBehaviour.StudentBehaviour.PositiveBehaviours.Count > 0)
                        dt.Rows.Add("ACHIEVE", "Achievements", "1");
                }


                if (Cache.InformationDomains.UpdatePermitted(InformationDomainEnum.SENSENBasic))//250100
                {
                    //Utilize - SEN and all its components
                    EditSENStudent beStudentSEN = new EditSENStudent();
                    // The SEN process is loaded with a Person entity, while the blocks above use
                    // PersonID for the same pupil id.
                    IIDEntity stu = new Person(pupilId);
                    beStudentSEN.Load(stu, System.DateTime.Now);

                    // The six SEN checks each look at the Value count of one collection, and each
                    // adds its own code when that collection is not empty.
                    if (beStudentSEN.Student.SENReviews.Value.Count > 0)
                        dt.Rows.Add("SENREVW", "SEN Reviews", "1");

                    if (beStudentSEN.Student.SENStatements.Value.Count > 0)
                        dt.Rows.Add("SENSTMT", "SEN Statements", "1");

                    if (beStudentSEN.Student.SENProvisions.Value.Count > 0)
                        dt.Rows.Add("SENPROV", "SEN Provision", "1");

                    if (beStudentSEN.Student.SENEvents.Value.Count > 0)
                        dt.Rows.Add("SENEVENT", "SEN Events", "1");

                    if (beStudentSEN.Student.SENGiftEvents.Value.Count > 0)
                        dt.Rows.Add("SENGIFTEVENT", "SEN Gifted Events", "1");

                    if (beStudentSEN.Student.SENGiftProvisions.Value.Count > 0)
                        dt.Rows.Add("SENGIFTPROV", "SEN Gifted Provision", "1");
                }
            }


            return dt;
        }

        /// <summary>
        /// Lists the records behind one category as two columns: 0 record id as text and 1 a
        /// display line. The student is loaded before the category is examined, so an unknown
        /// category still costs that load and returns an empty table.
        /// </summary>
        public DataTable GetPupilSubDocumentCatagories(int pupilId, string masterCatagory)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 2; i++)
            {
                dt.Columns.Add(i.ToString());
            }

            EditStudentInformationReadOnly beEditStudentInformation;
            IIDEntity studentEntity;

            studentEntity = new Person(pupilId);
            beEditStudentInformation = new EditStudentInformationReadOnly();
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            // string.Compare is case-sensitive here, so the category must be passed exactly as
            // GetPupilDocumentCatagories returns it.
            if (string.Compare(masterCatagory, "STUDMEDCND") == 0)
            {
                // AddDocuments links a document to a sub entity made of an id and a category code,
                // so the id column of these rows is the value that fits its subCatagory argument.
                foreach (StudentMedicalCondition item in beEditStudentInformation.Student.MedicalConditions.Value)
                {
                    // Dates use the dd/MM/yyyy pattern and are joined with runs of spaces. A
                    // condition described as "Asthma" gives "Asthma", three spaces, then the date
                    // the information was received.
                    dt.Rows.Add(item.PerMedicalConditionId.ToString(), item.ConditionDescription.ToString() + "   " + item.InformationReceivedOn.ToString("dd/MM/yyyy"));
                }
            }
            else if (string.Compare(masterCatagory, "STUDMEDEVT") == 0)
            {
                foreach (StudentMedicalEvent item in beEditStudentInformation.Student.MedicalEvents.Value)
                {
                    // Medical events put the date first and then the description, the reverse of
                    // the condition layout.
                    dt.Rows.Add(item.PerMedicalEventId.ToString(), item.EventDate.ToString("dd/MM/yyyy") + "   " + item.EventDescription.ToString());
                }
            }
            else if (string.Compare(masterCatagory, "EXCLUSION") == 0)
            {
                //Utilize - Student Exclusions
                MaintainExclusionDetails beExclusions = new MaintainExclusionDetails();
                beExclusions.StudentSummaryEntity = new PersonID(pupilId);
                beExclusions.LoadExclusionDetails();
                foreach (StudentExclusion item in beExclusions.StudentExclusions)
                {
                    // Exclusion lines show the start and end dates joined by " - ", then three
                    // spaces and the reason.
                    dt.Rows.Add(item.ExclusionId.ToString(), item.StartDate.ToString("dd/MM/yyyy") + " - " + item.EndDate.ToString("dd/MM/yyyy") + "   " + item.ExclusionReason.ToString());
                }
            }
            else if (string.Compare(masterCatagory, "BEHAVIOUR") == 0)
            {
                //Utilize - Student Behaviour
                MaintainBehaviourDetails beBehaviour = new MaintainBehaviourDetails();
                IIDEntity studentSummaryEntity = new PersonID(pupilId);
                beBehaviour.LoadBehaviourDetails(studentSummaryEntity);
                foreach (Behaviour item in beBehaviour.StudentBehaviour.NegativeBehaviours)
                {
                    // Each line joins the event date, the behaviour type description and the
                    // free-text description, separated by four spaces.
                    dt.Rows.Add(item.ID.ToString(), item.EventDate.ToString("dd/MM/yyyy") + "    " + item.BehaviourTypeAttribute.Value.Description + "    " + item.Description.ToString());
                }
            }
            else if (string.Compare(masterCatagory, "ACHIEVE") == 0)
            {
                MaintainBehaviourDetails beBehaviour = new MaintainBehaviourDetails();
                IIDEntity studentSummaryEntity = new PersonID(pupilId);
                beBehaviour.LoadBehaviourDetails(studentSummaryEntity);
                // Achievements read PositiveBehaviours from a fresh load but use the same line
                // layout as BEHAVIOUR.
                foreach (Behaviour item in beBehaviour.StudentBehaviour.PositiveBehaviours)
                {
                    dt.Rows.Add(item.ID.ToString(), item.EventDate.ToString("dd/MM/yyyy") + "    " + item.BehaviourTypeAttribute.Value.Description + "    " + item.Description.ToString());
                }
            }
            else if (string.Compare(masterCatagory, "SENREVW") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                // The SEN collections are read by index through Item(i), up to the count of their
                // Value list.
                for (int i = 0; i < beStudentSEN.Student.SENReviews.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENReviews.Item(i);
                    // Reviews show the start date, the review type and the review status.
                    dt.Rows.Add(item.ReviewID.ToString(), item.StartDateTime.ToString("dd/MM/yyyy") + "    " + item.ReviewType.Description + "  " + item.ReviewStatus.Description);
                }
            }
            else if (string.Compare(masterCatagory, "SENSTMT") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                for (int i = 0; i < beStudentSEN.Student.SENStatements.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENStatements.Item(i);
                    // Statements show the assessment request date and the description of the
                    // statutory assessment agreed field.
                    dt.Rows.Add(item.StatementID.ToString(), item.AssessmentRequestDate.ToString("dd/MM/yyyy") + "    " + item.StatutoryAssessmentAgreed.Description);
                }
            }
            else if (string.Compare(masterCatagory, "SENPROV") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                for (int i = 0; i < beStudentSEN.Student.SENProvisions.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENProvisions.Item(i);
                    // Provision lines put the type description first and the start date after it.
                    dt.Rows.Add(item.ProvisionID.ToString(), item.ProvisionType.Description + "   " + item.StartDate.ToString("dd/MM/yyyy"));
                }
            }
            else if (string.Compare(masterCatagory, "SENEVENT") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                for (int i = 0; i < beStudentSEN.Student.SENEvents.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENEvents.Item(i);
                    // Event lines show the date, the type description and the comments, with three
                    // spaces between each part.
                    dt.Rows.Add(item.EventID.ToString(), item.EventDate.ToString("dd/MM/yyyy") + "   " + item.EventType.Description + "   " + item.Comments);
                }
            }
            else if (string.Compare(masterCatagory, "SENGIFTEVENT") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                for (int i = 0; i < beStudentSEN.Student.SENGiftEvents.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENGiftEvents.Item(i);
                    dt.Rows.Add(item.EventID.ToString(), item.EventDate.ToString("dd/MM/yyyy") + "   " + item.EventType.Description + "   " + item.Comments);
                }
            }
            else if (string.Compare(masterCatagory, "SENGIFTPROV") == 0)
            {
                EditSENStudent beStudentSEN = new EditSENStudent();
                IIDEntity stu = new Person(pupilId);
                beStudentSEN.Load(stu, System.DateTime.Now);
                for (int i = 0; i < beStudentSEN.Student.SENGiftProvisions.Value.Count; i++)
                {
                    var item = beStudentSEN.Student.SENGiftProvisions.Item(i);
                    // Gifted provisions use the same layout as ordinary SEN provisions.
                    dt.Rows.Add(item.ProvisionID.ToString(), item.ProvisionType.Description + "   " + item.StartDate.ToString("dd/MM/yyyy"));
                }
            }

            return dt;
        }




        /// <summary>
        /// Creates one document for each person id, all from the same first file path. Each
        /// document is saved through ManageEntityDocuments before the next person is handled. A
        /// failure for any person throws and ends the loop, so documents already saved for earlier
        /// ids stay saved.
        /// </summary>
        public void AddDocuments(int[] personIds, PersonType PersonType, string docCatagory, int subCatagory, string docType, 
            string notes, string summary, SummaryAppendOptions summaryOptions, string documentStatusCode, string[] filePaths)
        {
            // Set once a document object has been fully prepared. It is never reset inside the
            // loop, so once one person gets that far, an error for any later person also carries
            // the save-error suffix.
            bool linkedCreated = false;
            // Keeps the caller's value, because subCatagory and docCatagory may be overwritten for
            // each person below.
            int requestedSubCatagory = subCatagory;

            for (int i = 0; i < personIds.Length; i++)
            {
                 // A sub category of -1 means the document is linked to the person itself. The
                 // category becomes "PERSON" and the sub id becomes that person's id. For ids 12
                 // and 15, the sub entities in the non-applicant branches are (12, "PERSON") and
                 // then (15, "PERSON").
                 if (requestedSubCatagory == -1)
                 {
                     docCatagory = "PERSON";
                     subCatagory = personIds[i];
                 }

                try
                {
                    IIDEntity person = new Person(personIds[i]);
                    Document doc = null;
                    IDocumentLinkedEntity sub = null;
                    DocumentLinkedEntitys enity = null;
                    
                        // Each branch must leave doc and sub set, and sub is the entity that the
                        // document manager below saves under. Student, contact, staff and agent
                        // documents hang off a "PERSON" main entity. Applicant documents hang off
                        // "APPLN", with the id used as both the main and the sub entity.
                        switch (PersonType)
                        {
                            case PersonType.Student:
                                // The gifted SEN categories attach the document to the provision
                                // or event record itself, not to a linked-entity pair built from
                                // the person.
                                if (docCatagory.Equals("SENGIFTPROV") || docCatagory.Equals("SENGIFTEVENT"))
                                {
                                    EditSENStudent stu = new EditSENStudent();
                                    stu.Load(person, System.DateTime.Now);
                                    if (docCatagory.Equals("SENGIFTPROV"))
                                    {
                                        EditSENProvision ppp = null;
                                        // The loop stops at the first gifted provision whose
                                        // ProvisionID equals the sub category, because the loop
                                        // condition requires ppp to still be null.
                                        for (int j = 0; j < stu.Student.SENGiftProvisions.Value.Count && ppp == null; j++)
                                        {
                                            SENProvision temp = (SENProvision)stu.Student.SENGiftProvisions.Value[j];
                                            if (temp.ProvisionID == subCatagory)
                                            {
                                                ppp = new EditSENProvision(stu.Student, temp);
                                            }
                                        }
                                        // The provision creates the document, and the provision
                                        // itself becomes sub, so the save below files the document
                                        // under that record.
                                        doc = ppp.Provision.CreateNewDocument();
                                        sub = ppp.Provision;
                                    }
                                    else
                                    {
                                        // The gifted event branch mirrors the provision branch,
                                        // matching on EventID instead.
                                        EditSENEvent ppp = null;
                                        for (int j = 0; j < stu.Student.SENGiftEvents.Value.Count && ppp == null; j++)
                                        {
                                            SENEvent temp = (SENEvent)stu.Student.SENGiftEvents.Value[j];
                                            if (temp.EventID == subCatagory)
                                            {
                                                ppp = new EditSENEvent(stu.Student, temp);
                                            }
                                        }
                                        doc = ppp.Event.CreateNewDocument();
                                        sub = ppp.Event;
                                    }

                                }
                                else
                                {
                                    // The full editable student is loaded to get the student's id
                                    // for the main entity.
                                    EditStudentInformation stu = new EditStudentInformation();
                                    stu.Load(person, System.DateTime.Now);
                                    sub = new DocumentLinkedEntity(stu.Student.ID, "PERSON");
                                    enity = new DocumentLinkedEntitys();
                                    enity.MainEntity = new DocumentLinkedEntity(sub.ID, sub.EntityType.CodeAttribute.Value);
                                    // These four document types link to the student's "SENDES"
                                    // entity using the student's own id, whatever category the
                                    // caller passed.
                                    if (docType.Equals("SENDOC") || docType.Equals("SENFDESC") || docType.Equals("SENRINV") || docType.Equals("SENRRPT"))
                                    {
                                        enity.SubEntity = new DocumentLinkedEntity(sub.ID, "SENDES");
                                    }
                                    else
                                    {
                                        // Otherwise the chosen record id and category code become
                                        // the sub entity. For example, an event id with
                                        // "STUDMEDEVT" links the document to that medical event.
                                        enity.SubEntity = new DocumentLinkedEntity(subCatagory, docCatagory);
                                    }
                                    // Each person type passes a different information domain to
                                    // the Document constructor: registration school information
                                    // for students, contact details for contacts, employee general
                                    // for staff, agency agents general for agents and the
                                    // admissions domain for applicants.
                                    doc = new Document(enity, InformationDomainEnum.RegistrationSchoolInformation);
                                }
                                break;
                            case PersonType.Contact:
                                // The contact is populated from the person entity, and its
                                // PersonID becomes the main entity id.
                                EditContact con = new EditContact();
                                con.Populate(person);
                                sub = new DocumentLinkedEntity(con.Contact.PersonID, "PERSON");
                                enity = new DocumentLinkedEntitys();
                                enity.MainEntity = new DocumentLinkedEntity(sub.ID, sub.EntityType.CodeAttribute.Value);
                                enity.SubEntity = new DocumentLinkedEntity(subCatagory, docCatagory);
                                doc = new Document(enity, InformationDomainEnum.ContactContactDetails);
                                break;
                            case PersonType.Staff:
                                EditEmployee beStaff = new EditEmployee();
                                // Staff and agents are loaded by the raw id rather than through
                                // the person entity.
                                beStaff.Load(personIds[i], System.DateTime.Now);
                                sub = new DocumentLinkedEntity(beStaff.Employee.PersonID, "PERSON");
                                enity = new DocumentLinkedEntitys();
                                enity.MainEntity = new DocumentLinkedEntity(sub.ID, sub.EntityType.CodeAttribute.Value);
                                enity.SubEntity = new DocumentLinkedEntity(subCatagory, docCatagory);
                                doc = new Document(enity, InformationDomainEnum.EmployeeGeneral);
                                break;
                            case PersonType.Agent:
                                EditAgent beAgent = new EditAgent();
                                beAgent.Load(personIds[i], System.DateTime.Now);
                                sub = new DocumentLinkedEntity(beAgent.Agent.PersonID, "PERSON");
                                enity = new DocumentLinkedEntitys();
                                enity.MainEntity = new DocumentLinkedEntity(sub.ID, sub.EntityType.CodeAttribute.Value);
                                enity.SubEntity = new DocumentLinkedEntity(subCatagory, docCatagory);
                                doc = new Document(enity, InformationDomainEnum.AgencyAgentsGeneral);
                                break;
                            case PersonType.Applicants:
                                // Applicants are not loaded at all. The id is used directly with
                                // the "APPLN" entity type.
                                sub = new DocumentLinkedEntity(personIds[i], "APPLN");
                                enity = new DocumentLinkedEntitys();
                                enity.MainEntity = new DocumentLinkedEntity(sub.ID, sub.EntityType.CodeAttribute.Value);
                                enity.SubEntity = new DocumentLinkedEntity(sub.ID, "APPLN");
                                doc = new Document(enity, InformationDomainEnum.AdmissionsApplicationAdmissionsHub);
                                break;
                        }

                        // The state is set to Create before the document is added to the manager's
                        // collection and saved below.
                        doc.State = DocumentState.Create;
                        doc.AttachmentNameAttribute.Value = "";
                        // Only filePaths[0] is read, so every person in the loop gets the same
                        // file and any further paths are ignored. An empty array throws here.
                        doc.LocalFilename = filePaths[0];
                        // The type is looked up by code, and the as cast gives null for a code
                        // that is not found instead of throwing.
                        doc.DocumentType = SIMS.Entities.DocManagementCache.DocumentTypes.ItemByCode(docType) as DocumentType;
                        string BairealSpace = " ";
                        string tempSummary = "";
                        // An empty or null summary becomes "NONE GIVEN". The date, in the current
                        // culture's short date pattern, is then put before or after the summary
                        // with one space between them. With summary "Report" and After, the text
                        // is "Report", a space, then the short date. With any other option the
                        // summary is used as is.
                        if (!string.IsNullOrEmpty(summary))
                            tempSummary = summary;
                        else
                            tempSummary = "NONE GIVEN";

                        if (summaryOptions == SummaryAppendOptions.Before) tempSummary = DateTime.Now.ToString("d") + BairealSpace + tempSummary;
                        else if (summaryOptions == SummaryAppendOptions.After) tempSummary = tempSummary + BairealSpace + DateTime.Now.ToString("d");

                        doc.SummaryAttribute.Value = tempSummary;
                        doc.NoteAttribute.Value = notes;
                        // The status is set only when a code is given. Otherwise the document
                        // keeps whatever status it had when it was created.
                        if (!string.IsNullOrEmpty(documentStatusCode))
                            doc.DocumentStatus = (SIMS.Entities.DocumentStatus)SIMS.Entities.DocManagementCache.DocumentStatuss.ItemByCode(documentStatusCode);

                        linkedCreated = true;

                        // A new manager is built around sub for each person. The document is added
                        // to that manager's collection and saved straight away.
                        ManageEntityDocuments docMan = new ManageEntityDocuments(sub);
                        docMan.Entity.Documents.Add(doc);
                        docMan.Save();

                    
                }
                catch (Exception ex)
                {
                    // The caught exception is replaced by a new one that carries only its message
                    // and the optional suffix. The original exception is not attached as an inner
                    // exception.
                    string mess = "";
                    if (linkedCreated)
                        mess = " - Error when trying to save document";

                    throw new Exception(ex.Message + mess);
                }
            }
        }

        /// <summary>
        /// Returns the mobile number of the highest priority contact of the pupil who receives correspondence.
        /// </summary>
        /// <param name="personId"></param>
        /// <returns>string</returns>
        public string GetContactPhoneNumber(int personId)
        {
            // Loads the pupil, then opens every linked contact in turn to compare their
            // relationship priorities.
            EditStudentInformationReadOnly beEditStudentInformation = new EditStudentInformationReadOnly();
            IIDEntity studentEntity = new PersonID(personId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            // msg holds the best number found so far and priority holds its relationship priority.
            // Starting at 11 means only relationships with a priority of 10 or lower can be
            // chosen.
            string msg = null;
            int priority = 11;
            string home = null;

            // For contacts A (priority 2, mobile M1) and B (priority 1, mobile M2), both receiving
            // correspondence, A first sets msg to M1. B then replaces it with M2, because lower
            // numbers win.
            foreach (StudentContact sc in beEditStudentInformation.Student.StudentContacts.Value)
            {
                // get contact, their relationships and preferred contact method
                IIDEntity contactEntity = new ContactSummary(sc.ContactPerson);
                EditContact scContact = new EditContact();
                scContact.Populate(contactEntity);
                // The contact's relationship to this pupil gives the priority.
                StudentRelationshipExt studRelation = null;
                // Scans every relationship of the contact and keeps the last one that belongs to
                // this pupil. A contact with no relationship to the pupil is skipped.
                for (int i = 0; i < scContact.Contact.Relationships.Value.Count; i++)
                {
                    StudentRelationshipExt rel = (StudentRelationshipExt)scContact.Contact.Relationships.Value[i];
                    if (rel.Student.PersonID == personId)
                        studRelation = rel;
                }
                if (studRelation == null)
                    continue;

                // Only contacts whose student-contact link is flagged for correspondence are
                // considered. The test is strictly less than, so among several mobiles of one
                // contact, or contacts of equal priority, the first mobile found is kept.
                if (sc.Correspondence == true)
                {
                    foreach (Telephone te in scContact.Contact.Phones.Value)
                    {
                        // mobile number? closest to pupil?
                        if (string.Compare(te.Location.CodeAttribute.Value, "M") == 0
                            && studRelation.Priority < priority)
                        {
                            msg = te.Number.ToString();
                            priority = studRelation.Priority;
                        }
                    }
                }
            }

            // failing all of this return null so we know theres no contact number for this pupil
            if (home == null && msg == null)
                return null;
            // return contacts message number, else return contacts home number
            else if (msg != null)
                return msg;
            else
                return home;
        }

        /// <summary>
        /// Returns the raw groups XML requested from TPGroupManagement with "User" as of now,
        /// without parsing it.
        /// </summary>
        public String GetGroupInfo() 
        {
            return new SIMS.Processes.TPGroupManagement().GetXmlGroups(System.DateTime.Now, "User");
        }

        /// <summary>
        /// Asks for the members of one group by wrapping its id in a BaseGroups request document.
        /// It then returns the PersonID text of each Membership element, in document order.
        /// </summary>
        public string[] GetGroupMembers(int groupId)
        {
            System.Xml.XmlDocument incomeDoc = new System.Xml.XmlDocument();
            incomeDoc.LoadXml("<BaseGroups><BaseGroupID>" + groupId.ToString() + "</BaseGroupID></BaseGroups>");

            string groupMembershipsResultXml = new SIMS.Processes.TPGroupManagement().GetXmlMemberships(System.DateTime.Now, incomeDoc);

            // The same XmlDocument is reused, so loading the reply replaces the request.
            incomeDoc.LoadXml(groupMembershipsResultXml);

            // The absolute path reads only Membership elements directly under a Memberships root.
            // A reply with no such elements gives an empty array.
            System.Xml.XmlNodeList xmlGroupMemberCollection = incomeDoc.DocumentElement.SelectNodes("/Memberships/Membership");
            System.Collections.ArrayList groupMembersAL = new System.Collections.ArrayList();

            foreach (System.Xml.XmlNode xmlGroupChildNode in xmlGroupMemberCollection)
            {
                groupMembersAL.Add(xmlGroupChildNode["PersonID"].InnerText.ToString());
            }

            return (string[])groupMembersAL.ToArray(typeof(string));
        }



        /// <summary>
        /// Returns the year of the admission date as text, formatted by DateTime.Year.ToString.
        /// </summary>
        public string GetPupilAdmissionYear(int pupilId)
        {
            EditStudentInformationReadOnly beEditStudentInformation = new EditStudentInformationReadOnly();
            IIDEntity studentEntity = new PersonID(pupilId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            return beEditStudentInformation.Student.DateOfAdmission.Year.ToString();
        }

        /// <summary>
        /// Returns the pupil's contacts that share the best, that is lowest, relationship priority.
        /// The eleven columns are: 0 forename, 1 surname, 2 title, 3 to 5 the home, work and other
        /// main emails, 6 contact id, 7 main mobile, 8 send flag and 9 priority. Column 10 is left
        /// empty.
        /// </summary>
        public DataTable GetPupilContacts(int pupilId)
        {
            DataTable results = new DataTable();
            EditStudentInformationReadOnly beEditStudentInformation;
            IIDEntity studentEntity;
            int priority;

            // setup columns in table idx
            for (int i = 0; i < 11; i++)
            {
                results.Columns.Add(i.ToString());
            }

            // A failure while building the process is replaced by an exception whose message is
            // just the class name.
            try
            {
                beEditStudentInformation = new EditStudentInformationReadOnly();
            }
            catch (Exception)
            {
                throw new Exception("EditStudentInformationReadOnly");
            }
            studentEntity = new PersonID(pupilId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            // Starts above any expected priority, so the first matching relationship always clears
            // the table and sets a real priority.
            priority = 100;
           
            // The rows only ever hold one priority. For contacts met with priorities 2, 1 and 1:
            // the first clears the table and adds a priority 2 row; the second differs, so it
            // clears the table and adds a priority 1 row; the third matches and adds another,
            // leaving two priority 1 rows.
            foreach (StudentContact sc in beEditStudentInformation.Student.StudentContacts.Value)
            {
                // get contacts and relationships
                IIDEntity contactEntity = new ContactSummary(sc.ContactPerson);
                EditContact scContact = new EditContact();
                scContact.Populate(contactEntity);
                StudentRelationships srs = scContact.Contact.Relationships;
                
                // Variables Setup.
                int per_id = 0; 
                string     Firstname = "";
                string Surname = "";
                string  Title = "";
                string  email_home = "";
                string  email_work = "";
                string  email_other = "";
                string  phone = "";
                string  send_to = "1";
                
                // Loop over the relationships list if we have one, else skip.
                for (int i = 0; i < srs.Value.Count; i++)
                {
                    //get relationship
                    StudentRelationshipExt rel = (StudentRelationshipExt)srs.Value[i];
                    // if relationship is current for our pupil
                    if (rel.Student.PersonID == pupilId)
                    {
                        // A relationship with a worse priority than the best seen so far ends this
                        // contact's relationship loop. It leaves the rows already kept in place.
                        if (rel.Priority > priority)
                        {
                            break;
                        }

                        // A priority that passed the check above and is not equal can only be
                        // better, so the rows kept for the old priority are dropped.
                        if (rel.Priority != priority)
                        {
                            results.Rows.Clear();
                        }
                        priority = rel.Priority;
                        // The contact id comes from the populated contact, not from the
                        // relationship.
                        per_id = scContact.Contact.ID;

                        // if not null update appropriate variable
                        if (!string.IsNullOrEmpty(scContact.Contact.Forename))
                            Firstname = scContact.Contact.Forename.ToString();
                        if (!string.IsNullOrEmpty(scContact.Contact.Surname))
                            Surname = scContact.Contact.Surname.ToString();
                        if (scContact.Contact.Title != null)
                            Title = scContact.Contact.Title.ToString();
                        
                        // Emails and phones are used only when the relationship is flagged for
                        // correspondence. Otherwise any email or phone the contact has sets
                        // send_to to "0". A non-correspondence contact with no emails and no
                        // phones keeps send_to as "1".
                        foreach (EMail e in scContact.Contact.Emails.Value)
                        {
                            if (rel.Correspondence == true)
                            {
                                // Only main addresses, with Main code "T", are kept, one per
                                // location. A later main address for the same location overwrites
                                // an earlier one, and location codes other than H, W and O are
                                // ignored.
                                switch (e.Location.Code.ToString())
                                {
                                    case "H":
                                        if (e.Main.Code == "T") email_home = e.Address.ToString();
                                        break;
                                    case "W":
                                        if (e.Main.Code == "T") email_work = e.Address.ToString();
                                        break;
                                    case "O":
                                        if (e.Main.Code == "T") email_other = e.Address.ToString();
                                        break;
                                }
                            }
                            else
                            {
                                send_to = "0";
                            }
                        }

                        foreach (Telephone te in scContact.Contact.Phones.Value)
                        {
                            if (rel.Correspondence == true)
                            {
                                // Keeps the last main mobile. A contact with no main mobile leaves
                                // the phone column empty.
                                if (te.Main.Code == "T")
                                    if (te.Location.Code == "M")
                                        phone = te.Number.ToString();
                            }
                            else
                            {
                                send_to = "0";
                            }
                        }
                        // Ten values fill columns 0 to 9. The contact id goes into column 6 and
                        // the priority last. A pupil with several relationship rows for the same
                        // contact gets one row per matching relationship.
                        results.Rows.Add(Firstname, Surname, Title, email_home, email_work, email_other, per_id, phone, send_to, rel.Priority.ToString());
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Builds a PupilInformation from the student record. It then adds emails and a mobile
        /// through GetPupilEmailAddresses and GetPupilMobileNumber, and takes the first address in
        /// the student's collection.
        /// </summary>
        public PupilInformation GetPupilInformation(int pupilId)
        {
            PupilInformation retval = new PupilInformation();
            EditStudentInformationReadOnly beEditStudentInformation = null;
            // get pupil
            beEditStudentInformation = new EditStudentInformationReadOnly();
            IIDEntity studentEntity = new PersonID(pupilId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            // Returns null when the loaded process holds no student, instead of a half-filled
            // object.
            if (beEditStudentInformation == null || beEditStudentInformation.Student == null)
            {
                return null;
            }
            retval.Forename = beEditStudentInformation.Student.Forename;
            retval.Surname = beEditStudentInformation.Student.Surname;

            // Group descriptions and identifiers are copied only when present, so the matching
            // properties keep their defaults otherwise.
            if (beEditStudentInformation.Student.RegGroup != null)
                retval.RegGroup = beEditStudentInformation.Student.RegGroup.Description;
            if (beEditStudentInformation.Student.YearGroup != null)
                retval.YearGroup = beEditStudentInformation.Student.YearGroup.Description;
            if (beEditStudentInformation.Student.House != null)
                retval.HouseGroup = beEditStudentInformation.Student.House.Description;

            if (beEditStudentInformation.Student.UPN != null)
                retval.UPN = beEditStudentInformation.Student.UPN;
            if (beEditStudentInformation.Student.AdmissionNumber != null)
                retval.AdmissionNumber = beEditStudentInformation.Student.AdmissionNumber;

            // Year of entry and date of birth come from AdditionalInformation rather than from the
            // top level of the student.
            retval.YearOfEntry = beEditStudentInformation.Student.AdditionalInformation.DateOfAdmission.Year.ToString();
            retval.DateOfBirth = beEditStudentInformation.Student.AdditionalInformation.DateOfBirth;

            // get email addresses
            try
            {
                // GetPupilEmailAddresses returns three entries whenever it returns, so indexes 0
                // to 2 hold the home, work and other addresses. Any failure here is swallowed and
                // leaves the email fields at their defaults.
                string[] emailAddresses = GetPupilEmailAddresses(pupilId);

                if (emailAddresses != null && emailAddresses.Length > 0)
                {
                    retval.HomeEmail = emailAddresses[0];
                    retval.WorkEmail = emailAddresses[1];
                    retval.OtherEmail = emailAddresses[2];
                }
            }
            // ignore missing email addresses
            catch
            {
            }

            // get mobile number
            try
            {
                // A failed mobile lookup is swallowed in the same way, leaving MobileNumber unset.
                // A pupil with no main mobile gets null.
                string mobileNumber = GetPupilMobileNumber(pupilId);
                retval.MobileNumber = mobileNumber;
            }
            // ignore a missing mobile number
            catch
            {
            }

            // get address informational
            if (beEditStudentInformation.Student.AddressCollection != null && beEditStudentInformation.Student.AddressCollection.Count > 0)
            {
                // Only the first address in the collection is used, and a pupil with no address
                // leaves every address field unset.
                retval.HouseNumber = beEditStudentInformation.Student.AddressCollection[0].HouseNumber;
                retval.Street = beEditStudentInformation.Student.AddressCollection[0].Street;
                retval.Town = beEditStudentInformation.Student.AddressCollection[0].Town;
                retval.County = beEditStudentInformation.Student.AddressCollection[0].County;
                retval.PostCode = beEditStudentInformation.Student.AddressCollection[0].Postcode;
            }

            // return populated contact
            return retval;
        }

      
        /// <summary>
        /// Returns the pupil's own main mobile number.
        /// </summary>
        /// <param name="pupilId"></param>
        /// <returns>string</returns>
        public string GetPupilMobileNumber(int pupilId)
        {
            // Reads the pupil's own phones, not those of their contacts.
            EditStudentInformationReadOnly beEditStudentInformation = new EditStudentInformationReadOnly();
            IIDEntity studentEntity = new PersonID(pupilId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            TelephoneCollection collection = beEditStudentInformation.Student.Communication.Phones;

            string msg = null;

            // Every main mobile overwrites msg, so the last one in the collection is returned.
            // When there is none, null is returned.
            foreach (Telephone te in collection.Value)
            {
                if (string.Compare(te.Location.CodeAttribute.Value, "M") == 0 && te.Main.Code == "T")
                {
                    msg = te.Number.ToString();
                }
            }

            if (msg == null)
            {
                return null;
            }
            else
            {
                return msg;
            }
        }


        /// <summary>
        /// Returns the main email addresses of the pupil's contacts who receive correspondence.
        /// </summary>
        /// <param name="personId"></param>
        /// <returns>string[]</returns>
        public string[] GetPersonEmailAddresses(int personId)
        {
            // Note: This returns the email addresses of the contacts, NOT the pupil.

            // Variable Setup
            //---------------
            EditStudentInformationReadOnly beEditStudentInformation = new EditStudentInformationReadOnly();
            // Loads the pupil, then opens each linked contact in turn to read their emails.
            IIDEntity studentEntity = new PersonID(personId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            ArrayList emailAddresses = new ArrayList();

            // Go through each contact the pupil has
            foreach (StudentContact sc in beEditStudentInformation.Student.StudentContacts.Value)
            {
                // get contact
                IIDEntity contactEntity = new ContactSummary(sc.ContactPerson);
                EditContact scContact = new EditContact();
                scContact.Populate(contactEntity);
                

                // get relationships of this contact
                StudentRelationships srs = null;
                // The relationships cover everyone this contact is linked to, so the pupil id
                // check below picks out the ones for this pupil.
                srs = scContact.Contact.Relationships;

                // if theres a relationship do the following...
                for (int i = 0; i < srs.Value.Count; i++)
                {
                    StudentRelationshipExt rel = (StudentRelationshipExt)srs.Value[i];
                    // A relationship counts only when it is flagged for correspondence and belongs
                    // to this pupil. Each such relationship adds all of the contact's main emails.
                    // A contact with two matching relationships therefore adds its addresses
                    // twice, and the same address from different contacts is kept each time.
                    if (rel.Correspondence == true)
                    {
                        if (rel.Student.PersonID == personId)
                        {
                            for (int j = 0; j < scContact.Contact.Emails.Value.Count; j++)
                            {
                                if (scContact.Contact.Emails.Item(j).Main.Code == "T")
                                {
                                    emailAddresses.Add(scContact.Contact.Emails.Item(j).Address);
                                }
                            }
                        }
                    }
                }
            }

            // ToArray with typeof(string) gives a string array. An empty list gives an empty
            // array, not null.
            return (string[])emailAddresses.ToArray(typeof(string));
        }

        /// <summary>
        /// Main email addresses of the pupil.
        /// Array will contain email addresses in this order: home, work, other; empty where missing.
        /// </summary>
        /// <param name="pupilId"></param>
        /// <returns>string[]</returns>
        public string[] GetPupilEmailAddresses(int pupilId)
        {
            // Variable setup
            EditStudentInformationReadOnly beEditStudentInformation = new EditStudentInformationReadOnly();
            IIDEntity studentEntity = new PersonID(pupilId);
            beEditStudentInformation.Load(studentEntity, System.DateTime.Now);

            EMailCollection collection = beEditStudentInformation.Student.Communication.Emails;

            // Three slots, for home, work and other, start as empty strings, so a caller can index
            // all three without null checks.
            string[] results = new string[3];

            results[0] = "";
            results[1] = "";
            results[2] = "";

            // go through all addressess & assign them where needed
            foreach (EMail email in collection.Value)
            {
                // Only main addresses are placed. For a location with two main addresses the later
                // one wins, and other location codes are ignored.
                if (email.Main.Code.ToString() == "T")
                {
                    switch (email.Location.Code.ToString())
                    {
                        case "H":
                            results[0] = email.Address;
                            break;
                        case "W":
                            results[1] = email.Address;
                            break;
                        case "O":
                            results[2] = email.Address;
                            break;
                    }
                }
            }
            // return all avaliable email addresses, thats main, for the pupil
            return results;
        }

        /// <summary>
        /// Loads the student and opens the document manager for its PERSON entity. It downloads the
        /// document whose id matches to savePath followed directly by the attachment name. Nothing
        /// is inserted between the two, so savePath needs its own trailing separator.
        /// </summary>
        private bool OpenStudentDoc(int studentId, int docId, string savePath, out string fileName)
        {
            try
            {
                // fileName has to be set before any return, so it starts as null and stays null
                // when no document matches.
                fileName = null;
                IIDEntity studentEntity = new Person(studentId);
                EditStudentInformation beEditStudentInformation = new EditStudentInformation();
                beEditStudentInformation.Load(studentEntity, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditStudentInformation.Student.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);

                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docId)
                    {
                        fileName = dd.AttachmentName;
                        bool test = DocumentManagement.DownloadAttachment(dd, savePath + dd.AttachmentName, false);
                        return test;
                    }
                }

                // False means the student has no document with that id. A download that fails
                // returns the library's result instead.
                return false;
            }
            catch (Exception)
            {
                // Rethrows the same exception, keeping its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Same lookup as OpenStudentDoc, but the id is loaded as an employee and the document set
        /// is the employee's PERSON entity.
        /// </summary>
        private bool OpenStaffDoc(int studentId, int docId, string savePath, out string fileName)
        {
            try
            {
                fileName = null;
                IIDEntity studentEntity = new Person(studentId);
                EditEmployee bePersonEmployee = new EditEmployee();
                bePersonEmployee.Load(studentEntity.ID, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(bePersonEmployee.Employee.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);

                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docId)
                    {
                        fileName = dd.AttachmentName;
                        bool test = DocumentManagement.DownloadAttachment(dd, savePath + dd.AttachmentName, false);
                        return test;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }




        /// <summary>
        /// Contact version: the contact is populated from the person entity, and the contact's ID
        /// keys the document set.
        /// </summary>
        private bool OpenContactDoc(int studentId, int docId, string savePath, out string fileName)
        {
            try
            {
                fileName = null;
                IIDEntity studentEntity = new Person(studentId);
                EditContact beContact = new EditContact();
                beContact.Populate(studentEntity);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beContact.Contact.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);

                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docId)
                    {
                        fileName = dd.AttachmentName;
                        bool test = DocumentManagement.DownloadAttachment(dd, savePath + dd.AttachmentName, false);
                        return test;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Agent version: the agent is loaded by id, and the returned name comes from the matched
        /// document's attachment.
        /// </summary>
        private bool OpenAgentDoc(int studentId, int docId, string savePath, out string fileName)
        {
            try
            {
                fileName = null;
                IIDEntity studentEntity = new Person(studentId);

                EditAgent beEditStudentInformation = new EditAgent();
                beEditStudentInformation.Load(studentEntity.ID, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditStudentInformation.Agent.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);

                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docId)
                    {
                        fileName = dd.AttachmentName;
                        return DocumentManagement.DownloadAttachment(dd, savePath + dd.AttachmentName, false);
                    }
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// String form of the dispatcher. Person types are compared exactly and case-sensitively,
        /// and only "Student", "Staff", "Contact" and "Agent" are handled. Applicant documents need
        /// the enum overload below.
        /// </summary>
        public bool OpenDocument(int personId, int docId, string savePath, string personType, out string fileName)
        {
            try
            {
                if (personType == "Student")
                {
                    return OpenStudentDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == "Staff")
                {
                    return OpenStaffDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == "Contact")
                {
                    return OpenContactDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == "Agent")
                {
                    return OpenAgentDoc(personId, docId, savePath, out fileName);
                }
                else
                {
                    // Thrown inside the try, so the catch rethrows this same exception to the
                    // caller.
                    throw new Exception("Invalid person type passed into OpenDocument");
                }



            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Enum form of the dispatcher, which also handles Applicants. For applicants, personId is
        /// used as the application id by OpenApplicationDoc.
        /// </summary>
        public bool OpenDocument(int personId, int docId, string savePath, SimsBridgeInterface.PersonType personType, out string fileName)
        {
            try
            {
                if (personType == SimsBridgeInterface.PersonType.Student)
                {
                    return OpenStudentDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == SimsBridgeInterface.PersonType.Staff)
                {
                    return OpenStaffDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == SimsBridgeInterface.PersonType.Contact)
                {
                    return OpenContactDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == SimsBridgeInterface.PersonType.Agent)
                {
                    return OpenAgentDoc(personId, docId, savePath, out fileName);
                }
                else if (personType == SimsBridgeInterface.PersonType.Applicants)
                {
                    return OpenApplicationDoc(personId, docId, savePath, out fileName);
                }
                else
                {
                    throw new Exception("Invalid person type passed into OpenDocument");
                }
            }
            catch (Exception)
            {
                throw;
            }

        }






        /// <summary>
        /// Maps 0 to Agent, 1 to Contact, 2 to Staff, 3 to Student and 4 to Applicants. Any other
        /// number returns null rather than an empty list.
        /// </summary>
        public List<SimsBridgeInterface.SimsDocument> GetSpecificUserDocs(int personId, int personType)
        {
            switch (personType)
            {
                case 0:
                    return GetSpecificUserDocs(personId, PersonType.Agent);
                case 1:
                    return GetSpecificUserDocs(personId, PersonType.Contact);
                case 2:
                    return GetSpecificUserDocs(personId, PersonType.Staff);
                case 3:
                    return GetSpecificUserDocs(personId, PersonType.Student);
                case 4:
                    return GetSpecificUserDocs(personId, PersonType.Applicants);
                default:
                   return null;
            }
        }

        public List<SimsBridgeInterface.SimsDocument> GetSpecificUserDocs(int personId, SimsBridgeInterface.PersonType personType)
        {
            return internalGetSpecificUserDocs(personId, personType);  
        }

        /// <summary>
        /// Each person type has its own loader. An enum value outside these five cases falls
        /// through to the null return.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> internalGetSpecificUserDocs(int personId, SimsBridgeInterface.PersonType pType)
        {            
            switch (pType)
            {
                case PersonType.Agent:
                    return GetSpecificAgent(personId);
                case PersonType.Contact:
                    return GetSpecificContact(personId);
                case PersonType.Staff:
                    return GetSpecificStaff(personId);
                case PersonType.Student:
                    return GetSpecificStudent(personId);
                case PersonType.Applicants:
                    return GetSpecificApplication(personId);
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Lists a student's documents that are not deleted and have an attachment name.
        /// GetStudentStatus fills the status, and it browses every student once per status, so this
        /// call costs far more than reading the documents alone.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> GetSpecificStudent(int personId)
        {
            try
            {
                //Variable Setup.
                //----------------
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();

                IIDEntity studentEntity = new Person(personId);
                EditStudentInformation beEditStudentInformation = new EditStudentInformation();
                beEditStudentInformation.Load(studentEntity, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditStudentInformation.Student.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                // The manager's document collection is taken once and enumerated below.
                Documents linkdocs = mDoc.Entity.Documents;

                // get pupil details
                SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                tempPB.ID = personId;
                tempPB.Type = PersonType.Student.ToString();
                tempPB.Name = beEditStudentInformation.Student.LegalListName;
                tempPB.Status = GetStudentStatus(personId);

                // compile document collection from doc file data
                foreach (Document doc in linkdocs)
                {
                    // Documents without an attachment are left out here, unlike the all-person
                    // summary methods, which skip only deleted documents.
                    if (!doc.Deleted && !doc.AttachmentNameAttribute.IsNull)
                    {
                        SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                        eDocTemp.ID = doc.ID;
                        eDocTemp.Summary = doc.Summary;
                        eDocTemp.Note = doc.Note;
                        // Every document shares the same PersonBase instance, so a change made
                        // through one of them shows through all the others.
                        eDocTemp.Person = tempPB;

                        // A missing type or status object becomes an empty string, and a missing
                        // created-by attribute becomes 0.
                        if (doc.DocumentType != null)
                            eDocTemp.DocumentType = doc.DocumentType.Code;
                        else
                            eDocTemp.DocumentType = "";

                        if (doc.DocumentStatus != null)
                            eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                        else
                            eDocTemp.DocumentStatus = "";

                        if (doc.CreatedByIDAttribute != null)
                            eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                        else
                            eDocTemp.CreatedByID = 0;

                        eDocTemp.LastModificationDate = doc.LastModificationDate;
                        eDocTemp.AttachmentName = doc.AttachmentName;

                        results.Add(eDocTemp);
                    }
                }

                // returns a list of student documents.
                return results;
            }
            catch (Exception ex)
            {
                // Wraps any failure in a message that includes the person id and keeps the
                // original as the inner exception.
                throw new Exception("Error getting specific student documents: id - "+ personId.ToString(), ex);
            }
        }

        /// <summary>
        /// The agent is loaded for its document set. Its display name is found by browsing all
        /// agents and taking the one whose id matches, and stays a single space when none does.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> GetSpecificAgent(int personId)
        {
            try
            {
                IIDEntity personEntity = new Person(personId);
                EditAgent beEditAgent = new EditAgent();
                beEditAgent.Load(personEntity.ID, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditAgent.Agent.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                Documents linkdocs = mDoc.Entity.Documents;

                SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                tempPB.ID = personId;
                tempPB.Name = " ";
                BrowseAgent beBrowseAgents = new BrowseAgent();
                beBrowseAgents.Browse(Cache.WildcardAny, Cache.WildcardAny, "", Cache.WildcardAny, new Agency(), false, DateTime.Now);
                foreach (AgentSummary agen in beBrowseAgents.Agents)
                {
                    // There is no break, so if several summaries share the id, the last one sets
                    // the name. A null title becomes an empty string through ?., leaving a leading
                    // space before the surname.
                    if (agen.ID == personId)
                        tempPB.Name = agen.Title?.ToString() + " " + agen.LegalSurname.Trim();
                }
                tempPB.Type = PersonType.Agent.ToString();

                //Collecting the doc data.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                foreach (SIMS.Entities.Document doc in linkdocs)
                {
                    if (!doc.Deleted && !doc.AttachmentNameAttribute.IsNull)
                    {
                        SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                        eDocTemp.ID = doc.ID;
                        eDocTemp.Summary = doc.Summary;
                        eDocTemp.Note = doc.Note;
                        eDocTemp.Person = tempPB; 

                        if (doc.DocumentType != null)
                            eDocTemp.DocumentType = doc.DocumentType.Code;
                        else
                            eDocTemp.DocumentType = "";

                        if (doc.DocumentStatus != null)
                            eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                        else
                            eDocTemp.DocumentStatus = "";

                        if (doc.CreatedByIDAttribute != null)
                            eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                        else
                            eDocTemp.CreatedByID = 0;

                        eDocTemp.LastModificationDate = doc.LastModificationDate;
                        eDocTemp.AttachmentName = doc.AttachmentName;

                        results.Add(eDocTemp);
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting specific agent documents: id - " + personId.ToString() , ex);
            }
        }

        /// <summary>
        /// Staff documents are read through the employee record, and the same record supplies the
        /// display name.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> GetSpecificStaff(int personId)
        {
            try
            {
                IIDEntity personEntity = new Person(personId);
                EditEmployee beEditEmployee = new EditEmployee();
                beEditEmployee.Load(personEntity.ID, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditEmployee.Employee.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                Documents linkdocs = mDoc.Entity.Documents;

                SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                tempPB.ID = personId;
                // The name is the title plus the trimmed legal surname, or a space plus the
                // surname when there is no title.
                if (beEditEmployee.Employee.Title != null)
                    tempPB.Name = beEditEmployee.Employee.Title.ToString() + " " + beEditEmployee.Employee.LegalSurname.Trim();
                else
                    tempPB.Name = " " + beEditEmployee.Employee.LegalSurname.Trim();
                tempPB.Type = PersonType.Staff.ToString();

                //Collecting the doc data.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                foreach (SIMS.Entities.Document doc in linkdocs)
                {
                    if (!doc.Deleted && !doc.AttachmentNameAttribute.IsNull)
                    {
                        SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                        eDocTemp.ID = doc.ID;
                        eDocTemp.Summary = doc.Summary;
                        eDocTemp.Note = doc.Note;
                        eDocTemp.Person = tempPB;

                        if (doc.DocumentType != null)
                            eDocTemp.DocumentType = doc.DocumentType.Code;
                        else
                            eDocTemp.DocumentType = "";

                        if (doc.DocumentStatus != null)
                            eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                        else
                            eDocTemp.DocumentStatus = "";

                        if (doc.CreatedByIDAttribute != null)
                            eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                        else
                            eDocTemp.CreatedByID = 0;

                        eDocTemp.LastModificationDate = doc.LastModificationDate;
                        eDocTemp.AttachmentName = doc.AttachmentName;

                        results.Add(eDocTemp);
                    }
                }
                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting specific staff documents: id - " + personId.ToString(), ex);
            }
        }

        /// <summary>
        /// Contact documents are read through the populated contact, and that contact also supplies
        /// the name.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> GetSpecificContact(int personId)
        {
            try
            {
                IIDEntity personEntity = new Person(personId);
                EditContact beEditContact = new EditContact();
                beEditContact.Populate(personEntity);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditContact.Contact.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                Documents linkdocs = mDoc.Entity.Documents;

                SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                tempPB.ID = personId;
                // When the contact has no non-empty title, the name field holds today's short date
                // string instead of a surname.
                if (beEditContact.Contact != null && beEditContact.Contact.Title != null && !string.IsNullOrEmpty(beEditContact.Contact.Title.ToString()))
                    tempPB.Name = beEditContact.Contact.Title.ToString() + " " + beEditContact.Contact.Surname.Trim();
                else
                    tempPB.Name = DateTime.Now.ToShortDateString();
                tempPB.Type = PersonType.Contact.ToString();

                //Collecting the doc data.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                foreach (SIMS.Entities.Document doc in linkdocs)
                {
                    if (!doc.Deleted && !doc.AttachmentNameAttribute.IsNull)
                    {
                        SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                        eDocTemp.ID = doc.ID;
                        eDocTemp.Summary = doc.Summary;
                        eDocTemp.Note = doc.Note;
                        eDocTemp.Person = tempPB;

                        if (doc.DocumentType != null)
                            eDocTemp.DocumentType = doc.DocumentType.Code;
                        else
                            eDocTemp.DocumentType = "";
                        if (doc.DocumentStatus != null)
                            eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                        else
                            eDocTemp.DocumentStatus = "";
                        if (doc.CreatedByIDAttribute != null)
                            eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                        else
                            eDocTemp.CreatedByID = 0;

                        eDocTemp.LastModificationDate = doc.LastModificationDate;
                        eDocTemp.AttachmentName = doc.AttachmentName;

                        results.Add(eDocTemp);
                    }
                }
                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting specific contact documents: id - " + personId.ToString(), ex);
            }
        }




        /// <summary>
        /// Collects the documents of every agent, one agent at a time.
        /// </summary>
        /// <returns></returns>
        public List<SimsBridgeInterface.SimsDocument> GetAgentsDocuments()
        {
            try
            {
                //Variable Setup
                List<SimsBridgeInterface.SimsDocument> temp = new List<SimsBridgeInterface.SimsDocument>();
                // Browses every agent, then loads each one and its documents separately, so the
                // number of calls grows with the number of agents.
                BrowseAgent beBrowseAgents = new BrowseAgent();
                beBrowseAgents.Browse(Cache.WildcardAny, Cache.WildcardAny, "", Cache.WildcardAny, new Agency(), false, DateTime.Now);
                
                //Go through each agent.
                foreach (AgentSummary agen in beBrowseAgents.Agents)
                {
                    IIDEntity currentPerson = new Person(agen.ID);

                    EditAgent agentData = new EditAgent();
                    agentData.Load(currentPerson.ID, System.DateTime.Now);

                    //Initialise the document manager for this Agent.
                    DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(agentData.Agent.ID, "PERSON");
                    ManageEntityDocuments docMan = new ManageEntityDocuments(linkedDoc);
                    Documents linkdocs = docMan.Entity.Documents;

                    SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                    tempPB.ID = agen.ID;
                    // The name is built from the browse summary, not from the loaded agent.
                    tempPB.Name = agen.Title?.ToString() + " " + agen.LegalSurname.Trim();
                    tempPB.Type = PersonType.Agent.ToString();

                    //Collecting the doc data.
                    foreach (SIMS.Entities.Document doc in linkdocs)
                    {
                        // Only deleted documents are skipped, so documents with no attachment are
                        // included here.
                        if (!doc.Deleted)
                        {
                            SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                            eDocTemp.ID = doc.ID;
                            eDocTemp.Note = doc.Note;
                            eDocTemp.Summary  = doc.Summary;
                            eDocTemp.Person = tempPB;

                            if (doc.DocumentType != null)
                                eDocTemp.DocumentType = doc.DocumentType.Code;
                            else
                                eDocTemp.DocumentType = "";
                            if (doc.DocumentStatus != null)
                                eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                            else
                                eDocTemp.DocumentStatus = "";
                            if (doc.CreatedByIDAttribute != null)
                                eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                            else
                                eDocTemp.CreatedByID = 0;

                            eDocTemp.LastModificationDate = doc.LastModificationDate;
                            eDocTemp.AttachmentName = doc.AttachmentName;

                            temp.Add(eDocTemp);
                        }
                    }
                }

                return temp;
            }
            catch (Exception ex)
            {
                // A failure for any one agent abandons the whole list and is rethrown wrapped,
                // with the cause as the inner exception.
                throw new Exception("Failed to retrieve Agents Documents", ex);
            }
        }

        /// <summary>
        /// Collects the documents of every contact, one contact at a time.
        /// </summary>
        /// <returns></returns>
        public List<SimsBridgeInterface.SimsDocument> GetContactsDocuments()
        {
            try
            {
                //Variable Setup.
                List<SimsBridgeInterface.SimsDocument> temp = new List<SimsBridgeInterface.SimsDocument>();
                SIMS.Processes.BrowseContacts contacts = new BrowseContacts();
                // Every contact is found through one wildcard search, and each is then populated
                // in turn for its document set.
                contacts.Search(SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny, SIMS.Entities.Cache.WildcardAny);
                
                //Go through each contact.
                foreach (ContactSummary cons in contacts.ContactSummarys)
                {
                    IIDEntity currentPerson = new Person(cons.ID);

                    EditContact contactData = new EditContact();
                    contactData.Populate(currentPerson);

                    //Initialise the document manager for this contact.
                    DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(contactData.Contact.ID, "PERSON");
                    ManageEntityDocuments docMan = new ManageEntityDocuments(linkedDoc);
                    Documents linkdocs = docMan.Entity.Documents;

                    SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                    tempPB.ID = cons.ID;
                    // As with agents, the name comes from the search summary, with a null title
                    // giving an empty string and a leading space.
                    tempPB.Name = cons.Title?.ToString() + " " + cons.LegalSurname.Trim();
                    tempPB.Type = PersonType.Contact.ToString();

                    //Collecting the doc data.
                    foreach (SIMS.Entities.Document doc in linkdocs)
                    {
                        // Deleted documents are the only ones dropped.
                        if (!doc.Deleted)
                        {
                            SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                            eDocTemp.ID = doc.ID;
                            eDocTemp.Note = doc.Note;
                            eDocTemp.Summary = doc.Summary;
                            eDocTemp.Person = tempPB;

                            if (doc.DocumentType != null)
                                eDocTemp.DocumentType = doc.DocumentType.Code;
                            else
                                eDocTemp.DocumentType = "";
                            if (doc.DocumentStatus != null)
                                eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                            else
                                eDocTemp.DocumentStatus = "";
                            if (doc.CreatedByIDAttribute != null)
                                eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                            else
                                eDocTemp.CreatedByID = 0;

                            eDocTemp.LastModificationDate = doc.LastModificationDate;
                            eDocTemp.AttachmentName = doc.AttachmentName;

                            temp.Add(eDocTemp);
                        }
                    }
                }
                return temp;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to retrieve Contact Documents", ex);
            }
        }

        /// <summary>
        /// Collects the documents of every current staff member, one staff member at a time.
        /// </summary>
        /// <returns></returns>
        public List<SimsBridgeInterface.SimsDocument> GetStaffDocumentsSummary()
        {
            try
            {
                //Variable Setup.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                BrowseEmployee beBrowseEmployee = new BrowseEmployee();
                // Only current staff are walked, through EmployeeFilter.CurrentAll.
                beBrowseEmployee.Load(EmployeeFilter.CurrentAll, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, false, DateTime.Now);

                //Go through each staff member.
                foreach (EmployeeSummary emp in beBrowseEmployee.Employees)
                {
                    IIDEntity currentPerson = new Person(emp.ID);

                    EditEmployee empData = new EditEmployee();
                    empData.Load(currentPerson.ID, System.DateTime.Now);

                    //Initialise the document manager for this employee.
                    DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(empData.Employee.ID, "PERSON");
                    ManageEntityDocuments docMan = new ManageEntityDocuments(linkedDoc);
                    Documents linkdocs = docMan.Entity.Documents;

                    SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                    tempPB.ID = emp.ID;
                    // The title is concatenated directly, so a null title gives an empty string
                    // and a leading space before the surname.
                    tempPB.Name = emp.Title + " " + emp.LegalSurname.Trim();
                    tempPB.Type = PersonType.Staff.ToString();

                    //Collecting the doc data.
                    foreach (SIMS.Entities.Document doc in linkdocs)
                    {
                        if (!doc.Deleted)
                        {
                            SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                            eDocTemp.ID = doc.ID;
                            eDocTemp.Note = doc.Note;
                            eDocTemp.Summary = doc.Summary;
                            eDocTemp.Person = tempPB;

                            if (doc.DocumentType != null)
                                eDocTemp.DocumentType = doc.DocumentType.Code;
                            else
                                eDocTemp.DocumentType = "";
                            if (doc.DocumentStatus != null)
                                eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                            else
                                eDocTemp.DocumentStatus = "";
                            if (doc.CreatedByIDAttribute != null)
                                eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                            else
                                eDocTemp.CreatedByID = 0;

                            eDocTemp.LastModificationDate = doc.LastModificationDate;
                            eDocTemp.AttachmentName = doc.AttachmentName;

                            results.Add(eDocTemp);
                        }
                    }
                }
                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to retrieve Staff Documents", ex);
            }
        }

        /// <summary>
        /// Collects the documents of every student in each status, one student at a time.
        /// </summary>
        /// <returns></returns>
        public List<SimsBridgeInterface.SimsDocument> GetStudentDocumentsSummary()
        {
            try
            {
                // set document statuses we want to use
                List<string> docStatus = new List<string>();
                // The six statuses are browsed in this order. A student found under several of
                // them gets documents only once, under the first status, and later statuses are
                // appended to that entry.
                docStatus.Add("Current");
                docStatus.Add("On Roll");
                docStatus.Add("Ever On Roll");
                docStatus.Add("Guest");
                docStatus.Add("Leaver");
                docStatus.Add("Future");

                //Variable Setup.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                StudentBrowseProcess beStudentBrowser = new StudentBrowseProcess();
                List<SimsBridgeInterface.PersonBase> statusRes = new List<SimsBridgeInterface.PersonBase>();
                
                // loop over each status and get students
                foreach (string s in docStatus)
                {
                    // Each student is loaded and their document manager built before the repeat
                    // check below, so a repeat still costs a full load.
                    foreach (StudentSummary stu in beStudentBrowser.GetStudents(s, Cache.WildcardAny, Cache.WildcardAny, beStudentBrowser.RegistrationGroupAny.Code, beStudentBrowser.YearGroupAny.Code, beStudentBrowser.HouseAny.Code, beStudentBrowser.TierAny.Code, DateTime.Now, false))
                    {
                        IIDEntity currentPerson = new Person(stu.ID);

                        EditStudentInformation stuData = new EditStudentInformation();
                        stuData.Load(currentPerson, System.DateTime.Now);

                        //Initialise the document manager for this student.
                        DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(stuData.Student.ID, "PERSON");
                        ManageEntityDocuments docMan = new ManageEntityDocuments(linkedDoc);
                        Documents linkdocs = docMan.Entity.Documents;

                        
                        SimsBridgeInterface.PersonBase per = new SimsBridgeInterface.PersonBase();
                        per.ID = stu.ID;
                        per.Name = stu.LegalListName;
                        per.Status = s;
                        per.Type = PersonType.Student.ToString();

                        bool personStatusExists = false;

                        // The first PersonBase created for a pupil is kept in statusRes, and later
                        // statuses are appended to it as comma-separated text. Documents are
                        // collected only the first time a pupil is met and point at that shared
                        // object, so they see the combined statuses.
                        foreach (SimsBridgeInterface.PersonBase pbs in statusRes)
                        {
                            if (pbs.ID == stu.ID)
                            {
                                personStatusExists = true;

                                if (!pbs.Status.Contains(s))
                                {
                                    pbs.Status = pbs.Status + "," + s;
                                    per = pbs;
                                }
                            }
                        }

                        // For example, a student found under "Current" and again under "On Roll"
                        // gets documents only on the first pass. The shared status reads "Current"
                        // at first and becomes "Current,On Roll" on the second pass, visible
                        // through every document that points at it.
                        if (!personStatusExists)
                        {
                            statusRes.Add(per);
                        }
                        else
                        {
                            continue;
                        }


                        //Collecting the doc data.
                        foreach (SIMS.Entities.Document doc in linkdocs)
                        {
                            if (!doc.Deleted)
                            {
                                // Make new document for our results
                                SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                                eDocTemp.ID = doc.ID;
                                eDocTemp.Summary = doc.Summary;
                                eDocTemp.Note = doc.Note;
                                eDocTemp.Person = per;

                                // insert data
                                if (doc.DocumentType != null)
                                {
                                    // Here a null Code is also turned into an empty string, a
                                    // check the other list methods do not make.
                                    if (doc.DocumentType.Code != null)
                                        eDocTemp.DocumentType = doc.DocumentType.Code;
                                    else
                                        eDocTemp.DocumentType = "";
                                }
                                else
                                    eDocTemp.DocumentType = "";

                                if (doc.DocumentStatus != null)
                                {
                                    if (doc.DocumentStatus.Code != null)
                                        eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                                    else
                                        eDocTemp.DocumentStatus = "";
                                }
                                else
                                    eDocTemp.DocumentStatus = "";
                                
                                if (doc.CreatedByIDAttribute != null)
                                {
                                    eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                                }
                                else
                                    eDocTemp.CreatedByID = 0;

                                eDocTemp.LastModificationDate = doc.LastModificationDate;
                                eDocTemp.AttachmentName = doc.AttachmentName;

                                results.Add(eDocTemp);
                            }
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to retrieve Documents from SIMS", ex);
            }
        }



        /// <summary>
        /// Each CanSee check is a view-right test on one domain. Agency documents use the agents
        /// general domain rather than a documents domain.
        /// </summary>
        public bool CanSeeStaffDocuments()
        {
            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.EmployeeDocuments))
                    return true;
            return false;
        }

        public bool CanSeeContactDocuments()
        {
            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.ContactDocuments))
                    return true;
            return false;
        }

        public bool CanSeeAgencyDocuments()
        {
            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.AgencyAgentsGeneral))
                    return true;
            return false;
        }

        /// <summary>
        /// Medical and SEN visibility follow the same view-right tests that gate those categories
        /// for reading.
        /// </summary>
        public bool CanSeeStudentMedical()
        {
            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.StudentPersonalBasic))
                    return true;
            return false;
        }

        public bool CanSeeStudentSEN()
        {
            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.SENSENBasic))
                    return true;
            return false;
        }

        /// <summary>
        /// Besides the view right, a StudentBrowseProcess must be constructed without throwing. Any
        /// exception there reports false instead of being passed on.
        /// </summary>
        public bool CanSeeStudentDocuments()
        {

            if (Cache.InformationDomains.ViewPermitted(InformationDomainEnum.RegistrationSchoolInformation))
            {
                try
                {
                    StudentBrowseProcess beStudentBrowser = new StudentBrowseProcess();
                    return true;
                }
                catch 
                {
                    return false;
                }
            
            }
            else
                return false;
        }

        /// <summary>
        /// Fills PersonID on each given pupil by matching against the full student list. UPN,
        /// surname, forename and gender must be exactly equal, case included, and the date parts of
        /// the birth dates must agree. The first match wins, and pupils with no match keep their
        /// existing PersonID.
        /// </summary>
        public void LookupPupilIDs(ref List<PupilInformation> pupils)
        {
            try
            {
                // The student list is read once and scanned for every pupil, so the cost grows
                // with the number of pupils times the number of students.
                List<PupilInformation> temp = GetStudentList();

                foreach (PupilInformation pupAndDoc in pupils)
                {
                    foreach (PupilInformation tempCol in temp)
                    {
                        if (pupAndDoc.UPN == tempCol.UPN
                            && pupAndDoc.Surname == tempCol.Surname
                            && pupAndDoc.Forename == tempCol.Forename
                            && pupAndDoc.Gender == tempCol.Gender)
                        {
                            // Only the Date part is compared, so a time of day on either side does
                            // not matter.
                            if (pupAndDoc.DateOfBirth.Date.CompareTo(tempCol.DateOfBirth.Date) == 0)
                            {
                                pupAndDoc.PersonID = tempCol.PersonID;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("LookupPupilIDs - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Applies the same matching to the pupilInfo of each item. The wrapping message here omits
        /// the inner message text, which is still reachable through the inner exception.
        /// </summary>
        public void LookupPupilIDs(ref List<PupilAndDocumentInfo> pupils)
        {
            try
            {
                List<PupilInformation> temp = GetStudentList();

                foreach (PupilAndDocumentInfo pupAndDoc in pupils)
                {
                    foreach (PupilInformation tempCol in temp)
                    {
                        if (pupAndDoc.pupilInfo.UPN == tempCol.UPN
                            && pupAndDoc.pupilInfo.Surname == tempCol.Surname
                            && pupAndDoc.pupilInfo.Forename == tempCol.Forename
                            && pupAndDoc.pupilInfo.Gender == tempCol.Gender)
                        {
                            if (pupAndDoc.pupilInfo.DateOfBirth.Date.CompareTo(tempCol.DateOfBirth.Date) == 0)
                            {
                                pupAndDoc.pupilInfo.PersonID = tempCol.PersonID;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("LookupPupilIDs - ", ex);
            }
        }

        /// <summary>
        /// Downloads each non-deleted document of the student that has an attachment into savePath,
        /// subject to the flags. It records a SimsDocument in docInfoList for each download that
        /// succeeds.
        /// </summary>
        public bool ExtractAllStudentDocsWithInfo(int studentId, string savePath, DocumentExportFlags flags, bool isDRADANORZip, out List<SimsDocument> docInfoList)
        {
            try
            {
                // Assigned first, so the out parameter has a value on every return path.
                docInfoList = new List<SimsDocument>();
                
                IIDEntity studentEntity = new Person(studentId);
                EditStudentInformation beEditStudentInformation = new EditStudentInformation();
                beEditStudentInformation.Load(studentEntity, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(beEditStudentInformation.Student.ID, "PERSON");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                
                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (!dd.Deleted && !dd.AttachmentNameAttribute.IsNull)
                    {
                        // Each check below can only clear download, and none sets it back, so a
                        // document is taken only when it passes all four. Status descriptions are
                        // compared without case. A "private" status is never exported whatever the
                        // flags, while "confidential" needs ExportConfidential.
                        bool download = true;

                        // handle security flags--------------

                        // dont bother to proceed if this doc is private
                        if (dd.DocumentStatus != null 
                            && dd.DocumentStatus.Description.Equals("private", StringComparison.OrdinalIgnoreCase))
                        {
                            download = false;
                        }

                        // confidential documents only when permitted
                        if (dd.DocumentStatus != null
                            && dd.DocumentStatus.Description.Equals("confidential", StringComparison.OrdinalIgnoreCase) 
                            && !flags.HasFlag(DocumentExportFlags.ExportConfidential))
                        {
                            download = false;
                        }

                        // medical checks
                        if (dd.DocumentType != null
                            && dd.DocumentType.MajorEntityCode.Equals("studmed", StringComparison.OrdinalIgnoreCase) 
                            && !flags.HasFlag(DocumentExportFlags.ExportMedical))
                        {
                            // Medical documents are recognised by the major entity code "studmed",
                            // and SEN documents by any major entity code starting with "sen".
                            download = false;
                        }

                        // sen checks
                        if (dd.DocumentType != null
                            && dd.DocumentType.MajorEntityCode.StartsWith("sen", StringComparison.OrdinalIgnoreCase) 
                            && !flags.HasFlag(DocumentExportFlags.ExportSEN))
                        {
                            download = false;
                        }

                        //-------------------------------------

                        // if our flags permit the download, download it.
                        if (download)
                        {
                            // The file is named by document id when isDRADANORZip is true and by
                            // attachment name otherwise, with a backslash between folder and name.
                            // For document 42 in folder out, the zip form writes to out\42.
                            string sPath = savePath + "\\" + dd.ID.ToString();
                            if (!isDRADANORZip)
                            {
                                sPath = savePath + "\\" + dd.AttachmentName;
                            }

                            if (DocumentManagement.DownloadAttachment(dd, sPath, false))
                            {
                                // create doc info object
                                SimsDocument added = new SimsDocument();
                                added.ID = dd.ID;

                                // Summary and note are copied only when their flags are set and
                                // are otherwise left empty. Type and status codes are always
                                // copied.
                                if (flags.HasFlag(DocumentExportFlags.ExportSummary))
                                {
                                    added.Summary = dd.Summary;
                                }
                                else
                                {
                                    added.Summary = "";
                                }

                                if (flags.HasFlag(DocumentExportFlags.ExportNote))
                                {
                                    added.Note = dd.Note;
                                }
                                else
                                {
                                    added.Note = "";
                                }
                                
                                if (dd.DocumentType != null)
                                    added.DocumentType = dd.DocumentType.Code;
                                else
                                    added.DocumentType = "";

                                if (dd.DocumentStatus != null)
                                    added.DocumentStatus = dd.DocumentStatus.Code;
                                else
                                    added.DocumentStatus = "";

                                added.AttachmentName = dd.AttachmentName;
                                added.ImportExportResult = true;
                                added.LastModificationDate = dd.LastModificationDate;

                                // push doc into document export results list
                                docInfoList.Add(added);
                            }
                            else // else delete item
                            {
                                // A failed download removes anything written at the target path.
                                // File.Delete does nothing when the file is not there.
                                File.Delete(sPath);
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("ExtractAllStudentDocsWithInfo - ", ex);
            }
        }

        /// <summary>
        /// Parses the students XML into a local list of PupilInformation with six core fields. A
        /// parse failure for any student ends the whole read and is rethrown wrapped.
        /// </summary>
        public void GetStudentXML()
        {
            List<PupilInformation> retValue = new List<PupilInformation>();
            try
            {
                TPPersonStudent TPPS = new TPPersonStudent();
                string xmlStudents = TPPS.GetXmlStudents();

                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.LoadXml(xmlStudents);
                System.Xml.XmlNodeList xmlNodeList = xDoc.DocumentElement.ChildNodes;

                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    if (xmlNodeList[i].Name == "Student")
                    {
                        PupilInformation pp = new PupilInformation();
                        foreach (System.Xml.XmlNode xchildNode in xmlNodeList[i].ChildNodes)
                        {
                            if (xchildNode.Name == "UPN")
                            {
                                pp.UPN = xchildNode.InnerText;
                            }

                            if (xchildNode.Name == "Surname")
                            {
                                pp.Surname = xchildNode.InnerText;
                            }

                            if (xchildNode.Name == "Forename")
                            {
                                pp.Forename = xchildNode.InnerText;
                            }
                            if (xchildNode.Name == "PersonID")
                            {
                                pp.PersonID = Int32.Parse(xchildNode.InnerText);
                            }
                            if (xchildNode.Name == "Gender")
                            {
                                pp.Gender = xchildNode.InnerText;
                            }
                            if (xchildNode.Name == "DOB")
                            {
                                pp.DateOfBirth = DateTime.Parse(xchildNode.InnerText);
                            }
                        }
                        retValue.Add(pp);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetStudentList", ex);
            }
        }

        /// <summary>
        /// Reads every Student element of the TPPersonStudent XML into a PupilInformation. Child
        /// elements are matched by name, so their order does not matter and unknown elements are
        /// ignored.
        /// </summary>
        public List<PupilInformation> GetStudentList()
        {
            List<PupilInformation> retValue = new List<PupilInformation>();
            try
            {
                TPPersonStudent TPPS = new TPPersonStudent();
                string xmlStudents = TPPS.GetXmlStudents();


                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.LoadXml(xmlStudents);

                System.Xml.XmlNodeList xmlNodeList = xDoc.DocumentElement.ChildNodes;

                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    if (xmlNodeList[i].Name == "Student")
                    {
                        // Per-student try: a student whose PersonID or DOB fails to parse is
                        // skipped without notice, and the remaining students are still returned.
                        try
                        {
                            PupilInformation pp = new PupilInformation();
                            foreach (System.Xml.XmlNode xchildNode in xmlNodeList[i].ChildNodes)
                            {
                                if (xchildNode.Name == "UPN")
                                {
                                    pp.UPN = xchildNode.InnerText;
                                }

                                if (xchildNode.Name == "Surname")
                                {
                                    pp.Surname = xchildNode.InnerText;
                                }

                                if (xchildNode.Name == "Forename")
                                {
                                    pp.Forename = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "PersonID")
                                {
                                    // Int32.Parse and DateTime.Parse throw on bad or empty text,
                                    // and that is what sends a student to the empty catch.
                                    pp.PersonID = Int32.Parse(xchildNode.InnerText);
                                }
                                if (xchildNode.Name == "Gender")
                                {
                                    pp.Gender = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "DOB")
                                {
                                    pp.DateOfBirth = DateTime.Parse(xchildNode.InnerText);
                                }
                                if (xchildNode.Name == "AttendanceMode")
                                {
                                    pp.AttendanceMode = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "YearTaughtIn")
                                {
                                    pp.YearTaughtIn = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "HomeLanguage")
                                {
                                    pp.HomeLanguage = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "NationalIdentity")
                                {
                                    pp.NationalIdentity = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "Religion")
                                {
                                    pp.Religion = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "Nationality")
                                {
                                    pp.Nationality = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "RollMode")
                                {
                                    pp.RollMode = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "RegGroup")
                                {
                                    pp.RegGroup = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "YearGroup")
                                {
                                    pp.YearGroup = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "House")
                                {
                                    pp.HouseGroup = xchildNode.InnerText;
                                }
                                DateTime tempDate;
                                // Admission and leaving dates use TryParse, so a blank or bad
                                // value leaves the default date instead of dropping the student.
                                if (xchildNode.Name == "AdmissionDate" && DateTime.TryParse(xchildNode.InnerText,out tempDate))
                                {
                                    pp.AdmissionDate = tempDate;
                                }
                                if (xchildNode.Name == "DateOfLeaving" && DateTime.TryParse(xchildNode.InnerText, out tempDate))
                                {
                                    pp.DateOfLeaving = tempDate;
                                }
                                if (xchildNode.Name == "AdmissionNumber")
                                {
                                    pp.AdmissionNumber = xchildNode.InnerText;
                                }

                            }
                            retValue.Add(pp);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-student loop, such as unreadable XML, reach this
                // wrapper.
                throw new Exception("GetStudentList", ex);
            }

            return retValue;
        }

        /// <summary>
        /// Filter definitions keyed by the field name that SelectedFilter.Name carries into
        /// GetFilteredStudentList. The dictionary is created in Initialize, refilled by
        /// GetAdvancedfilterValues and handed out as is by ReturnAdvancedFilters.
        /// </summary>
        public SortedDictionary<string, AdvancedFilter> AdvancedFilters { get; set; }

        /// <summary>
        /// Clears and re-adds every definition, so repeated calls do not hit duplicate-key errors
        /// from Add. FSM is typed as a date filter and is the only one built with true as its third
        /// argument.
        /// </summary>
        private void BuildAdvancedFilterList()
        {
            AdvancedFilters.Clear();
            AdvancedFilters.Add("DOB", new AdvancedFilter("Date of Birth", FilterType.Date, false));
            AdvancedFilters.Add("Gender", new AdvancedFilter("Gender", FilterType.Dropdown, false));
            AdvancedFilters.Add("AttendanceMode", new AdvancedFilter("Attendance Mode", FilterType.Dropdown, false));
            AdvancedFilters.Add("YearTaughtIn", new AdvancedFilter("Year Taught In", FilterType.Dropdown, false));
            AdvancedFilters.Add("HomeLanguage", new AdvancedFilter("Home Language", FilterType.Dropdown, false));
            AdvancedFilters.Add("NationalIdentity", new AdvancedFilter("National Identity", FilterType.Dropdown, false));
            AdvancedFilters.Add("Ethnicity", new AdvancedFilter("Ethnicity", FilterType.Dropdown, false));
            AdvancedFilters.Add("Religion", new AdvancedFilter("Religion", FilterType.Dropdown, false));
            AdvancedFilters.Add("Nationality", new AdvancedFilter("Nationality", FilterType.Dropdown, false));
            AdvancedFilters.Add("RollMode", new AdvancedFilter("RollMode", FilterType.Dropdown, false));
            AdvancedFilters.Add("AdmissionDate", new AdvancedFilter("Admission Date", FilterType.Date, false));
            AdvancedFilters.Add("DateOfLeaving", new AdvancedFilter("Date Of Leaving", FilterType.Date, false));
            AdvancedFilters.Add("FSM", new AdvancedFilter("Free School Meals", FilterType.Date, true));
            
            // gender
            AdvancedFilters["Gender"].PossibleValues.Add("Male", "Male");
            AdvancedFilters["Gender"].PossibleValues.Add("Female", "Female");
        }

        /// <summary>
        /// Rebuilds the definitions and fills the dropdown value lists. It adds the distinct
        /// non-empty values found in the students XML for seven fields, then the ethnicity groups.
        /// Gender keeps its two fixed values, and the date filters and FSM get no values.
        /// </summary>
        public void GetAdvancedfilterValues()
        {
            try
            {
                BuildAdvancedFilterList();
                // **************************************************
                // Deal with the pupil specific values
                //***************************************************

                TPPersonStudent TPPS = new TPPersonStudent();
                string xmlStudents = TPPS.GetXmlStudents();
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.LoadXml(xmlStudents);

                System.Xml.XmlNodeList xmlNodeList = xDoc.DocumentElement.ChildNodes;

                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    if (xmlNodeList[i].Name == "Student")
                    {
                        // Errors for one student are swallowed, and the scan moves on to the next
                        // Student element.
                        try
                        {
                            PupilInformation pp = new PupilInformation();
                            foreach (System.Xml.XmlNode xchildNode in xmlNodeList[i].ChildNodes)
                            {
                                // Attendance Mode
                                if (xchildNode.Name == "AttendanceMode")
                                {
                                    // Checking ContainsKey before Add keeps each value once,
                                    // because Add would throw on a repeat. Three students with the
                                    // same home language add one entry whose key and value are
                                    // both that text.
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["AttendanceMode"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["AttendanceMode"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                                // Year Taught In
                                if (xchildNode.Name == "YearTaughtIn")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["YearTaughtIn"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["YearTaughtIn"].PossibleValues.Add(xchildNode.InnerText,xchildNode.InnerText);
                                    }
                                }
                                // Home Language
                                if (xchildNode.Name == "HomeLanguage")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["HomeLanguage"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["HomeLanguage"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                                // National Identity
                                if (xchildNode.Name == "NationalIdentity")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["NationalIdentity"].PossibleValues.ContainsKey(xchildNode.InnerText)) 
                                    {
                                        AdvancedFilters["NationalIdentity"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                                // Religion
                                if (xchildNode.Name == "Religion")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["Religion"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["Religion"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                                // Nationality
                                if (xchildNode.Name == "Nationality")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["Nationality"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["Nationality"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                                // Roll Mode
                                if (xchildNode.Name == "RollMode")
                                {
                                    if (xchildNode.InnerText != "" && !AdvancedFilters["RollMode"].PossibleValues.ContainsKey(xchildNode.InnerText))
                                    {
                                        AdvancedFilters["RollMode"].PossibleValues.Add(xchildNode.InnerText, xchildNode.InnerText);
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                //***********************************************
                // Build the Ethnicity list
                //***********************************************
                string groupsResult = new TPGroupManagement().GetXmlGroups(System.DateTime.Now, "Ethnic");
                // The same XmlDocument is reloaded with the groups reply, replacing the students
                // XML.
                xDoc.LoadXml(groupsResult);
                xmlNodeList = xDoc.DocumentElement.ChildNodes;
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    if (xmlNodeList[i].Name == "Group")
                    {
                        string desc = "";
                        string value = "";
                        foreach (System.Xml.XmlNode xchildNode in xmlNodeList[i].ChildNodes)
                        {
                            if (xchildNode.Name == "Description")
                            {
                                desc = xchildNode.InnerText;
                            }
                            if (xchildNode.Name == "BaseGroupID")
                            {
                                value = xchildNode.InnerText;
                            }
                        }
                        
                        // Ethnicity entries map the group description to its BaseGroupID, which
                        // GetFilteredStudentList later sends as the group to look up. Groups
                        // missing either part are skipped, and the first group with a given
                        // description wins.
                        if (desc != "" && value != "" && !AdvancedFilters["Ethnicity"].PossibleValues.ContainsKey(desc))
                        {
                            AdvancedFilters["Ethnicity"].PossibleValues.Add(desc,value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetAdvancedfilterValues", ex);
            }
        }

        /// <summary>
        /// Returns the pupils from PupildIds whose values meet the filters. With AndOr true a pupil
        /// must score one hit for each filter, and with false any single hit is enough. Ethnicity
        /// and FSM are answered from group memberships gathered first, and every other filter is
        /// tested while each student's elements are read.
        /// </summary>
        public List<PupilInformation> GetFilteredStudentList(List<int> PupildIds, List<SelectedFilter> filters, bool AndOr)
        {
            List<PupilInformation> retValue = new List<PupilInformation>();
            try
            {
                TPPersonStudent TPPS = new TPPersonStudent();
                TPGroupManagement IPGM = new TPGroupManagement();
                List<int> EthnicPupils = new List<int>();
                List<int> FSMPupils = new List<int>();
                // The students XML is fetched up front, because tempDoc is reused for the group
                // replies before the student pass.
                string xmlStudents = TPPS.GetXmlStudents();
                XmlNodeList xNodeList;
                XmlDocument tempDoc = new XmlDocument();

                /*
                 * Create an ethnic and Free school lists
                */
                foreach(SelectedFilter filter in filters)
                {
                    // Each Ethnicity filter adds the current members of its group to one shared
                    // list, so several Ethnicity filters pool their members together.
                    if (filter.Name == "Ethnicity")
                    {
                        XmlDocument incomeDoc = new XmlDocument();
                        incomeDoc.InnerXml = "<BaseGroups><BaseGroupID>" + filter.Value + "</BaseGroupID></BaseGroups>";
                        string groupMembershipsResultXml = IPGM.GetXmlMemberships(System.DateTime.Now, incomeDoc);
                        tempDoc.LoadXml(groupMembershipsResultXml);
                        xNodeList = tempDoc.DocumentElement.ChildNodes;
                        for (int i = 0; i < xNodeList.Count; i++)
                        {
                            if (xNodeList[i].Name == "Membership")
                            {
                                DateTime endDate = DateTime.MinValue;
                                int PersonId = 0;
                                foreach (System.Xml.XmlNode xchildNode in xNodeList[i].ChildNodes)
                                {
                                    if (xchildNode.Name == "PersonID")
                                    {
                                        // Int32.Parse throws on a bad PersonID, and that ends the
                                        // whole call through the outer catch.
                                        PersonId = Int32.Parse(xchildNode.InnerText);
                                    }
                                    if (xchildNode.Name == "EndDate" && xchildNode.InnerText!="")
                                    {
                                        DateTime.TryParse(xchildNode.InnerText, out endDate);
                                    }
                                }
                                if (PersonId != 0)
                                {
                                    // A membership counts when it has no end date or ends after
                                    // now. An end date that fails TryParse leaves MinValue, so
                                    // that membership also counts.
                                    if (endDate == DateTime.MinValue || endDate > System.DateTime.Now)
                                    {
                                        EthnicPupils.Add(PersonId);
                                    }
                                }
                            }
                        }
                    }
                    // FSM uses the BaseGroupID of the last FreeMeal group in the reply, because
                    // each Group overwrites groupId. With no group at all, the request is sent
                    // with an empty id.
                    if (filter.Name == "FSM")
                    {
                        string groupId = "";
                        string groups = IPGM.GetXmlGroups(System.DateTime.Now, "FreeMeal");
                        tempDoc.LoadXml(groups);
                        xNodeList = tempDoc.DocumentElement.ChildNodes;
                        for (int i = 0; i < xNodeList.Count; i++)
                        {
                            if (xNodeList[i].Name == "Group")
                            {
                                foreach (System.Xml.XmlNode xchildNode in xNodeList[i].ChildNodes)
                                {
                                    if (xchildNode.Name == "BaseGroupID")
                                    {
                                        groupId = xchildNode.InnerText;
                                    }
                                }
                            }
                        }
                            XmlDocument incomeDoc = new XmlDocument();
                            incomeDoc.InnerXml = "<BaseGroups><BaseGroupID>" + groupId + "</BaseGroupID></BaseGroups>";
                            string groupMembershipsResultXml = IPGM.GetXmlMemberships(System.DateTime.Now, incomeDoc);
                            tempDoc.LoadXml(groupMembershipsResultXml);
                            xNodeList = tempDoc.DocumentElement.ChildNodes;
                            for (int i = 0; i < xNodeList.Count; i++)
                            {
                                if (xNodeList[i].Name == "Membership")
                                {
                                    DateTime endDate = DateTime.MinValue;
                                    DateTime startDate = DateTime.MinValue;
                                    int PersonId = 0;
                                    foreach (System.Xml.XmlNode xchildNode in xNodeList[i].ChildNodes)
                                    {
                                        if (xchildNode.Name == "PersonID")
                                        {
                                            PersonId = Int32.Parse(xchildNode.InnerText);
                                        }
                                        if (xchildNode.Name == "StartDate" && xchildNode.InnerText != "")
                                        {
                                            DateTime.TryParse(xchildNode.InnerText, out startDate);
                                        }
                                        if (xchildNode.Name == "EndDate" && xchildNode.InnerText != "")
                                        {
                                            DateTime.TryParse(xchildNode.InnerText, out endDate);
                                        }
                                    }

                                    if (PersonId != 0)
                                    {
                                        // After keeps memberships that start on or after
                                        // StartDate. The next test also keeps those that started
                                        // on or before it and have no end date. Before keeps
                                        // memberships that start on or before StartDate.
                                        // Memberships with no start date never count for any
                                        // comparison.
                                        if (filter.Comparison == FilterComparison.After && startDate != DateTime.MinValue && startDate >= filter.StartDate)
                                        {
                                            FSMPupils.Add(PersonId);
                                        }
                                        else
                                        if (filter.Comparison == FilterComparison.After && startDate != DateTime.MinValue && startDate <= filter.StartDate && endDate == DateTime.MinValue)
                                        {
                                            // For After with a StartDate in the past, a membership
                                            // that began earlier and is still open is kept by this
                                            // second test. One that began earlier and has already
                                            // ended is not kept.
                                            FSMPupils.Add(PersonId);
                                        }
                                        else

                                        if (filter.Comparison == FilterComparison.Before && startDate != DateTime.MinValue && startDate <= filter.StartDate)
                                        {
                                            FSMPupils.Add(PersonId);
                                        }
                                        // Between needs both dates set and a start from StartDate
                                        // to EndDate inclusive. It is a separate if, but the
                                        // comparisons exclude each other, so each membership adds
                                        // at most once here.
                                        if (filter.Comparison == FilterComparison.Between && startDate != DateTime.MinValue && endDate != DateTime.MinValue && startDate >= filter.StartDate && startDate <= filter.EndDate)
                                        {
                                            FSMPupils.Add(PersonId);
                                        }

                                        // Current needs a start on or before now, and either no
                                        // end or an end from now on. A pupil listed by several
                                        // memberships only matters through Contains later, so
                                        // repeats add no extra hits.
                                        if (filter.Comparison == FilterComparison.Current && startDate != DateTime.MinValue && startDate <= System.DateTime.Now)
                                        {
                                            if (endDate == DateTime.MinValue || endDate >= System.DateTime.Now)
                                            {
                                                FSMPupils.Add(PersonId);
                                            }
                                        }
                                    }
                                }
                            }
                        
                    }
                }
                /*
                 * Proceed with loop the student list and extract the filter value
                */
                tempDoc.LoadXml(xmlStudents);
                // The shared XmlDocument is reloaded with the students XML captured at the start,
                // replacing the last group reply.
                xNodeList = tempDoc.DocumentElement.ChildNodes;
                for (int i = 0; i < xNodeList.Count; i++)
                {
                    if (xNodeList[i].Name == "Student")
                    {
                        // filterMet counts this student's hits across all filters and is compared
                        // with filters.Count at the end. currentPupil records whether the
                        // student's id is in PupildIds.
                        int filterMet = 0;
                        bool currentPupil = false;
                        try
                        {
                            PupilInformation pp = new PupilInformation();
                            foreach (System.Xml.XmlNode xchildNode in xNodeList[i].ChildNodes)
                            {
                                if (xchildNode.Name == "UPN")
                                {
                                    pp.UPN = xchildNode.InnerText;
                                }

                                if (xchildNode.Name == "Surname")
                                {
                                    pp.Surname = xchildNode.InnerText;
                                }

                                if (xchildNode.Name == "Forename")
                                {
                                    pp.Forename = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "PersonID")
                                {
                                    pp.PersonID = Int32.Parse(xchildNode.InnerText);
                                    // Group-based hits are counted only for pupils in PupildIds.
                                    // Each list adds at most one hit, however many Ethnicity or
                                    // FSM filters were given.
                                    if (PupildIds.Contains( pp.PersonID))
                                    {
                                        currentPupil = true;
                                        if (EthnicPupils.Contains(pp.PersonID))
                                        {
                                            filterMet++;
                                        }
                                        if (FSMPupils.Contains(pp.PersonID))
                                        {
                                            filterMet++;
                                        }
                                    }
                                }
                                if (xchildNode.Name == "Gender")
                                {
                                    pp.Gender = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "Gender")
                                        {
                                            // IS and IS_NOT compare the exact text,
                                            // case-sensitively. A filter on this field with any
                                            // other comparison adds nothing.
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.Gender)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.Gender)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "DOB")
                                {
                                    // DateTime.Parse throws on a bad DOB. The student is then left
                                    // out by the per-student catch.
                                    pp.DateOfBirth = DateTime.Parse(xchildNode.InnerText);
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "DOB")
                                        {
                                            // After and Before are inclusive and both test against
                                            // StartDate. Between tests from StartDate to EndDate
                                            // inclusive.
                                            if (filter.Comparison == FilterComparison.After && pp.DateOfBirth >= filter.StartDate)
                                            {
                                                filterMet++;
                                            }
                                            else
                                                if (filter.Comparison == FilterComparison.Before && pp.DateOfBirth <= filter.StartDate)
                                                {
                                                    filterMet++;
                                                }
                                                else
                                                    if (filter.Comparison == FilterComparison.Between && pp.DateOfBirth >= filter.StartDate && pp.DateOfBirth <= filter.EndDate)
                                                    {
                                                        filterMet++;
                                                    }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "AttendanceMode")
                                {
                                    pp.AttendanceMode = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                        {
                                            if (filter.Name == "AttendanceMode")
                                            {
                                                if (filter.Comparison == FilterComparison.IS && filter.Value == pp.AttendanceMode)
                                                {
                                                    filterMet++;
                                                }
                                                else
                                                if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.AttendanceMode)
                                                {
                                                    filterMet++;
                                                }
                                            }
                                        }
                                }
                                if (xchildNode.Name == "YearTaughtIn")
                                {
                                    pp.YearTaughtIn = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "YearTaughtIn")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.YearTaughtIn)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.YearTaughtIn)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "HomeLanguage")
                                {
                                    pp.HomeLanguage = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "HomeLanguage")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.HomeLanguage)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.HomeLanguage)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "NationalIdentity")
                                {
                                    pp.NationalIdentity = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "NationalIdentity")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.NationalIdentity)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.NationalIdentity)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "Religion")
                                {
                                    pp.Religion = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "Religion")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.Religion)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.Religion)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "Nationality")
                                {
                                    pp.Nationality = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "Nationality")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.Nationality)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.Nationality)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "RollMode")
                                {
                                    pp.RollMode = xchildNode.InnerText;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "RollMode")
                                        {
                                            if (filter.Comparison == FilterComparison.IS && filter.Value == pp.RollMode)
                                            {
                                                filterMet++;
                                            }
                                            else
                                            if (filter.Comparison == FilterComparison.IS_NOT && filter.Value != pp.RollMode)
                                            {
                                                filterMet++;
                                            }
                                        }
                                    }
                                }
                                DateTime tempDate;
                                // Admission and leaving filters are tested only when the date
                                // parses, so a student without such a date cannot score on them.
                                if (xchildNode.Name == "AdmissionDate" && DateTime.TryParse(xchildNode.InnerText, out tempDate))
                                {
                                    pp.AdmissionDate = tempDate;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "AdmissionDate")
                                        {
                                            if (filter.Comparison == FilterComparison.After && pp.AdmissionDate >= filter.StartDate)
                                            {
                                                filterMet++;
                                            }
                                            else
                                                if (filter.Comparison == FilterComparison.Before && pp.AdmissionDate <= filter.StartDate)
                                                {
                                                    filterMet++;
                                                }
                                                else
                                                    if (filter.Comparison == FilterComparison.Between && pp.AdmissionDate >= filter.StartDate && pp.AdmissionDate <= filter.EndDate)
                                                    {
                                                        filterMet++;
                                                    }
                                        }
                                    }
                                }
                                if (xchildNode.Name == "DateOfLeaving" && DateTime.TryParse(xchildNode.InnerText, out tempDate))
                                {
                                    pp.DateOfLeaving = tempDate;
                                    foreach (SelectedFilter filter in filters)
                                    {
                                        if (filter.Name == "DateOfLeaving")
                                        {
                                            if (filter.Comparison == FilterComparison.After && pp.DateOfLeaving >= filter.StartDate)
                                            {
                                                filterMet++;
                                            }
                                            else
                                                if (filter.Comparison == FilterComparison.Before && pp.DateOfLeaving <= filter.StartDate)
                                                {
                                                    filterMet++;
                                                }
                                                else
                                                    if (filter.Comparison == FilterComparison.Between && pp.DateOfLeaving >= filter.StartDate && pp.DateOfLeaving <= filter.EndDate)
                                                    {
                                                        filterMet++;
                                                    }
                                        }
                                    }
                                }
                                // Group, year, house and admission number are copied for the
                                // result only, and no filter tests them.
                                if (xchildNode.Name == "RegGroup")
                                {
                                    pp.RegGroup = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "YearGroup")
                                {
                                    pp.YearGroup = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "House")
                                {
                                    pp.HouseGroup = xchildNode.InnerText;
                                }
                                if (xchildNode.Name == "AdmissionNumber")
                                {
                                    pp.AdmissionNumber = xchildNode.InnerText;
                                }
                            }
                            if (currentPupil)
                            {
                                // Take filters Gender IS "Male" and Religion IS a given value. A
                                // listed male pupil of another religion scores 1, so he is kept
                                // when AndOr is false and dropped when it is true. With no filters
                                // at all, AndOr true keeps every listed pupil because 0 equals 0,
                                // and false keeps none.
                                if ((AndOr && filterMet == filters.Count) || (!AndOr && filterMet > 0))
                                {
                                    retValue.Add(pp);
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("GetFilteredStudentList", ex);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the bridge's own dictionary rather than a copy, so changes a caller makes are
        /// seen by later calls.
        /// </summary>
        public SortedDictionary<string, AdvancedFilter> ReturnAdvancedFilters()
        {
            return AdvancedFilters;
        }

        /// <summary>
        /// Deletes the first document with the given id from the person's or the application's
        /// document set and saves. If no document matches, nothing is saved and no error is raised.
        /// </summary>
        public void DeleteDocuments(int docID, int studentID, SimsBridgeInterface.PersonType personType)
        {
            try
            {
                IIDEntity studentEntity = new Person(studentID);
                EditStudentInformation beEditStudentInformation = new EditStudentInformation();
                // The student record is loaded only for students, whose linked id comes from that
                // record. Staff, contacts and agents use studentID directly as the PERSON id.
                if (personType == PersonType.Student)
                    beEditStudentInformation.Load(studentEntity, System.DateTime.Now);
                DocumentLinkedEntity linkedDoc;
                if (personType == PersonType.Applicants)
                {
                    // Applicant documents are reached through the application id with "APPLN". The
                    // student record is loaded above only for students.
                    linkedDoc = new DocumentLinkedEntity(studentID, "APPLN");
                }
                else
                {
                    linkedDoc = new DocumentLinkedEntity(personType == PersonType.Student ? beEditStudentInformation.Student.ID : studentID, "PERSON");
                }




                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);


                foreach (Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docID)
                    {
                        // Save follows Delete at once, and break leaves the loop before the
                        // collection is enumerated again.
                        dd.Delete();
                        mDoc.Save();
                        break;
                    }
                }


            }
            catch (Exception ex)
            {
                throw new Exception("DeleteDocuments", ex);
            }
        }


        /// <summary>
        /// Returns the comma separated statuses the student appears under.
        /// </summary>
        /// <param name="studentID"></param>
        /// <returns></returns>
        public string GetStudentStatus(int studentID)
        {
            string retValue = "";

            try
            {
                List<string> docStatus = new List<string>();
                docStatus.Add("Current");
                docStatus.Add("On Roll");
                docStatus.Add("Ever On Roll");
                docStatus.Add("Guest");
                docStatus.Add("Leaver");
                docStatus.Add("Future");

                StudentBrowseProcess beStudentBrowser = new StudentBrowseProcess();

                foreach (string s in docStatus)
                {
                    // currently generates a list of all the student types. (see filter)
                    foreach (StudentSummary stu in beStudentBrowser.GetStudents(s, Cache.WildcardAny, Cache.WildcardAny, beStudentBrowser.RegistrationGroupAny.Code, beStudentBrowser.YearGroupAny.Code, beStudentBrowser.HouseAny.Code, beStudentBrowser.TierAny.Code, DateTime.Now, false))
                    {
                        // break stops scanning that status's students once the id has been found,
                        // and the next status is then browsed.
                        if (stu.ID == studentID)
                        {
                            // if not populated yet, populate
                            if (string.IsNullOrEmpty(retValue))
                            {
                                retValue = s;
                                break;
                            }
                            // else if we've already got this in the list continue
                            else if (retValue.Contains(s))
                            {
                                break;
                            }
                            // else add to existing retvalue
                            else
                            {
                                retValue = retValue + "," + s;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // Any failure is swallowed, so this returns whatever statuses were found before it,
            // which may be none at all.
            return retValue;
        }

        /// <summary>
        /// Searches applications with the given criteria and returns ten columns: 0 application id,
        /// 1 surname, 2 chosen name or forename, 3 intake group, 4 admission group, 5 date of birth
        /// as a short date, 6 house, 7 status, 8 applicant id and 9 UPN.
        /// </summary>
        public DataTable GetPreAdmissionStudents(string forename, string surname, int intakeGroupID,
            int admissionGroupID, int applicationStatus, string tier, int houseID, bool getUPN = false)
        {
            DataTable dt = new DataTable();
            try
            {

               

                for (int i = 0; i < 10; i++)
                {
                    dt.Columns.Add(i.ToString());
                }

                ApplicationBrowser beApplicationBrowser = new ApplicationBrowser();
                beApplicationBrowser.Search(forename, surname, intakeGroupID, admissionGroupID, applicationStatus, tier, houseID);

                foreach (Application app in beApplicationBrowser.Applications)
                {
                    object[] objs = new object[10];
                    objs[0] = app.ID;
                    objs[1] = app.Applicant.Surname;


                    // As with pupils, a non-empty chosen name takes precedence over the forename
                    // in column 2.
                    if (!string.IsNullOrEmpty(app.Applicant.ChosenName))
                        objs[2] = app.Applicant.ChosenName;
                    else
                        objs[2] = app.Applicant.Forename;



                    objs[3] = app.AppliedIntakeGroup.Name;

                    objs[4] = app.AppliedAdmissionGroup.Name;

                    objs[5] = app.Applicant.DateOfBirth.ToShortDateString();

                    objs[6] = app.HouseName;

                    objs[7] = app.Status.Description;

                    objs[8] = app.Applicant.ID;

                    //UPN
                    if (getUPN)
                    {
                        // With getUPN set, each application is retrieved again in full to read its
                        // UPN, one extra call per row. Without it, column 9 stays empty.
                        MaintainApplication upnapp = new MaintainApplication();
                        upnapp.RetrieveApplication(app.ID);


                        objs[9] = upnapp.DetailedApplication.UniquePupilNo;
                    }


                    dt.Rows.Add(objs);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one partway through the rows, discards the table and is
                // rethrown wrapped.
                throw new Exception("GetPreAdmissionStudents", ex);
            }

            return dt;
        }

        /// <summary>
        /// Collects active application statuses, intake groups and admission groups keyed by id,
        /// active tiers keyed by code, and active houses keyed by id. Those are the kinds of values
        /// GetPreAdmissionStudents takes as arguments.
        /// </summary>
        public SimsBridgeInterface.PreAdmissionFilters ReturnPreAdmissionFilters()
        {
            SimsBridgeInterface.PreAdmissionFilters retValue = new SimsBridgeInterface.PreAdmissionFilters();
            try
            {
                ApplicationBrowser beApplicationBrowser = new ApplicationBrowser();
                foreach (ApplicationStatus status in beApplicationBrowser.ApplicationStatusCollection)
                {
                    if (status.Active)
                    {
                        retValue.ApplicationStatuses.Add(status.ID, status.Description);
                    }
                }
                foreach (IntakeGroup intake in beApplicationBrowser.IntakeGroups)
                {
                    if (intake.Active)
                    {
                        retValue.IntakeGroups.Add(intake.ID, intake.Name);
                    }
                }
                foreach (AdmissionGroup admission in beApplicationBrowser.AdmissionGroups)
                {
                    // Admission groups expose Active through an attribute value, while tiers and
                    // houses use an "A" text flag compared without case.
                    if (admission.ActiveAttribute.Value)
                    {
                        retValue.AdmissionGroups.Add(admission.ID, admission.Name);
                    }
                }

                // Tiers may be null, in which case they are skipped. The other collections are
                // read without that check.
                if (beApplicationBrowser.Tiers!=null)
                {
                    foreach (Tier admission in beApplicationBrowser.Tiers)
                    {
                        if (admission.Active.Equals("A", StringComparison.OrdinalIgnoreCase))
                        {
                            retValue.Tiers.Add(admission.Code, new DescriptionsClass(admission.ShortName, admission.Description));
                        }
                    }
                }
                // Houses come from a StudentBrowseProcess instead of from the application browser.
                StudentBrowseProcess delete = new StudentBrowseProcess();
                foreach (House admission in delete.Houses)
                {
                    if (admission.Active.Equals("A", StringComparison.OrdinalIgnoreCase))
                    {
                        retValue.HouseGroups.Add(admission.ID, new DescriptionsClass(admission.ShortName, admission.Description));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ReturnPreAdmissionFilters", ex);
            }
            return retValue;
        }





        /// <summary>
        /// Lists the non-deleted documents with attachments for one application. The applicant's
        /// name and status come from a search over all applications, copied from the entry whose id
        /// matches. If none matches, the new empty Application is used instead.
        /// </summary>
        private List<SimsBridgeInterface.SimsDocument> GetSpecificApplication(int applicationId)
        {
            try
            {
                //Variable Setup.
                //----------------
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();

                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(applicationId, "APPLN");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);
                Documents linkdocs = mDoc.Entity.Documents;

                // get applicant details
                SimsBridgeInterface.PersonBase tempPB = new SimsBridgeInterface.PersonBase();
                tempPB.Type = SimsBridgeInterface.PersonType.Applicants.ToString();
                Application _app = new Application();

                ApplicationBrowser beAppBrowser = new ApplicationBrowser();
                // These arguments differ from the search in GetApplicationsDocuments only in the
                // status value, -1 here and -2 there.
                beAppBrowser.Search("", "", -1, -1, -1, "*", -1);
                foreach (Application app in beAppBrowser.Applications)
                {
                    if (app.ID == applicationId)
                    {
                        _app = app;
                        break;
                    }
                }

                // PersonBase.ID holds the applicant's id, and ApplicationID holds the application
                // id that the documents are linked to.
                tempPB.ID = _app.Applicant.ID;
                tempPB.Name = _app.Applicant.LegalListName;
                tempPB.ApplicationStatus = _app.Status.Description;
                tempPB.ApplicationID = applicationId;

                // compile document collection from doc file data
                foreach (Document doc in linkdocs)
                {
                    if (!doc.Deleted && !doc.AttachmentNameAttribute.IsNull)
                    {
                        SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                        eDocTemp.ID = doc.ID;
                        eDocTemp.Summary = doc.Summary;
                        eDocTemp.Note = doc.Note;
                        eDocTemp.Person = tempPB;

                        if (doc.DocumentType != null)
                            eDocTemp.DocumentType = doc.DocumentType.Code;
                        else
                            eDocTemp.DocumentType = "";

                        if (doc.DocumentStatus != null)
                            eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                        else
                            eDocTemp.DocumentStatus = "";

                        if (doc.CreatedByIDAttribute != null)
                            eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                        else
                            eDocTemp.CreatedByID = 0;

                        eDocTemp.LastModificationDate = doc.LastModificationDate;
                        eDocTemp.AttachmentName = doc.AttachmentName;

                        results.Add(eDocTemp);
                    }
                }

                // returns a list of application documents.
                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Error getting specific application documents: id - " + applicationId.ToString(), ex);
            }
        }

        /// <summary>
        /// Walks every application from one search and reads each one's documents through its APPLN
        /// link. Applicants are not loaded separately, because their details come from the search
        /// result.
        /// </summary>
        public List<SimsBridgeInterface.SimsDocument> GetApplicationsDocuments()
        {
            try
            {
                //Variable Setup.
                List<SimsBridgeInterface.SimsDocument> results = new List<SimsBridgeInterface.SimsDocument>();
                ApplicationBrowser beApp = new ApplicationBrowser();
                beApp.Search("", "", -1, -1, -2, "*", -1);

                foreach (Application app in beApp.Applications)
                {
                    //Initialise the document manager for this application.
                    DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(app.ID, "APPLN");
                    ManageEntityDocuments docMan = new ManageEntityDocuments(linkedDoc);
                    Documents linkdocs = docMan.Entity.Documents;


                    SimsBridgeInterface.PersonBase per = new SimsBridgeInterface.PersonBase();
                    per.ID = app.Applicant.ID;
                    per.Name = app.Applicant.LegalListName;
                    per.ApplicationStatus = app.Status.Description;
                    per.Type = SimsBridgeInterface.PersonType.Applicants.ToString();
                    per.ApplicationID = app.ID;


                    //Collecting the doc data.
                    foreach (SIMS.Entities.Document doc in linkdocs)
                    {
                        // Only deleted documents are skipped, so documents without an attachment
                        // are included.
                        if (!doc.Deleted)
                        {
                            SimsBridgeInterface.SimsDocument eDocTemp = new SimsBridgeInterface.SimsDocument();
                            eDocTemp.ID = doc.ID;
                            eDocTemp.Note = doc.Note;
                            eDocTemp.Summary = doc.Summary;
                            eDocTemp.Person = per;

                            if (doc.DocumentType != null)
                                eDocTemp.DocumentType = doc.DocumentType.Code;
                            else
                                eDocTemp.DocumentType = "";

                            if (doc.DocumentStatus != null)
                                eDocTemp.DocumentStatus = doc.DocumentStatus.Code;
                            else
                                eDocTemp.DocumentStatus = "";

                            if (doc.CreatedByIDAttribute != null)
                                eDocTemp.CreatedByID = doc.CreatedByIDAttribute.Value;
                            else
                                eDocTemp.CreatedByID = 0;

                            eDocTemp.LastModificationDate = doc.LastModificationDate;
                            eDocTemp.AttachmentName = doc.AttachmentName;

                            results.Add(eDocTemp);
                        }
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to retrieve Applications Documents", ex);
            }
        }




        
        /// <summary>
        /// Downloads a document attached to an application.
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="docId"></param>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool OpenApplicationDoc(int applicationId, int docId, string savePath, out string fileName)
        {
            try
            {
                fileName = null;

                // No person is loaded, because the application id alone identifies the document
                // set.
                DocumentLinkedEntity linkedDoc = new DocumentLinkedEntity(applicationId, "APPLN");
                ManageEntityDocuments mDoc = new ManageEntityDocuments(linkedDoc);

                foreach (SIMS.Entities.Document dd in mDoc.Entity.Documents)
                {
                    if (dd.ID == docId)
                    {
                        fileName = dd.AttachmentName;
                        // As in the other Open methods, savePath is joined directly to the
                        // attachment name, and fileName stays null when no id matches.
                        return DocumentManagement.DownloadAttachment(dd, savePath + dd.AttachmentName, false);
                    }
                }

                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }


}


}
