using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace ScanToSimsServer
{
    /// <summary>
    /// Represents any other persons from the SIMS database.
    /// </summary>
    public class OtherPerson
    {
        public string PersonID { get; set; }
        public string SurName { get; set; }
        public string ForeName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nothing here initialises Covers, so it may be null.
        /// </summary>
        public List<BatchInfo> Covers { get; set; }
    }
}
