namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public partial class UserInfoType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private UserIDType userIdField;
        
        private PersonalInfoType personalInfoField;
        
        private string[] roleNameListField;
        
        private string[] groupNameListField;
        
        private System.Nullable<bool> isLockedOutField;
        
        private bool isLockedOutFieldSpecified;
        
        private System.Nullable<bool> isLoggedInField;
        
        private bool isLoggedInFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public UserIDType userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
                this.RaisePropertyChanged("userId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public PersonalInfoType personalInfo {
            get {
                return this.personalInfoField;
            }
            set {
                this.personalInfoField = value;
                this.RaisePropertyChanged("personalInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList {
            get {
                return this.roleNameListField;
            }
            set {
                this.roleNameListField = value;
                this.RaisePropertyChanged("roleNameList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList {
            get {
                return this.groupNameListField;
            }
            set {
                this.groupNameListField = value;
                this.RaisePropertyChanged("groupNameList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<bool> isLockedOut {
            get {
                return this.isLockedOutField;
            }
            set {
                this.isLockedOutField = value;
                this.RaisePropertyChanged("isLockedOut");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLockedOutSpecified {
            get {
                return this.isLockedOutFieldSpecified;
            }
            set {
                this.isLockedOutFieldSpecified = value;
                this.RaisePropertyChanged("isLockedOutSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<bool> isLoggedIn {
            get {
                return this.isLoggedInField;
            }
            set {
                this.isLoggedInField = value;
                this.RaisePropertyChanged("isLoggedIn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isLoggedInSpecified {
            get {
                return this.isLoggedInFieldSpecified;
            }
            set {
                this.isLoggedInFieldSpecified = value;
                this.RaisePropertyChanged("isLoggedInSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public partial class PersonalInfoType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string displayNameField;
        
        private string emailAddressField;
        
        private string languageField;
        
        private System.Nullable<int> pinField;
        
        private bool pinFieldSpecified;
        
        private string cardIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
                this.RaisePropertyChanged("displayName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string emailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
                this.RaisePropertyChanged("emailAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
                this.RaisePropertyChanged("language");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<int> pin {
            get {
                return this.pinField;
            }
            set {
                this.pinField = value;
                this.RaisePropertyChanged("pin");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pinSpecified {
            get {
                return this.pinFieldSpecified;
            }
            set {
                this.pinFieldSpecified = value;
                this.RaisePropertyChanged("pinSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string cardId {
            get {
                return this.cardIdField;
            }
            set {
                this.cardIdField = value;
                this.RaisePropertyChanged("cardId");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public partial class UserInfoFiltersType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string userNameField;
        
        private System.Nullable<UserType> userTypeField;
        
        private bool userTypeFieldSpecified;
        
        private PersonalInfoType personalInfoField;
        
        private string[] roleNameListField;
        
        private string[] groupNameListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("userName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<UserType> userType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
                this.RaisePropertyChanged("userType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userTypeSpecified {
            get {
                return this.userTypeFieldSpecified;
            }
            set {
                this.userTypeFieldSpecified = value;
                this.RaisePropertyChanged("userTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public PersonalInfoType personalInfo {
            get {
                return this.personalInfoField;
            }
            set {
                this.personalInfoField = value;
                this.RaisePropertyChanged("personalInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList {
            get {
                return this.roleNameListField;
            }
            set {
                this.roleNameListField = value;
                this.RaisePropertyChanged("roleNameList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList {
            get {
                return this.groupNameListField;
            }
            set {
                this.groupNameListField = value;
                this.RaisePropertyChanged("groupNameList");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public partial class CommonListInfoType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private uint countField;
        
        private System.Nullable<uint> firstIndexField;
        
        private bool firstIndexFieldSpecified;
        
        private System.Nullable<uint> lastIndexField;
        
        private bool lastIndexFieldSpecified;
        
        private uint totalField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
                this.RaisePropertyChanged("count");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<uint> firstIndex {
            get {
                return this.firstIndexField;
            }
            set {
                this.firstIndexField = value;
                this.RaisePropertyChanged("firstIndex");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool firstIndexSpecified {
            get {
                return this.firstIndexFieldSpecified;
            }
            set {
                this.firstIndexFieldSpecified = value;
                this.RaisePropertyChanged("firstIndexSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<uint> lastIndex {
            get {
                return this.lastIndexField;
            }
            set {
                this.lastIndexField = value;
                this.RaisePropertyChanged("lastIndex");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastIndexSpecified {
            get {
                return this.lastIndexFieldSpecified;
            }
            set {
                this.lastIndexFieldSpecified = value;
                this.RaisePropertyChanged("lastIndexSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public uint total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
                this.RaisePropertyChanged("total");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public partial class UserAttributeType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string userNameField;
        
        private string passwordField;
        
        private PersonalInfoType personalInfoField;
        
        private string[] roleNameListField;
        
        private string[] groupNameListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("userName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("password");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public PersonalInfoType personalInfo {
            get {
                return this.personalInfoField;
            }
            set {
                this.personalInfoField = value;
                this.RaisePropertyChanged("personalInfo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList {
            get {
                return this.roleNameListField;
            }
            set {
                this.roleNameListField = value;
                this.RaisePropertyChanged("roleNameList");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList {
            get {
                return this.groupNameListField;
            }
            set {
                this.groupNameListField = value;
                this.RaisePropertyChanged("groupNameList");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class loginRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        /// <remarks/>
        public loginRequest() {
        }
        
        /// <remarks/>
        public loginRequest(UserIDType userId, string password) {
            this.userId = userId;
            this.password = password;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class loginResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        /// <remarks/>
        public loginResponse() {
        }
        
        /// <remarks/>
        public loginResponse(bool result, System.Nullable<ErrorReasonType> errorReason, string sessionId, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.sessionId = sessionId;
            this.expires = expires;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logoutRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class logoutRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public logoutRequest() {
        }
        
        /// <remarks/>
        public logoutRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logoutResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class logoutResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public logoutResponse() {
        }
        
        /// <remarks/>
        public logoutResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUserRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createLocalUserRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserAttributeType userAttribute;
        
        /// <remarks/>
        public createLocalUserRequest() {
        }
        
        /// <remarks/>
        public createLocalUserRequest(string sessionId, UserAttributeType userAttribute) {
            this.sessionId = sessionId;
            this.userAttribute = userAttribute;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUserResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createLocalUserResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public createLocalUserResponse() {
        }
        
        /// <remarks/>
        public createLocalUserResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUsersRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createLocalUsersRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userAttribute")]
        public UserAttributeType[] userAttributeList;
        
        /// <remarks/>
        public createLocalUsersRequest() {
        }
        
        /// <remarks/>
        public createLocalUsersRequest(string sessionId, UserAttributeType[] userAttributeList) {
            this.sessionId = sessionId;
            this.userAttributeList = userAttributeList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUsersResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createLocalUsersResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public createLocalUsersResponse() {
        }
        
        /// <remarks/>
        public createLocalUsersResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLocalUserRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteLocalUserRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userName;
        
        /// <remarks/>
        public deleteLocalUserRequest() {
        }
        
        /// <remarks/>
        public deleteLocalUserRequest(string sessionId, string userName) {
            this.sessionId = sessionId;
            this.userName = userName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLocalUserResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteLocalUserResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public deleteLocalUserResponse() {
        }
        
        /// <remarks/>
        public deleteLocalUserResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllLocalUserRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteAllLocalUserRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public deleteAllLocalUserRequest() {
        }
        
        /// <remarks/>
        public deleteAllLocalUserRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllLocalUserResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteAllLocalUserResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        /// <remarks/>
        public deleteAllLocalUserResponse() {
        }
        
        /// <remarks/>
        public deleteAllLocalUserResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, UserIDType[] userIdList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.userIdList = userIdList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setLocalUserInfoRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class setLocalUserInfoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userName;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PersonalInfoType personalInfo;
        
        /// <remarks/>
        public setLocalUserInfoRequest() {
        }
        
        /// <remarks/>
        public setLocalUserInfoRequest(string sessionId, string userName, PersonalInfoType personalInfo) {
            this.sessionId = sessionId;
            this.userName = userName;
            this.personalInfo = personalInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setLocalUserInfoResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class setLocalUserInfoResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public setLocalUserInfoResponse() {
        }
        
        /// <remarks/>
        public setLocalUserInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
}
