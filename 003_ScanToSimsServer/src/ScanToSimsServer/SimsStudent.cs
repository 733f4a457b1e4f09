/*
 * Carries one student's SIMS details as settable properties, with every identifier and group held
 * as a string and Covers holding a list of BatchInfo items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ScanToSimsServer
{
    /// <summary>
    /// Represents a student from the SIMS database.
    /// </summary>
    public class SimsStudent
    {
        public string StudentID { get; set; }
        public string SurName { get; set; }
        public string ForeName { get; set; }
        public string AdmissionNumber { get; set; }
        public string RegistrationGroup { get; set; }
        public string YearGroup { get; set; }
        public string HouseGroup { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Starts null until a caller assigns a list.
        /// </summary>
        public List<BatchInfo> Covers { get; set; }
        public string IntakeGroup { get; set; }
        public string ApplicationStatus { get; set; }
    }
}
