namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Xml.Serialization;
    
    
     [System.Diagnostics.DebuggerStepThroughAttribute()]
     [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
     [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
     [System.ServiceModel.MessageContractAttribute(WrapperName="getGroupInfoRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getGroupInfoRequest {
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupName;
        
        public getGroupInfoRequest() {
        }
        
        public getGroupInfoRequest(string sessionId, string groupName) {
            this.sessionId = sessionId;
            this.groupName = groupName;
        }
    }
}
