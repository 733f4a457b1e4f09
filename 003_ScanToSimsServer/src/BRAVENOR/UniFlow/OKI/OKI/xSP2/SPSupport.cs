using System;

namespace BRAVENOR.UniFlow.OKI.OKI.xSP2
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getAccountInfoRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getAccountInfoRequest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public AccountIDType accountId;

        public getAccountInfoRequest()
        {
        }

        public getAccountInfoRequest(string sessionId, AccountIDType accountId)
        {
            this.sessionId = sessionId;
            this.accountId = accountId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getAccountInfoResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getAccountInfoResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public AccountInfoType accountInfo;

        public getAccountInfoResponse()
        {
        }

        public getAccountInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason, AccountInfoType accountInfo)
        {
            this.result = result;
            this.errorReason = errorReason;
            this.accountInfo = accountInfo;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "resetAccountRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class resetAccountRequest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public AccountIDType accountId;

        public resetAccountRequest()
        {
        }

        public resetAccountRequest(string sessionId, AccountIDType accountId)
        {
            this.sessionId = sessionId;
            this.accountId = accountId;
        }
    }
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "resetAccountResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class resetAccountResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public resetAccountResponse()
        {
        }

        public resetAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getPrintChargingRuleRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getPrintChargingRuleRequest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        public getPrintChargingRuleRequest()
        {
        }

        public getPrintChargingRuleRequest(string sessionId)
        {
            this.sessionId = sessionId;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getPrintChargingRuleResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getPrintChargingRuleResponse
    {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public PrintCostsTableType rule;

        public getPrintChargingRuleResponse()
        {
        }

        public getPrintChargingRuleResponse(bool result, System.Nullable<ErrorReasonType> errorReason, PrintCostsTableType rule)
        {
            this.result = result;
            this.errorReason = errorReason;
            this.rule = rule;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setPrintCostsRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setPrintCostsRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public string mediaSize;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public System.Nullable<uint> baseCost;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        public System.Nullable<uint> monoPrinting;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 4)]
        public System.Nullable<uint> colorPrinting;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 5)]
        public System.Nullable<uint> whitePrinting;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 6)]
        public System.Nullable<uint> clearPrinting;

        public setPrintCostsRequest()
        {
        }

        public setPrintCostsRequest(string sessionId, string mediaSize, System.Nullable<uint> baseCost, System.Nullable<uint> monoPrinting, System.Nullable<uint> colorPrinting, System.Nullable<uint> whitePrinting, System.Nullable<uint> clearPrinting)
        {
            this.sessionId = sessionId;
            this.mediaSize = mediaSize;
            this.baseCost = baseCost;
            this.monoPrinting = monoPrinting;
            this.colorPrinting = colorPrinting;
            this.whitePrinting = whitePrinting;
            this.clearPrinting = clearPrinting;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setPrintCostsResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setPrintCostsResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public setPrintCostsResponse()
        {
        }

        public setPrintCostsResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setPrintDiscountRateRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setPrintDiscountRateRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<uint> duplex;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public System.Nullable<uint> highTonerSave;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        public System.Nullable<uint> middleTonerSave;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 4)]
        public System.Nullable<uint> lowTonerSave;

        public setPrintDiscountRateRequest()
        {
        }

        public setPrintDiscountRateRequest(string sessionId, System.Nullable<uint> duplex, System.Nullable<uint> highTonerSave, System.Nullable<uint> middleTonerSave, System.Nullable<uint> lowTonerSave)
        {
            this.sessionId = sessionId;
            this.duplex = duplex;
            this.highTonerSave = highTonerSave;
            this.middleTonerSave = middleTonerSave;
            this.lowTonerSave = lowTonerSave;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setPrintDiscountRateResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setPrintDiscountRateResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public setPrintDiscountRateResponse()
        {
        }

        public setPrintDiscountRateResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "resetPrintChargingRuleRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class resetPrintChargingRuleRequest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        public resetPrintChargingRuleRequest()
        {
        }

        public resetPrintChargingRuleRequest(string sessionId)
        {
            this.sessionId = sessionId;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "resetPrintChargingRuleResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class resetPrintChargingRuleResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public resetPrintChargingRuleResponse()
        {
        }

        public resetPrintChargingRuleResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setQuotaControlCommonSettingsRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setQuotaControlCommonSettingsRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<bool> enabled;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public System.Nullable<RestrictionModeType> restrictionMode;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        public System.Nullable<uint> waitTimeout;

        public setQuotaControlCommonSettingsRequest()
        {
        }

        public setQuotaControlCommonSettingsRequest(string sessionId, System.Nullable<bool> enabled, System.Nullable<RestrictionModeType> restrictionMode, System.Nullable<uint> waitTimeout)
        {
            this.sessionId = sessionId;
            this.enabled = enabled;
            this.restrictionMode = restrictionMode;
            this.waitTimeout = waitTimeout;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setQuotaControlCommonSettingsResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setQuotaControlCommonSettingsResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public setQuotaControlCommonSettingsResponse()
        {
        }

        public setQuotaControlCommonSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setAccountSettingsRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setAccountSettingsRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountType accountType;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public System.Nullable<int> quota;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        public System.Nullable<bool> restriction;

        public setAccountSettingsRequest()
        {
        }

        public setAccountSettingsRequest(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountType accountType, System.Nullable<int> quota, System.Nullable<bool> restriction)
        {
            this.sessionId = sessionId;
            this.accountType = accountType;
            this.quota = quota;
            this.restriction = restriction;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setAccountSettingsResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setAccountSettingsResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public setAccountSettingsResponse()
        {
        }

        public setAccountSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getQuotaControlSettingsRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getQuotaControlSettingsRequest
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        public getQuotaControlSettingsRequest()
        {
        }

        public getQuotaControlSettingsRequest(string sessionId)
        {
            this.sessionId = sessionId;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getQuotaControlSettingsResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getQuotaControlSettingsResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public QuotaControlSettingsType settings;

        public getQuotaControlSettingsResponse()
        {
        }

        public getQuotaControlSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason, QuotaControlSettingsType settings)
        {
            this.result = result;
            this.errorReason = errorReason;
            this.settings = settings;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setUserDefaultAccountRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setUserDefaultAccountRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public UserIDType userId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        public AccountIDType defaultAccount;

        public setUserDefaultAccountRequest()
        {
        }

        public setUserDefaultAccountRequest(string sessionId, UserIDType userId, AccountIDType defaultAccount)
        {
            this.sessionId = sessionId;
            this.userId = userId;
            this.defaultAccount = defaultAccount;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "setUserDefaultAccountResponse", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class setUserDefaultAccountResponse
    {

        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public System.Nullable<ErrorReasonType> errorReason;

        public setUserDefaultAccountResponse()
        {
        }

        public setUserDefaultAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason)
        {
            this.result = result;
            this.errorReason = errorReason;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getUserDefaultAccountRequest", WrapperNamespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getUserDefaultAccountRequest
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public string sessionId;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        public UserIDType userId;

        public getUserDefaultAccountRequest()
        {
        }

        public getUserDefaultAccountRequest(string sessionId, UserIDType userId)
        {
            this.sessionId = sessionId;
            this.userId = userId;
        }
    }
}
