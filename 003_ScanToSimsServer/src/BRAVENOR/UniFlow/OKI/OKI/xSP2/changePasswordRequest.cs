namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    using System.Xml.Serialization;
    
    
     [System.Diagnostics.DebuggerStepThroughAttribute()]
     [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
     [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
     [System.ServiceModel.MessageContractAttribute(WrapperName="changePasswordRequest", WrapperNamespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class changePasswordRequest {
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=0)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=1)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userName;
        
         [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order=2)]
         [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public changePasswordRequest() {
        }
        
        public changePasswordRequest(string sessionId, string userName, string password) {
            this.sessionId = sessionId;
            this.userName = userName;
            this.password = password;
        }
    }
}
