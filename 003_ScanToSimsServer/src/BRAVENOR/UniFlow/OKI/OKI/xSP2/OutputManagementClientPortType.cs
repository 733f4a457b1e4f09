namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SessionStateChangeEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class SessionStateChangeEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo;
        
        public SessionStateChangeEvent() {
        }
        
        public SessionStateChangeEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo) {
            this.sessionInfo = sessionInfo;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SynchronizedSessionEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class SynchronizedSessionEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string syncId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public SynchronizedSessionEvent() {
        }
        
        public SynchronizedSessionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo, string syncId, string expires) {
            this.sessionInfo = sessionInfo;
            this.syncId = syncId;
            this.expires = expires;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeviceStatusEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class DeviceStatusEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("conditions", IsNullable=true)]
        public BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusConditionType[] conditions;
        
        public DeviceStatusEvent() {
        }
        
        public DeviceStatusEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusConditionType[] conditions) {
            this.conditions = conditions;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WorkflowCompletionEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class WorkflowCompletionEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType workflowInfo;
        
        public WorkflowCompletionEvent() {
        }
        
        public WorkflowCompletionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType workflowInfo) {
            this.workflowInfo = workflowInfo;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscriptionEndEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class SubscriptionEndEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        public SubscriptionEndEvent() {
        }
        
        public SubscriptionEndEvent(string subscriptionId) {
            this.subscriptionId = subscriptionId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScreenLockRequestEvent", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class ScreenLockRequestEvent {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subjectId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public bool logout;
        
        public ScreenLockRequestEvent() {
        }
        
        public ScreenLockRequestEvent(string subjectId, bool logout) {
            this.subjectId = subjectId;
            this.logout = logout;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OutputManagementClientPortTypeClient : System.ServiceModel.ClientBase<BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType>, BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType {
        
        public OutputManagementClientPortTypeClient() {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementClientPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.SessionStateChangeEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionStateChangeEvent request) {
            base.Channel.SessionStateChangeEvent(request);
        }
        
        public void SessionStateChangeEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionStateChangeEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionStateChangeEvent();
            inValue.sessionInfo = sessionInfo;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).SessionStateChangeEvent(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.SynchronizedSessionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SynchronizedSessionEvent request) {
            base.Channel.SynchronizedSessionEvent(request);
        }
        
        public void SynchronizedSessionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SessionInfoType sessionInfo, string syncId, string expires) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.SynchronizedSessionEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.SynchronizedSessionEvent();
            inValue.sessionInfo = sessionInfo;
            inValue.syncId = syncId;
            inValue.expires = expires;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).SynchronizedSessionEvent(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.DeviceStatusEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusEvent request) {
            base.Channel.DeviceStatusEvent(request);
        }
        
        public void DeviceStatusEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusConditionType[] conditions) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusEvent();
            inValue.conditions = conditions;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).DeviceStatusEvent(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.WorkflowCompletionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowCompletionEvent request) {
            base.Channel.WorkflowCompletionEvent(request);
        }
        
        public void WorkflowCompletionEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType workflowInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowCompletionEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowCompletionEvent();
            inValue.workflowInfo = workflowInfo;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).WorkflowCompletionEvent(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.SubscriptionEndEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.SubscriptionEndEvent request) {
            base.Channel.SubscriptionEndEvent(request);
        }
        
        public void SubscriptionEndEvent(string subscriptionId) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.SubscriptionEndEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.SubscriptionEndEvent();
            inValue.subscriptionId = subscriptionId;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).SubscriptionEndEvent(inValue);
        }
        
        public void ServiceAvailableEvent() {
            base.Channel.ServiceAvailableEvent();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType.ScreenLockRequestEvent(BRAVENOR.UniFlow.OKI.OKI.xSP2.ScreenLockRequestEvent request) {
            base.Channel.ScreenLockRequestEvent(request);
        }
        
        public void ScreenLockRequestEvent(string subjectId, bool logout) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.ScreenLockRequestEvent inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.ScreenLockRequestEvent();
            inValue.subjectId = subjectId;
            inValue.logout = logout;
            ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementClientPortType)(this)).ScreenLockRequestEvent(inValue);
        }
        
        public void ScreenStateChangeEvent(bool locked) {
            base.Channel.ScreenStateChangeEvent(locked);
        }
    }
}
