using System;

namespace SimsBridgeInterface
{
    /// <summary>
    /// A flat record of one pupil; string fields start empty so callers can concatenate or compare
    /// without null checks.
    /// </summary>
    public class PupilInformation
    {
        /// <summary>
        /// The student forename
        /// </summary>
        public string Forename { get; set; }
        /// <summary>
        /// The student surname
        /// </summary>
        public string Surname { get; set; }
        /// <summary>
        /// The students Email Address (Home)
        /// </summary>
        public string HomeEmail { get; set; }
        /// <summary>
        /// The students Email Address (Work)
        /// </summary>
        public string WorkEmail { get; set; }
        /// <summary>
        /// The students Email Address (Other)
        /// </summary>
        public string OtherEmail { get; set; }
        /// <summary>
        /// The students Mobile Phone number
        /// </summary>
        public string MobileNumber { get; set; }
        /// <summary>
        /// The students Registration group description
        /// </summary>
        public string RegGroup { get; set; }
        /// <summary>
        /// The students Year Group description
        /// </summary>
        public string YearGroup { get; set; }
        /// <summary>
        /// The students house Group description
        /// </summary>
        public string HouseGroup { get; set; }
        /// <summary>
        /// The students Unique Pupil Number
        /// </summary>
        public string UPN { get; set; }
        /// <summary>
        /// The students admission number (SIS ID)
        /// </summary>
        public string AdmissionNumber { get; set; }
        /// <summary>
        /// The Students house number
        /// </summary>
        public string HouseNumber { get; set; }
        /// <summary>
        /// The Students road
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// The Students town
        /// </summary>
        public string Town { get; set; }
        /// <summary>
        /// The students area e.g. Cheshire, Lancaster
        /// </summary>
        public string County { get; set; }
        /// <summary>
        /// The Students postcode
        /// </summary>
        public string PostCode { get; set; }
        /// <summary>
        /// The year the student entered the school
        /// </summary>
        public string YearOfEntry { get; set; }
        /// <summary>
        /// The students date of birth. Hours and minutes are undefined.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// The UniqueID of the student (i.e. Sims Internal ID)
        /// </summary>
        public int PersonID { get; set; }
        /// <summary>
        /// Gender can be M or F
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Attendance mode property to cache the value when writing out advanced filters to save on additional DB lookups
        /// This property is only created when in the callback for list display or when write out advanced filters files are enabled
        /// </summary>
        public string AttendanceMode { get; set; }

        /// <summary>
        /// Year taught in property to cache the value when writing out advanced filters to save on additional DB lookups
        /// This property is only created when in the callback for list display or when write out advanced filters files are enabled
        /// </summary>
        public string YearTaughtIn { get; set; }

        /// <summary>
        /// Home Language is required for the documentation export to have filters for
        /// </summary>
        public string HomeLanguage { get; set; }
        /// <summary>
        /// National Identity is required for the documentation export to have filters for
        /// </summary>
        public string NationalIdentity { get; set; }
        /// <summary>
        /// Ethnicity is required for the documentation export to have filters for
        /// </summary>
        public string Ethnicity { get; set; }
        /// <summary>
        /// Religion is required for the documentation export to have filters for
        /// </summary>
        public string Religion { get; set; }
        /// <summary>
        /// Nationality is required for the documentation export to have filters for
        /// </summary>
        public string Nationality { get; set; }

        /// <summary>
        /// Not set in the constructor, so it stays null until filled.
        /// </summary>
        public string RollMode { get; set; }

        /// <summary>
        /// Nullable because a pupil may have no admission date; null means unknown rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? AdmissionDate { get; set; }

        /// <summary>
        /// Null means no leaving date, as for a pupil still on roll.
        /// </summary>
        public DateTime? DateOfLeaving { get; set; }

        /// <summary>
        /// Every string with a default starts as "" rather than null; AttendanceMode, YearTaughtIn,
        /// HomeLanguage, NationalIdentity, Ethnicity, Religion, Nationality and RollMode are left
        /// null.
        /// </summary>
        public PupilInformation()
        {
            Forename= "";	
            Surname= "";	
            HomeEmail= "";	
            WorkEmail= "";	
            OtherEmail= "";
            MobileNumber= "";	
            RegGroup= "";	
            YearGroup= "";	
            HouseGroup= "";	
            UPN= "";	
            AdmissionNumber= "";
            HouseNumber= "";	
            Street= "";	
            Town= "";	
            County= "";	
            PostCode= "";
            YearOfEntry= "";	
            // MinValue stands for "date of birth not known", since DateTime cannot be null.
            DateOfBirth= DateTime.MinValue;	
            // Zero means no person has been looked up yet; LookupPupilIDs fills it.
            PersonID=0;
            Gender = "";
        }
    }
}
