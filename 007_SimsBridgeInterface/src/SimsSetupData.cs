/*
 * Carries the setup lookups a client needs: document statuses and types as string maps, house,
 * year and registration groups keyed by string with short and full descriptions, and fixed lists
 * of student and staff status choices. ISimsBridgeInterface.ReturnSetupData returns one. The five
 * settable tables are filled from outside, while the two status lists are built in code each time
 * they are read.
 */
using System.Collections.Generic;

namespace SimsBridgeInterface
{
    /// <summary>
    /// None of the five backing fields has an initializer, so on a new instance every settable
    /// property returns null until assigned; check before enumerating.
    /// </summary>
    public class SimsSetupData
    {
        /// <summary>
        /// The list of document statuses
        /// </summary>
        private Dictionary<string, string> documentStatuses;
        /// <summary>
        /// The list of document categories
        /// </summary>
        private Dictionary<string, string> documentTypes;
        /// <summary>
        /// The list of house groups
        /// </summary>
        private Dictionary<string, DescriptionsClass> houseGroups;
        /// <summary>
        /// The list of year groups
        /// </summary>
        private Dictionary<string, DescriptionsClass> yearGroups;
        /// <summary>
        /// The list of registration groups
        /// </summary>
        private Dictionary<string, DescriptionsClass> registrationGroups;


        /// <summary>
        /// The setter stores the given dictionary itself, not a copy, so later changes made through
        /// any other reference to it show through here.
        /// </summary>
        public Dictionary<string, string> DocumentStatuses
        {
            get
            {
                return documentStatuses;
            }
            set
            {
                documentStatuses = value;
            }
        }

        public Dictionary<string, string> DocumentTypes
        {
            get
            {
                return documentTypes;
            }
            set
            {
                documentTypes = value;
            }
        }

        public Dictionary<string, DescriptionsClass> HouseGroups
        {
            get
            {
                return houseGroups;
            }
            set
            {
                houseGroups = value;
            }
        }

        public Dictionary<string, DescriptionsClass> YearGroups
        {
            get
            {
                return yearGroups;
            }
            set
            {
                yearGroups = value;
            }
        }
        public Dictionary<string, DescriptionsClass> RegistrationGroups
        {
            get
            {
                return registrationGroups;
            }
            set
            {
                registrationGroups = value;
            }
        }

        /// <summary>
        /// For students, this is the list of possible overall statuses (current, leaver etc)
        /// </summary>
        public Dictionary<string, string> StatusCodes
        {
            get
            {
                // A new dictionary is built on each read, so edits to the returned object are lost
                // and two reads never give the same instance; keys are the status names and values
                // their display texts.
                return new Dictionary<string, string>
                               {
                                   {"On Roll", "Students on Roll"},
                                   {"Current", "Current Students"},
                                   {"Ever On Roll", "Students Ever on Roll"},
                                   {"Guest", "Guest Students"},
                                   {"Leaver", "Leavers"},
                                   {"Future", "Future Students"}
                               };
            }
        }

        /// <summary>
        /// For staff, this is the list of possible overall statuses
        /// </summary>
        public Dictionary<int, string> StaffStatusCodes
        {
            get
            {
                // Keys are not in numeric order, and Dictionary makes no ordering promise, so a
                // caller that shows these in key order must sort them. The collection initializer
                // calls Add, so a repeated key here would throw on every read.
                return new Dictionary<int, string>
                {
                    {5, "Staff, all Current"},
                    {2, "Teaching staff, all Current"},
                    {3, "Support Staff, all Current"},
                    {6, "Staff, all Future"},
                    {1, "Teaching staff, all Leavers"},
                    {7, "Support Staff, all Leavers"},
                    {8, "Staff, all Leavers"},
                    {4, "All"}                    
                };

            }
        }
    }
}
