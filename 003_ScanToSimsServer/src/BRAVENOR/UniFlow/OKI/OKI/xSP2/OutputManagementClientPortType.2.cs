namespace BRAVENOR.UniFlow.OKI.OKI.xSP2
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", ConfigurationName="OKI.xSP2.OutputManagementClientPortType")]
    public interface OutputManagementClientPortType
    {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Session" +
            "StateChangeEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SessionStateChangeEvent(SessionStateChangeEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Syn" +
            "chronizedSessionEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SynchronizedSessionEvent(SynchronizedSessionEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Dev" +
            "iceStatusEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeviceStatusEvent(DeviceStatusEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Wor" +
            "kflowCompletionEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void WorkflowCompletionEvent(WorkflowCompletionEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Sub" +
            "scriptionEndEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SubscriptionEndEvent(SubscriptionEndEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Ser" +
            "viceAvailableEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ServiceAvailableEvent();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Scr" +
            "eenLockRequestEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ScreenLockRequestEvent(ScreenLockRequestEvent request);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/Scr" +
            "eenStateChangeEvent")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ScreenStateChangeEvent(bool locked);
    }
}
