using System.Linq;
using System.Web;


namespace ScanToSimsServer
{
    /// <summary>
    /// Represents a Pre-Admission student from the SIMS database.
    /// </summary>
    public class PreAdmissionStudent
    {
        public string StudentID { get; set; }
        public string SurName { get; set; }
        public string ForeName { get; set; }
        public string IntakeGroup { get; set; }
        public string AdmissionGroup { get; set; }
        public string Tier { get; set; }
        public string HouseGroup { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// DoB is held as a string, and no date format is enforced here.
        /// </summary>
        public string DoB { get; set; }
        /// <summary>
        /// ApplicationStatus is free text; this class places no rule on its values.
        /// </summary>
        public string ApplicationStatus { get; set; }
    }
}
