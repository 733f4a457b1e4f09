/*
 * Holds one person's record as a plain data object: the constructor copies each of its nine
 * arguments into a settable property without checks, so null or empty strings pass through
 * unchanged.
 */
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Xml.Serialization;
using DRADANOR.Common;
using System.Runtime.Serialization.Json;
using System.ServiceProcess;
using System.Web.Services;
using System.ServiceModel;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Data.SqlTypes;
using Telerik.Web.UI;
using System.ServiceModel.Description;

namespace ScanToSimsServer
{
    public class DeviceTicket
    {
        public string ID { get; set; }
        public string RegistrationGroup { get; set; }
        public string YearGroup { get; set; }
        public string ForeName { get; set; }
        public string SurName { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Typed by the PersonType enum nested in SimsBridgeInterface rather than by a string.
        /// </summary>
        public SimsBridgeInterface.PersonType PersonType { get; set; }
        public string IntakeGroup { get; set; }
        public string ApplicationStatus { get; set; }
        /// <summary>
        /// The argument order differs from the property order: the full name comes fourth, before
        /// forename and surname, so swapped strings still compile but land in the wrong properties.
        /// </summary>
        public DeviceTicket(string iD, string regGroup, string yearGroup, string fullname, string foreName, string surName, SimsBridgeInterface.PersonType personType, string intake, string applicationStatus)
        {
            ID = iD;
            RegistrationGroup = regGroup;
            YearGroup = yearGroup;
            ForeName = foreName;
            SurName = surName;
            FullName = fullname;
            PersonType = personType;
            IntakeGroup = intake;
            ApplicationStatus = applicationStatus;
        }
    }
}
