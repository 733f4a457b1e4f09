namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Xml.Serialization;
    
    
     [System.Diagnostics.DebuggerStepThroughAttribute()]
     [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
     [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
     [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllGroupResponse", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class deleteAllGroupResponse {
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=3)]
         [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
         [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList;
        
        public deleteAllGroupResponse() {
        }
        
        public deleteAllGroupResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, string[] groupNameList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.groupNameList = groupNameList;
        }
    }
}
