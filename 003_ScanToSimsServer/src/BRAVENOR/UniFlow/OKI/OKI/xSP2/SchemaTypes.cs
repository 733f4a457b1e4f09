// The sXP2 OutputManagement schema types that the generated client code in this folder names but
// that were missing from it. Written plainly: the members the application code sets or reads; the
// types only passed through the client's signatures are empty. Value types are enums; one whose
// values the code does not name has the single member Unspecified (the XML serializer maps no empty enum).
namespace BRAVENOR.UniFlow.OKI.OKI.xSP2
{
    using System.Xml.Serialization;

    /// <summary>
    /// The XmlType namespace puts each type of this file in the OutputManagement schema namespace,
    /// so XmlSerializer reads and writes its elements there. An enum value is written as its
    /// member's name.
    /// </summary>
    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum AccessPathType { Unspecified }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum AccountType { Unspecified }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum ErrorReasonType { Unspecified }

    /// <summary>
    /// Written as the text LoginScreen or WebBrowser. A field of this type that is never set holds
    /// LoginScreen, the member with value 0.
    /// </summary>
    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum LockScreenType { LoginScreen, WebBrowser }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum PermissionValueType { Unspecified }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum RestrictionModeType { Unspecified }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum TonerSaveType { Unspecified }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum UserInternalAttrType { Unspecified }

    /// <summary>
    /// Local is the only member, so every UserType value written is Local, and a field never set
    /// already holds it.
    /// </summary>
    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public enum UserType { Local }

    /// <summary>
    /// An empty class serializes as an element with no content. XmlSerializer skips child elements
    /// it meets while reading, so no data inside such an element reaches the code.
    /// </summary>
    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class AccessLogType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class AccountIDType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class AccountInfoType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class ChargingSettingsType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DateFilterType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceInfoType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceLogType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceParameterErrorDetailType
    {
        /// <summary>
        /// Public fields are serialized as child elements named after the fields, in declaration
        /// order, so renaming or reordering a field changes the XML.
        /// </summary>
        public string name;
        /// <summary>
        /// ErrorReasonType has only Unspecified, so name is the one field that tells these errors
        /// apart.
        /// </summary>
        public ErrorReasonType errorReason;
    }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceParameterType
    {
        public string name;
        /// <summary>
        /// boolValue is written only when boolValueSpecified is true. On read, XmlSerializer sets
        /// the flag when the element is present, so false and absent can be told apart.
        /// </summary>
        public bool boolValue;
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. The serializer still finds it by its
        /// name, the member's name followed by Specified.
        /// </summary>
        [XmlIgnore]
        public bool boolValueSpecified;
    }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceStatusConditionType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class DeviceStatusType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class GroupInfoType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class LdapInternalAttrMapEntryType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class LdapRoleMappingEntryType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class PermissionDefinitionType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class PermissionType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class PrintCostForStandardType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class PrintCostInfoForStandardType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class PrintCostsTableType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class QuotaControlSettingsType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class RoleInfoType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class ScreenLockSettingsType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class SessionInfoType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class UserAccessFilterType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class UserIDType
    {
        /// <summary>
        /// userName is left out of the XML when null, because XmlSerializer omits a null string
        /// field's element unless it is marked nullable.
        /// </summary>
        public string userName;
        /// <summary>
        /// userType starts as Local, the only member, so a new UserIDType needs only userName set.
        /// </summary>
        public UserType userType;
    }

    /// <summary>
    /// All three fields are written as child elements of the web-browser settings element.
    /// </summary>
    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class WebBrowserSettingsType
    {
        public string name;
        public string url;
        /// <summary>
        /// timeout is a plain int with no Specified flag, so it is always written, as 0 when never
        /// set.
        /// </summary>
        public int timeout;
    }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class WorkflowFilterType { }

    [XmlType(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class WorkflowInfoType { }
}
