namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserDefaultAccountResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getUserDefaultAccountResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType defaultAccount;
        
        public getUserDefaultAccountResponse() {
        }
        
        public getUserDefaultAccountResponse(bool result, ErrorReasonType?errorReason, AccountIDType defaultAccount) {
            this.result = result;
            this.errorReason = errorReason;
            this.defaultAccount = defaultAccount;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAPIVersionRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAPIVersionRequest {
        
        public getAPIVersionRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAPIVersionResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAPIVersionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string version;
        
        public getAPIVersionResponse() {
        }
        
        public getAPIVersionResponse(bool result, ErrorReasonType?errorReason, string version) {
            this.result = result;
            this.errorReason = errorReason;
            this.version = version;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceInfoRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public getDeviceInfoRequest() {
        }
        
        public getDeviceInfoRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceInfoResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DeviceInfoType deviceInfo;
        
        public getDeviceInfoResponse() {
        }
        
        public getDeviceInfoResponse(bool result, ErrorReasonType?errorReason, DeviceInfoType deviceInfo) {
            this.result = result;
            this.errorReason = errorReason;
            this.deviceInfo = deviceInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceStatusListRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceStatusListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public getDeviceStatusListRequest() {
        }
        
        public getDeviceStatusListRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceStatusListResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceStatusListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("entries", IsNullable=false)]
        public DeviceStatusType[] deviceStatus;
        
        public getDeviceStatusListResponse() {
        }
        
        public getDeviceStatusListResponse(bool result, ErrorReasonType?errorReason, DeviceStatusType[] deviceStatus) {
            this.result = result;
            this.errorReason = errorReason;
            this.deviceStatus = deviceStatus;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceLogsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceLogsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?fromIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?count;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DateFilterType filters;
        
        public getDeviceLogsRequest() {
        }
        
        public getDeviceLogsRequest(string sessionId, uint?fromIndex, uint?count, DateFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceLogsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getDeviceLogsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("logs", IsNullable=false)]
        public DeviceLogType[] deviceLogList;
        
        public getDeviceLogsResponse() {
        }
        
        public getDeviceLogsResponse(bool result, ErrorReasonType?errorReason, CommonListInfoType listInfo, DeviceLogType[] deviceLogList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.deviceLogList = deviceLogList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccessLogsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAccessLogsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?fromIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?count;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserAccessFilterType filters;
        
        public getAccessLogsRequest() {
        }
        
        public getAccessLogsRequest(string sessionId, uint?fromIndex, uint?count, UserAccessFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccessLogsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAccessLogsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("logs", IsNullable=false)]
        public AccessLogType[] accessLogList;
        
        public getAccessLogsResponse() {
        }
        
        public getAccessLogsResponse(bool result, ErrorReasonType?errorReason, CommonListInfoType listInfo, AccessLogType[] accessLogList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.accessLogList = accessLogList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWorkflowLogsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getWorkflowLogsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?fromIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?count;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WorkflowFilterType filters;
        
        public getWorkflowLogsRequest() {
        }
        
        public getWorkflowLogsRequest(string sessionId, uint?fromIndex, uint?count, WorkflowFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWorkflowLogsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getWorkflowLogsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("workflows", IsNullable=false)]
        public WorkflowInfoType[] workflowList;
        
        public getWorkflowLogsResponse() {
        }
        
        public getWorkflowLogsResponse(bool result, ErrorReasonType?errorReason, CommonListInfoType listInfo, WorkflowInfoType[] workflowList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.workflowList = workflowList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="subscribeNotificationRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class subscribeNotificationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", IsNullable=true)]
        public string destination;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eventName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string filter;
        
        public subscribeNotificationRequest() {
        }
        
        public subscribeNotificationRequest(string sessionId, string destination, string expires, string eventName, string filter) {
            this.sessionId = sessionId;
            this.destination = destination;
            this.expires = expires;
            this.eventName = eventName;
            this.filter = filter;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="subscribeNotificationResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class subscribeNotificationResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public subscribeNotificationResponse() {
        }
        
        public subscribeNotificationResponse(bool result, ErrorReasonType?errorReason, string subscriptionId, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.subscriptionId = subscriptionId;
            this.expires = expires;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="renewSubscriptionRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class renewSubscriptionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public renewSubscriptionRequest() {
        }
        
        public renewSubscriptionRequest(string sessionId, string subscriptionId, string expires) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
            this.expires = expires;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="renewSubscriptionResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class renewSubscriptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public renewSubscriptionResponse() {
        }
        
        public renewSubscriptionResponse(bool result, ErrorReasonType?errorReason, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.expires = expires;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSubscriptionStatusRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getSubscriptionStatusRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        public getSubscriptionStatusRequest() {
        }
        
        public getSubscriptionStatusRequest(string sessionId, string subscriptionId) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSubscriptionStatusResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getSubscriptionStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public getSubscriptionStatusResponse() {
        }
        
        public getSubscriptionStatusResponse(bool result, ErrorReasonType?errorReason, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.expires = expires;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="unsubscribeNotificationRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class unsubscribeNotificationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        public unsubscribeNotificationRequest() {
        }
        
        public unsubscribeNotificationRequest(string sessionId, string subscriptionId) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
        }
    }
}
