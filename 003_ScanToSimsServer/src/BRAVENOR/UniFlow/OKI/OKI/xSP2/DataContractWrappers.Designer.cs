namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.ComponentModel;


    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="unsubscribeNotificationResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class unsubscribeNotificationResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public unsubscribeNotificationResponse() {
        }
        
        public unsubscribeNotificationResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="syncCompletedRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class syncCompletedRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string syncId;
        
        public syncCompletedRequest() {
        }
        
        public syncCompletedRequest(string syncId) {
            this.syncId = syncId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="syncCompletedResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class syncCompletedResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public syncCompletedResponse() {
        }
        
        public syncCompletedResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setLoggedInUserRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setLoggedInUserRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public UserIDType userId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public AccessPathType accessPath;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3), XmlElement(IsNullable=true)]
        public string option;
        
        public setLoggedInUserRequest() {
        }
        
        public setLoggedInUserRequest(string sessionId, UserIDType userId, AccessPathType accessPath, string option) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.accessPath = accessPath;
            this.option = option;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setLoggedInUserResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setLoggedInUserResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public string subjectId;
        
        public setLoggedInUserResponse() {
        }
        
        public setLoggedInUserResponse(bool result, ErrorReasonType? errorReason, string subjectId) {
            this.result = result;
            this.errorReason = errorReason;
            this.subjectId = subjectId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setLoggedOutUserRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setLoggedOutUserRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string subjectId;
        
        public setLoggedOutUserRequest() {
        }
        
        public setLoggedOutUserRequest(string sessionId, string subjectId) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setLoggedOutUserResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setLoggedOutUserResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setLoggedOutUserResponse() {
        }
        
        public setLoggedOutUserResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="lockPanelScreenRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class lockPanelScreenRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string subjectId;
        
        public lockPanelScreenRequest() {
        }
        
        public lockPanelScreenRequest(string sessionId, string subjectId) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="lockPanelScreenResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class lockPanelScreenResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public lockPanelScreenResponse() {
        }
        
        public lockPanelScreenResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="unlockPanelScreenRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class unlockPanelScreenRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string subjectId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public uint? timeout;
        
        public unlockPanelScreenRequest() {
        }
        
        public unlockPanelScreenRequest(string sessionId, string subjectId, uint? timeout) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
            this.timeout = timeout;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="unlockPanelScreenResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class unlockPanelScreenResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public unlockPanelScreenResponse() {
        }
        
        public unlockPanelScreenResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setScreenLockSettingsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setScreenLockSettingsRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public LockScreenType lockScreen;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public WebBrowserSettingsType webBrowserSettings;
        
        public setScreenLockSettingsRequest() {
        }
        
        public setScreenLockSettingsRequest(string sessionId, LockScreenType lockScreen, WebBrowserSettingsType webBrowserSettings) {
            this.sessionId = sessionId;
            this.lockScreen = lockScreen;
            this.webBrowserSettings = webBrowserSettings;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setScreenLockSettingsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setScreenLockSettingsResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setScreenLockSettingsResponse() {
        }
        
        public setScreenLockSettingsResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="getScreenLockSettingsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class getScreenLockSettingsRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        public getScreenLockSettingsRequest() {
        }
        
        public getScreenLockSettingsRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="getScreenLockSettingsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class getScreenLockSettingsResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public ScreenLockSettingsType screenLockSettings;
        
        public getScreenLockSettingsResponse() {
        }
        
        public getScreenLockSettingsResponse(bool result, ErrorReasonType? errorReason, ScreenLockSettingsType screenLockSettings) {
            this.result = result;
            this.errorReason = errorReason;
            this.screenLockSettings = screenLockSettings;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setChargingSettingsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setChargingSettingsRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string type;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public bool? tonerSave;
        
        public setChargingSettingsRequest() {
        }
        
        public setChargingSettingsRequest(string sessionId, string type, bool? tonerSave) {
            this.sessionId = sessionId;
            this.type = type;
            this.tonerSave = tonerSave;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setChargingSettingsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setChargingSettingsResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setChargingSettingsResponse() {
        }
        
        public setChargingSettingsResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="getChargingSettingsRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class getChargingSettingsRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        public getChargingSettingsRequest() {
        }
        
        public getChargingSettingsRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="getChargingSettingsResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class getChargingSettingsResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public ChargingSettingsType chargingSettings;
        
        public getChargingSettingsResponse() {
        }
        
        public getChargingSettingsResponse(bool result, ErrorReasonType? errorReason, ChargingSettingsType chargingSettings) {
            this.result = result;
            this.errorReason = errorReason;
            this.chargingSettings = chargingSettings;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setPrintCostForStandardTypeRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setPrintCostForStandardTypeRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string mediaSize;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public TonerSaveType? tonerSave;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3), XmlElement(IsNullable=true)]
        public PrintCostForStandardType simplexCost;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=4), XmlElement(IsNullable=true)]
        public PrintCostForStandardType duplexCost;
        
        public setPrintCostForStandardTypeRequest() {
        }
        
        public setPrintCostForStandardTypeRequest(string sessionId, string mediaSize, TonerSaveType? tonerSave, PrintCostForStandardType simplexCost, PrintCostForStandardType duplexCost) {
            this.sessionId = sessionId;
            this.mediaSize = mediaSize;
            this.tonerSave = tonerSave;
            this.simplexCost = simplexCost;
            this.duplexCost = duplexCost;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="setPrintCostForStandardTypeResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class setPrintCostForStandardTypeResponse {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setPrintCostForStandardTypeResponse() {
        }
        
        public setPrintCostForStandardTypeResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DebuggerStepThrough, MessageContract(IsWrapped=true, WrapperName="getPrintCostForStandardTypeRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement")]
    public class getPrintCostForStandardTypeRequest {
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0), XmlElement(IsNullable=true)]
        public string sessionId;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1), XmlElement(IsNullable=true)]
        public string mediaSize;
        
        [MessageBodyMember(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2), XmlElement(IsNullable=true)]
        public TonerSaveType? tonerSave;
        
        public getPrintCostForStandardTypeRequest() {
        }
        
        public getPrintCostForStandardTypeRequest(string sessionId, string mediaSize, TonerSaveType? tonerSave) {
            this.sessionId = sessionId;
            this.mediaSize = mediaSize;
            this.tonerSave = tonerSave;
        }
    }
}
