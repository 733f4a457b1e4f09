/*
 * Groups the lookup tables a pre-admission search can filter by: application statuses, intake,
 * admission and house groups keyed by int, and tiers keyed by string.
 * ISimsBridgeInterface.ReturnPreAdmissionFilters returns one.
 */
using System.Collections.Generic;

namespace SimsBridgeInterface
{
    public class PreAdmissionFilters
    {
        /// <summary>
        /// Every table starts empty rather than null, so a new instance can be enumerated at once;
        /// only a setter given null can make a getter return null.
        /// </summary>
        private Dictionary<int, string> applicationStatuses = new Dictionary<int, string>();
        private Dictionary<int, string> intakeGroups = new Dictionary<int, string>();
        private Dictionary<int, DescriptionsClass> houseGroups = new Dictionary<int, DescriptionsClass>();
        private Dictionary<int, string> admissionGroups = new Dictionary<int, string>();
        /// <summary>
        /// Tiers alone are keyed by string, and house groups and tiers carry short and full
        /// descriptions rather than a single text.
        /// </summary>
        private Dictionary<string, DescriptionsClass> tiers = new Dictionary<string, DescriptionsClass>();

        /// <summary>
        /// Getters hand back the live dictionary, so a caller that adds to it changes this object;
        /// Add throws on a duplicate key while the indexer overwrites it.
        /// </summary>
        public Dictionary<int, string> ApplicationStatuses
        {
            get { return applicationStatuses; }
            set { applicationStatuses = value; }
        }

        /// <summary>
        /// Possible intakeGroups types for the filter
        /// </summary>
        public Dictionary<int, string> IntakeGroups
        {
            get { return intakeGroups; }
            set { intakeGroups = value; }
        }

        /// <summary>
        /// Possible house groups for the filter
        /// </summary>
        public Dictionary<int, DescriptionsClass> HouseGroups
        {
            get { return houseGroups; }
            set { houseGroups = value; }
        }
        
        /// <summary>
        /// Possible admission groups for the filter
        /// </summary>
        public Dictionary<int, string> AdmissionGroups
        {
            get { return admissionGroups; }
            set { admissionGroups = value; }
        }

        /// <summary>
        /// Possible tiers for the filter
        /// </summary>
        public Dictionary<string, DescriptionsClass> Tiers
        {
            get { return tiers; }
            set { tiers = value; }
        }
    }
}
