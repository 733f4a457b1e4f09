namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Xml.Serialization;
    
    
     [System.Diagnostics.DebuggerStepThroughAttribute()]
     [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
     [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
     [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllExternalUserInfoRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class deleteAllExternalUserInfoRequest {
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public deleteAllExternalUserInfoRequest() {
        }
        
        public deleteAllExternalUserInfoRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
}
