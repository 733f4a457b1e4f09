using System.Diagnostics;

namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OutputManagementPortTypeClient : System.ServiceModel.ClientBase<BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType>, BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType {

        public OutputManagementPortTypeClient() {
        }

        public OutputManagementPortTypeClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public OutputManagementPortTypeClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public OutputManagementPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public OutputManagementPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }
        

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.loginResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.login(BRAVENOR.UniFlow.OKI.OKI.xSP2.loginRequest request) {
            return base.Channel.login(request);
        }
        
        public bool login(BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, string password, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string sessionId, out string expires) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.loginRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.loginRequest();
            inValue.userId = userId;
            inValue.password = password;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.loginResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).login(inValue);
            errorReason = retVal.errorReason;
            sessionId = retVal.sessionId;
            expires = retVal.expires;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.logoutResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.logout(BRAVENOR.UniFlow.OKI.OKI.xSP2.logoutRequest request) {
            return base.Channel.logout(request);
        }
        
        public bool logout(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.logoutRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.logoutRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.logoutResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).logout(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUserResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.createLocalUser(BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUserRequest request) {
            return base.Channel.createLocalUser(request);
        }
        
        public bool createLocalUser(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserAttributeType userAttribute, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUserRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUserRequest();
            inValue.sessionId = sessionId;
            inValue.userAttribute = userAttribute;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUserResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).createLocalUser(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUsersResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.createLocalUsers(BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUsersRequest request) {
            return base.Channel.createLocalUsers(request);
        }
        
        public bool createLocalUsers(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserAttributeType[] userAttributeList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUsersRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUsersRequest();
            inValue.sessionId = sessionId;
            inValue.userAttributeList = userAttributeList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createLocalUsersResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).createLocalUsers(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLocalUserResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteLocalUser(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLocalUserRequest request) {
            return base.Channel.deleteLocalUser(request);
        }
        
        public bool deleteLocalUser(string sessionId, string userName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLocalUserRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLocalUserRequest();
            inValue.sessionId = sessionId;
            inValue.userName = userName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLocalUserResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteLocalUser(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllLocalUserResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteAllLocalUser(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllLocalUserRequest request) {
            return base.Channel.deleteAllLocalUser(request);
        }
        
        public bool deleteAllLocalUser(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllLocalUserRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllLocalUserRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllLocalUserResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteAllLocalUser(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            userIdList = retVal.userIdList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setLocalUserInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setLocalUserInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.setLocalUserInfoRequest request) {
            return base.Channel.setLocalUserInfo(request);
        }
        
        public bool setLocalUserInfo(string sessionId, string userName, BRAVENOR.UniFlow.OKI.OKI.xSP2.PersonalInfoType personalInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLocalUserInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setLocalUserInfoRequest();
            inValue.sessionId = sessionId;
            inValue.userName = userName;
            inValue.personalInfo = personalInfo;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLocalUserInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setLocalUserInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.changePasswordResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.changePassword(BRAVENOR.UniFlow.OKI.OKI.xSP2.changePasswordRequest request) {
            return base.Channel.changePassword(request);
        }
        
        public bool changePassword(string sessionId, string userName, string password, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.changePasswordRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.changePasswordRequest();
            inValue.sessionId = sessionId;
            inValue.userName = userName;
            inValue.password = password;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.changePasswordResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).changePassword(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllExternalUserInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteAllExternalUserInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllExternalUserInfoRequest request) {
            return base.Channel.deleteAllExternalUserInfo(request);
        }
        
        public bool deleteAllExternalUserInfo(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllExternalUserInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllExternalUserInfoRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllExternalUserInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteAllExternalUserInfo(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            userIdList = retVal.userIdList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserIDListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getUserIDList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserIDListRequest request) {
            return base.Channel.getUserIDList(request);
        }
        
        public bool getUserIDList(string sessionId, uint? fromIndex, uint? count, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInfoFiltersType filters, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserIDListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserIDListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            inValue.filters = filters;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserIDListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getUserIDList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            userIdList = retVal.userIdList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getUserInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoRequest request) {
            return base.Channel.getUserInfo(request);
        }
        
        public bool getUserInfo(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInfoType userInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getUserInfo(inValue);
            errorReason = retVal.errorReason;
            userInfo = retVal.userInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getUserInfoList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoListRequest request) {
            return base.Channel.getUserInfoList(request);
        }
        
        public bool getUserInfoList(string sessionId, uint? fromIndex, uint? count, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInfoFiltersType filters, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInfoType[] userInfoList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            inValue.filters = filters;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserInfoListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getUserInfoList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            userInfoList = retVal.userInfoList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.createGroupResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.createGroup(BRAVENOR.UniFlow.OKI.OKI.xSP2.createGroupRequest request) {
            return base.Channel.createGroup(request);
        }
        
        public bool createGroup(string sessionId, string groupName, string description, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createGroupRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.createGroupRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            inValue.description = description;
            inValue.userIdList = userIdList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createGroupResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).createGroup(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteGroupResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteGroup(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteGroupRequest request) {
            return base.Channel.deleteGroup(request);
        }
        
        public bool deleteGroup(string sessionId, string groupName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteGroupRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteGroupRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteGroupResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteGroup(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllGroupResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteAllGroup(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllGroupRequest request) {
            return base.Channel.deleteAllGroup(request);
        }
        
        public bool deleteAllGroup(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out string[] groupNameList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllGroupRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllGroupRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllGroupResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteAllGroup(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            groupNameList = retVal.groupNameList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setGroupInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setGroupInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.setGroupInfoRequest request) {
            return base.Channel.setGroupInfo(request);
        }
        
        public bool setGroupInfo(string sessionId, string groupName, string description, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setGroupInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setGroupInfoRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            inValue.description = description;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setGroupInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setGroupInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getGroupInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoRequest request) {
            return base.Channel.getGroupInfo(request);
        }
        
        public bool getGroupInfo(string sessionId, string groupName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.GroupInfoType groupInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getGroupInfo(inValue);
            errorReason = retVal.errorReason;
            groupInfo = retVal.groupInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getGroupInfoList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoListRequest request) {
            return base.Channel.getGroupInfoList(request);
        }
        
        public bool getGroupInfoList(string sessionId, uint? fromIndex, uint? count, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.GroupInfoType[] groupInfoList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getGroupInfoListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getGroupInfoList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            groupInfoList = retVal.groupInfoList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToGroupsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addUserToGroups(BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToGroupsRequest request) {
            return base.Channel.addUserToGroups(request);
        }
        
        public bool addUserToGroups(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, string[] groupNameList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToGroupsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToGroupsRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.groupNameList = groupNameList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToGroupsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addUserToGroups(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToGroupResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addUsersToGroup(BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToGroupRequest request) {
            return base.Channel.addUsersToGroup(request);
        }
        
        public bool addUsersToGroup(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList, string groupName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToGroupRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToGroupRequest();
            inValue.sessionId = sessionId;
            inValue.userIdList = userIdList;
            inValue.groupName = groupName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToGroupResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addUsersToGroup(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromGroupsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.removeUserFromGroups(BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromGroupsRequest request) {
            return base.Channel.removeUserFromGroups(request);
        }
        
        public bool removeUserFromGroups(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, string[] groupNameList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromGroupsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromGroupsRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.groupNameList = groupNameList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromGroupsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).removeUserFromGroups(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromGroupResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.removeUsersFromGroup(BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromGroupRequest request) {
            return base.Channel.removeUsersFromGroup(request);
        }
        
        public bool removeUsersFromGroup(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList, string groupName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromGroupRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromGroupRequest();
            inValue.sessionId = sessionId;
            inValue.userIdList = userIdList;
            inValue.groupName = groupName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromGroupResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).removeUsersFromGroup(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setLdapInternalAttrMapResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setLdapInternalAttrMap(BRAVENOR.UniFlow.OKI.OKI.xSP2.setLdapInternalAttrMapRequest request) {
            return base.Channel.setLdapInternalAttrMap(request);
        }
        
        public bool setLdapInternalAttrMap(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInternalAttrType internalAttribute, string ldapAttribute, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLdapInternalAttrMapRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setLdapInternalAttrMapRequest();
            inValue.sessionId = sessionId;
            inValue.internalAttribute = internalAttribute;
            inValue.ldapAttribute = ldapAttribute;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLdapInternalAttrMapResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setLdapInternalAttrMap(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapInternalAttrMapResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.clearLdapInternalAttrMap(BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapInternalAttrMapRequest request) {
            return base.Channel.clearLdapInternalAttrMap(request);
        }
        
        public bool clearLdapInternalAttrMap(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserInternalAttrType internalAttribute, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapInternalAttrMapRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapInternalAttrMapRequest();
            inValue.sessionId = sessionId;
            inValue.internalAttribute = internalAttribute;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapInternalAttrMapResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).clearLdapInternalAttrMap(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapInternalAttrMapResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getLdapInternalAttrMap(BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapInternalAttrMapRequest request) {
            return base.Channel.getLdapInternalAttrMap(request);
        }
        
        public bool getLdapInternalAttrMap(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.LdapInternalAttrMapEntryType[] map) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapInternalAttrMapRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapInternalAttrMapRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapInternalAttrMapResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getLdapInternalAttrMap(inValue);
            errorReason = retVal.errorReason;
            map = retVal.map;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.keepAliveSessionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.keepAliveSession(BRAVENOR.UniFlow.OKI.OKI.xSP2.keepAliveSessionRequest request) {
            return base.Channel.keepAliveSession(request);
        }
        
        public bool keepAliveSession(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string expires) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.keepAliveSessionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.keepAliveSessionRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.keepAliveSessionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).keepAliveSession(inValue);
            errorReason = retVal.errorReason;
            expires = retVal.expires;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.createRoleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.createRole(BRAVENOR.UniFlow.OKI.OKI.xSP2.createRoleRequest request) {
            return base.Channel.createRole(request);
        }
        
        public bool createRole(string sessionId, string roleName, string description, BRAVENOR.UniFlow.OKI.OKI.xSP2.PermissionType[] permissionList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createRoleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.createRoleRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            inValue.description = description;
            inValue.permissionList = permissionList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createRoleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).createRole(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteRoleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteRole(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteRoleRequest request) {
            return base.Channel.deleteRole(request);
        }
        
        public bool deleteRole(string sessionId, string roleName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteRoleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteRoleRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteRoleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteRole(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllRoleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteAllRole(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllRoleRequest request) {
            return base.Channel.deleteAllRole(request);
        }
        
        public bool deleteAllRole(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out string[] roleNameList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllRoleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllRoleRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllRoleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteAllRole(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            roleNameList = retVal.roleNameList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setRoleInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setRoleInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.setRoleInfoRequest request) {
            return base.Channel.setRoleInfo(request);
        }
        
        public bool setRoleInfo(string sessionId, string roleName, string description, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setRoleInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setRoleInfoRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            inValue.description = description;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setRoleInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setRoleInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addPermissionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addPermission(BRAVENOR.UniFlow.OKI.OKI.xSP2.addPermissionRequest request) {
            return base.Channel.addPermission(request);
        }
        
        public bool addPermission(string sessionId, string roleName, string permissionName, BRAVENOR.UniFlow.OKI.OKI.xSP2.PermissionValueType? permissionValue, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addPermissionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addPermissionRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            inValue.permissionName = permissionName;
            inValue.permissionValue = permissionValue;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addPermissionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addPermission(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.changePermissionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.changePermission(BRAVENOR.UniFlow.OKI.OKI.xSP2.changePermissionRequest request) {
            return base.Channel.changePermission(request);
        }
        
        public bool changePermission(string sessionId, string roleName, string permissionName, BRAVENOR.UniFlow.OKI.OKI.xSP2.PermissionValueType permissionValue, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.changePermissionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.changePermissionRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            inValue.permissionName = permissionName;
            inValue.permissionValue = permissionValue;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.changePermissionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).changePermission(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.removePermissionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.removePermission(BRAVENOR.UniFlow.OKI.OKI.xSP2.removePermissionRequest request) {
            return base.Channel.removePermission(request);
        }
        
        public bool removePermission(string sessionId, string roleName, string permissionName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removePermissionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.removePermissionRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            inValue.permissionName = permissionName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removePermissionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).removePermission(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getRoleInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoRequest request) {
            return base.Channel.getRoleInfo(request);
        }
        
        public bool getRoleInfo(string sessionId, string roleName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.RoleInfoType roleInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoRequest();
            inValue.sessionId = sessionId;
            inValue.roleName = roleName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getRoleInfo(inValue);
            errorReason = retVal.errorReason;
            roleInfo = retVal.roleInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getRoleInfoList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoListRequest request) {
            return base.Channel.getRoleInfoList(request);
        }
        
        public bool getRoleInfoList(string sessionId, uint? fromIndex, uint? count, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.RoleInfoType[] roleInfoList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getRoleInfoListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getRoleInfoList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            roleInfoList = retVal.roleInfoList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getPermissionDefinitionListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getPermissionDefinitionList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getPermissionDefinitionListRequest request) {
            return base.Channel.getPermissionDefinitionList(request);
        }
        
        public bool getPermissionDefinitionList(string sessionId, uint? fromIndex, uint? count, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.PermissionDefinitionType[] definitionList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPermissionDefinitionListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getPermissionDefinitionListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPermissionDefinitionListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getPermissionDefinitionList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            definitionList = retVal.definitionList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToRolesResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addUserToRoles(BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToRolesRequest request) {
            return base.Channel.addUserToRoles(request);
        }
        
        public bool addUserToRoles(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, string[] roleNameList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToRolesRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToRolesRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.roleNameList = roleNameList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUserToRolesResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addUserToRoles(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToRoleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addUsersToRole(BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToRoleRequest request) {
            return base.Channel.addUsersToRole(request);
        }
        
        public bool addUsersToRole(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList, string roleName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToRoleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToRoleRequest();
            inValue.sessionId = sessionId;
            inValue.userIdList = userIdList;
            inValue.roleName = roleName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addUsersToRoleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addUsersToRole(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromRolesResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.removeUserFromRoles(BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromRolesRequest request) {
            return base.Channel.removeUserFromRoles(request);
        }
        
        public bool removeUserFromRoles(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, string[] roleNameList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromRolesRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromRolesRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.roleNameList = roleNameList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUserFromRolesResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).removeUserFromRoles(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromRoleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.removeUsersFromRole(BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromRoleRequest request) {
            return base.Channel.removeUsersFromRole(request);
        }
        
        public bool removeUsersFromRole(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType[] userIdList, string roleName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromRoleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromRoleRequest();
            inValue.sessionId = sessionId;
            inValue.userIdList = userIdList;
            inValue.roleName = roleName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.removeUsersFromRoleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).removeUsersFromRole(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.addLdapRoleMappingInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.addLdapRoleMappingInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.addLdapRoleMappingInfoRequest request) {
            return base.Channel.addLdapRoleMappingInfo(request);
        }
        
        public bool addLdapRoleMappingInfo(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.LdapRoleMappingEntryType info, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addLdapRoleMappingInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.addLdapRoleMappingInfoRequest();
            inValue.sessionId = sessionId;
            inValue.info = info;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.addLdapRoleMappingInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).addLdapRoleMappingInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLdapRoleMappingInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteLdapRoleMappingInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLdapRoleMappingInfoRequest request) {
            return base.Channel.deleteLdapRoleMappingInfo(request);
        }
        
        public bool deleteLdapRoleMappingInfo(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.LdapRoleMappingEntryType info, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLdapRoleMappingInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLdapRoleMappingInfoRequest();
            inValue.sessionId = sessionId;
            inValue.info = info;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteLdapRoleMappingInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteLdapRoleMappingInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapRoleMappingResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.clearLdapRoleMapping(BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapRoleMappingRequest request) {
            return base.Channel.clearLdapRoleMapping(request);
        }
        
        public bool clearLdapRoleMapping(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapRoleMappingRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapRoleMappingRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.clearLdapRoleMappingResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).clearLdapRoleMapping(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapRoleMappingListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getLdapRoleMappingList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapRoleMappingListRequest request) {
            return base.Channel.getLdapRoleMappingList(request);
        }
        
        public bool getLdapRoleMappingList(string sessionId, uint? fromIndex, uint? count, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.LdapRoleMappingEntryType[] ldapRoleMappingList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapRoleMappingListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapRoleMappingListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getLdapRoleMappingListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getLdapRoleMappingList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            ldapRoleMappingList = retVal.ldapRoleMappingList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.createSharedAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.createSharedAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.createSharedAccountRequest request) {
            return base.Channel.createSharedAccount(request);
        }
        
        public bool createSharedAccount(string sessionId, string accountName, int? quota, int? balance, bool? restriction, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createSharedAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.createSharedAccountRequest();
            inValue.sessionId = sessionId;
            inValue.accountName = accountName;
            inValue.quota = quota;
            inValue.balance = balance;
            inValue.restriction = restriction;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.createSharedAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).createSharedAccount(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteSharedAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteSharedAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteSharedAccountRequest request) {
            return base.Channel.deleteSharedAccount(request);
        }
        
        public bool deleteSharedAccount(string sessionId, string accountName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteSharedAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteSharedAccountRequest();
            inValue.sessionId = sessionId;
            inValue.accountName = accountName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteSharedAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteSharedAccount(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllSharedAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.deleteAllSharedAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllSharedAccountRequest request) {
            return base.Channel.deleteAllSharedAccount(request);
        }
        
        public bool deleteAllSharedAccount(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out string[] accountNameList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllSharedAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllSharedAccountRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.deleteAllSharedAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).deleteAllSharedAccount(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            accountNameList = retVal.accountNameList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getSharedAccountListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getSharedAccountList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getSharedAccountListRequest request) {
            return base.Channel.getSharedAccountList(request);
        }
        
        public bool getSharedAccountList(string sessionId, uint? fromIndex, uint? count, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out string[] accountNameList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSharedAccountListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getSharedAccountListRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSharedAccountListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getSharedAccountList(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            accountNameList = retVal.accountNameList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setAccountInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountInfoRequest request) {
            return base.Channel.setAccountInfo(request);
        }
        
        public bool setAccountInfo(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountIDType accountId, int? quota, int? balance, bool? restriction, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountInfoRequest();
            inValue.sessionId = sessionId;
            inValue.accountId = accountId;
            inValue.quota = quota;
            inValue.balance = balance;
            inValue.restriction = restriction;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setAccountInfo(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccountInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getAccountInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccountInfoRequest request) {
            return base.Channel.getAccountInfo(request);
        }
        
        public bool getAccountInfo(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountIDType accountId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountInfoType accountInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccountInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccountInfoRequest();
            inValue.sessionId = sessionId;
            inValue.accountId = accountId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccountInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getAccountInfo(inValue);
            errorReason = retVal.errorReason;
            accountInfo = retVal.accountInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.resetAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.resetAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.resetAccountRequest request) {
            return base.Channel.resetAccount(request);
        }
        
        public bool resetAccount(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountIDType accountId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.resetAccountRequest();
            inValue.sessionId = sessionId;
            inValue.accountId = accountId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).resetAccount(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintChargingRuleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getPrintChargingRule(BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintChargingRuleRequest request) {
            return base.Channel.getPrintChargingRule(request);
        }
        
        public bool getPrintChargingRule(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.PrintCostsTableType rule) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintChargingRuleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintChargingRuleRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintChargingRuleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getPrintChargingRule(inValue);
            errorReason = retVal.errorReason;
            rule = retVal.rule;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setPrintCosts(BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostsRequest request) {
            return base.Channel.setPrintCosts(request);
        }
        
        public bool setPrintCosts(string sessionId, string mediaSize, uint? baseCost, uint? monoPrinting, uint? colorPrinting, uint? whitePrinting, uint? clearPrinting, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostsRequest();
            inValue.sessionId = sessionId;
            inValue.mediaSize = mediaSize;
            inValue.baseCost = baseCost;
            inValue.monoPrinting = monoPrinting;
            inValue.colorPrinting = colorPrinting;
            inValue.whitePrinting = whitePrinting;
            inValue.clearPrinting = clearPrinting;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setPrintCosts(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintDiscountRateResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setPrintDiscountRate(BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintDiscountRateRequest request) {
            return base.Channel.setPrintDiscountRate(request);
        }
        
        public bool setPrintDiscountRate(string sessionId, uint? duplex, uint? highTonerSave, uint? middleTonerSave, uint? lowTonerSave, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintDiscountRateRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintDiscountRateRequest();
            inValue.sessionId = sessionId;
            inValue.duplex = duplex;
            inValue.highTonerSave = highTonerSave;
            inValue.middleTonerSave = middleTonerSave;
            inValue.lowTonerSave = lowTonerSave;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintDiscountRateResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setPrintDiscountRate(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintChargingRuleResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.resetPrintChargingRule(BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintChargingRuleRequest request) {
            return base.Channel.resetPrintChargingRule(request);
        }
        
        public bool resetPrintChargingRule(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintChargingRuleRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintChargingRuleRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintChargingRuleResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).resetPrintChargingRule(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setQuotaControlCommonSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setQuotaControlCommonSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.setQuotaControlCommonSettingsRequest request) {
            return base.Channel.setQuotaControlCommonSettings(request);
        }
        
        public bool setQuotaControlCommonSettings(string sessionId, bool? enabled, BRAVENOR.UniFlow.OKI.OKI.xSP2.RestrictionModeType? restrictionMode, uint? waitTimeout, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setQuotaControlCommonSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setQuotaControlCommonSettingsRequest();
            inValue.sessionId = sessionId;
            inValue.enabled = enabled;
            inValue.restrictionMode = restrictionMode;
            inValue.waitTimeout = waitTimeout;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setQuotaControlCommonSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setQuotaControlCommonSettings(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setAccountSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountSettingsRequest request) {
            return base.Channel.setAccountSettings(request);
        }
        
        public bool setAccountSettings(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountType accountType, int? quota, bool? restriction, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountSettingsRequest();
            inValue.sessionId = sessionId;
            inValue.accountType = accountType;
            inValue.quota = quota;
            inValue.restriction = restriction;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setAccountSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setAccountSettings(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getQuotaControlSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getQuotaControlSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.getQuotaControlSettingsRequest request) {
            return base.Channel.getQuotaControlSettings(request);
        }
        
        public bool getQuotaControlSettings(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.QuotaControlSettingsType settings) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getQuotaControlSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getQuotaControlSettingsRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getQuotaControlSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getQuotaControlSettings(inValue);
            errorReason = retVal.errorReason;
            settings = retVal.settings;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setUserDefaultAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setUserDefaultAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.setUserDefaultAccountRequest request) {
            return base.Channel.setUserDefaultAccount(request);
        }
        
        public bool setUserDefaultAccount(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountIDType defaultAccount, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setUserDefaultAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setUserDefaultAccountRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.defaultAccount = defaultAccount;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setUserDefaultAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setUserDefaultAccount(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserDefaultAccountResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getUserDefaultAccount(BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserDefaultAccountRequest request) {
            return base.Channel.getUserDefaultAccount(request);
        }
        
        public bool getUserDefaultAccount(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.AccountIDType defaultAccount) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserDefaultAccountRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserDefaultAccountRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getUserDefaultAccountResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getUserDefaultAccount(inValue);
            errorReason = retVal.errorReason;
            defaultAccount = retVal.defaultAccount;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getAPIVersionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getAPIVersion(BRAVENOR.UniFlow.OKI.OKI.xSP2.getAPIVersionRequest request) {
            return base.Channel.getAPIVersion(request);
        }
        
        public bool getAPIVersion(out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string version) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAPIVersionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getAPIVersionRequest();
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAPIVersionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getAPIVersion(inValue);
            errorReason = retVal.errorReason;
            version = retVal.version;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceInfoResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getDeviceInfo(BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceInfoRequest request) {
            return base.Channel.getDeviceInfo(request);
        }
        
        public bool getDeviceInfo(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceInfoType deviceInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceInfoRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceInfoRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceInfoResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getDeviceInfo(inValue);
            errorReason = retVal.errorReason;
            deviceInfo = retVal.deviceInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceStatusListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getDeviceStatusList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceStatusListRequest request) {
            return base.Channel.getDeviceStatusList(request);
        }
        
        public bool getDeviceStatusList(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceStatusType[] deviceStatus) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceStatusListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceStatusListRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceStatusListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getDeviceStatusList(inValue);
            errorReason = retVal.errorReason;
            deviceStatus = retVal.deviceStatus;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceLogsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getDeviceLogs(BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceLogsRequest request) {
            return base.Channel.getDeviceLogs(request);
        }
        
        public bool getDeviceLogs(string sessionId, uint? fromIndex, uint? count, BRAVENOR.UniFlow.OKI.OKI.xSP2.DateFilterType filters, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceLogType[] deviceLogList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceLogsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceLogsRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            inValue.filters = filters;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceLogsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getDeviceLogs(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            deviceLogList = retVal.deviceLogList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccessLogsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getAccessLogs(BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccessLogsRequest request) {
            return base.Channel.getAccessLogs(request);
        }
        
        public bool getAccessLogs(string sessionId, uint? fromIndex, uint? count, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserAccessFilterType filters, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.AccessLogType[] accessLogList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccessLogsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccessLogsRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            inValue.filters = filters;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getAccessLogsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getAccessLogs(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            accessLogList = retVal.accessLogList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getWorkflowLogs(BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsRequest request) {
            return base.Channel.getWorkflowLogs(request);
        }
        
        public bool getWorkflowLogs(string sessionId, uint? fromIndex, uint? count, BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowFilterType filters, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType[] workflowList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsRequest();
            inValue.sessionId = sessionId;
            inValue.fromIndex = fromIndex;
            inValue.count = count;
            inValue.filters = filters;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getWorkflowLogs(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            workflowList = retVal.workflowList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.subscribeNotificationResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.subscribeNotification(BRAVENOR.UniFlow.OKI.OKI.xSP2.subscribeNotificationRequest request) {
            return base.Channel.subscribeNotification(request);
        }
        
        public bool subscribeNotification(string sessionId, string destination, ref string expires, string eventName, string filter, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string subscriptionId) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.subscribeNotificationRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.subscribeNotificationRequest();
            inValue.sessionId = sessionId;
            inValue.destination = destination;
            inValue.expires = expires;
            inValue.eventName = eventName;
            inValue.filter = filter;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.subscribeNotificationResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).subscribeNotification(inValue);
            errorReason = retVal.errorReason;
            subscriptionId = retVal.subscriptionId;
            expires = retVal.expires;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.renewSubscriptionResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.renewSubscription(BRAVENOR.UniFlow.OKI.OKI.xSP2.renewSubscriptionRequest request) {
            return base.Channel.renewSubscription(request);
        }
        
        public bool renewSubscription(string sessionId, string subscriptionId, ref string expires, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.renewSubscriptionRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.renewSubscriptionRequest();
            inValue.sessionId = sessionId;
            inValue.subscriptionId = subscriptionId;
            inValue.expires = expires;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.renewSubscriptionResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).renewSubscription(inValue);
            errorReason = retVal.errorReason;
            expires = retVal.expires;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getSubscriptionStatusResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getSubscriptionStatus(BRAVENOR.UniFlow.OKI.OKI.xSP2.getSubscriptionStatusRequest request) {
            return base.Channel.getSubscriptionStatus(request);
        }
        
        public bool getSubscriptionStatus(string sessionId, string subscriptionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string expires) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSubscriptionStatusRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getSubscriptionStatusRequest();
            inValue.sessionId = sessionId;
            inValue.subscriptionId = subscriptionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSubscriptionStatusResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getSubscriptionStatus(inValue);
            errorReason = retVal.errorReason;
            expires = retVal.expires;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.unsubscribeNotificationResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.unsubscribeNotification(BRAVENOR.UniFlow.OKI.OKI.xSP2.unsubscribeNotificationRequest request) {
            return base.Channel.unsubscribeNotification(request);
        }
        
        public bool unsubscribeNotification(string sessionId, string subscriptionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.unsubscribeNotificationRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.unsubscribeNotificationRequest();
            inValue.sessionId = sessionId;
            inValue.subscriptionId = subscriptionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.unsubscribeNotificationResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).unsubscribeNotification(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.syncCompletedResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.syncCompleted(BRAVENOR.UniFlow.OKI.OKI.xSP2.syncCompletedRequest request) {
            return base.Channel.syncCompleted(request);
        }
        
        public bool syncCompleted(string syncId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.syncCompletedRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.syncCompletedRequest();
            inValue.syncId = syncId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.syncCompletedResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).syncCompleted(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedInUserResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setLoggedInUser(BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedInUserRequest request) {
            return base.Channel.setLoggedInUser(request);
        }
        
        public bool setLoggedInUser(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType userId, BRAVENOR.UniFlow.OKI.OKI.xSP2.AccessPathType accessPath, string option, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string subjectId) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedInUserRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedInUserRequest();
            inValue.sessionId = sessionId;
            inValue.userId = userId;
            inValue.accessPath = accessPath;
            inValue.option = option;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedInUserResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setLoggedInUser(inValue);
            errorReason = retVal.errorReason;
            subjectId = retVal.subjectId;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedOutUserResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setLoggedOutUser(BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedOutUserRequest request) {
            return base.Channel.setLoggedOutUser(request);
        }
        
        public bool setLoggedOutUser(string sessionId, string subjectId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedOutUserRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedOutUserRequest();
            inValue.sessionId = sessionId;
            inValue.subjectId = subjectId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setLoggedOutUserResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setLoggedOutUser(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.lockPanelScreenResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.lockPanelScreen(BRAVENOR.UniFlow.OKI.OKI.xSP2.lockPanelScreenRequest request) {
            return base.Channel.lockPanelScreen(request);
        }
        
        public bool lockPanelScreen(string sessionId, string subjectId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.lockPanelScreenRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.lockPanelScreenRequest();
            inValue.sessionId = sessionId;
            inValue.subjectId = subjectId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.lockPanelScreenResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).lockPanelScreen(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.unlockPanelScreenResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.unlockPanelScreen(BRAVENOR.UniFlow.OKI.OKI.xSP2.unlockPanelScreenRequest request) {
            return base.Channel.unlockPanelScreen(request);
        }
        
        public bool unlockPanelScreen(string sessionId, string subjectId, uint? timeout, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.unlockPanelScreenRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.unlockPanelScreenRequest();
            inValue.sessionId = sessionId;
            inValue.subjectId = subjectId;
            inValue.timeout = timeout;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.unlockPanelScreenResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).unlockPanelScreen(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setScreenLockSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setScreenLockSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.setScreenLockSettingsRequest request) {
            return base.Channel.setScreenLockSettings(request);
        }
        
        public bool setScreenLockSettings(string sessionId, BRAVENOR.UniFlow.OKI.OKI.xSP2.LockScreenType lockScreen, BRAVENOR.UniFlow.OKI.OKI.xSP2.WebBrowserSettingsType webBrowserSettings, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setScreenLockSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setScreenLockSettingsRequest();
            inValue.sessionId = sessionId;
            inValue.lockScreen = lockScreen;
            inValue.webBrowserSettings = webBrowserSettings;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setScreenLockSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setScreenLockSettings(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getScreenLockSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getScreenLockSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.getScreenLockSettingsRequest request) {
            return base.Channel.getScreenLockSettings(request);
        }
        
        public bool getScreenLockSettings(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ScreenLockSettingsType screenLockSettings) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getScreenLockSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getScreenLockSettingsRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getScreenLockSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getScreenLockSettings(inValue);
            errorReason = retVal.errorReason;
            screenLockSettings = retVal.screenLockSettings;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setChargingSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setChargingSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.setChargingSettingsRequest request) {
            return base.Channel.setChargingSettings(request);
        }
        
        public bool setChargingSettings(string sessionId, string type, bool? tonerSave, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setChargingSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setChargingSettingsRequest();
            inValue.sessionId = sessionId;
            inValue.type = type;
            inValue.tonerSave = tonerSave;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setChargingSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setChargingSettings(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getChargingSettingsResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getChargingSettings(BRAVENOR.UniFlow.OKI.OKI.xSP2.getChargingSettingsRequest request) {
            return base.Channel.getChargingSettings(request);
        }
        
        public bool getChargingSettings(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ChargingSettingsType chargingSettings) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getChargingSettingsRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getChargingSettingsRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getChargingSettingsResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getChargingSettings(inValue);
            errorReason = retVal.errorReason;
            chargingSettings = retVal.chargingSettings;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostForStandardTypeResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setPrintCostForStandardType(BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostForStandardTypeRequest request) {
            return base.Channel.setPrintCostForStandardType(request);
        }
        
        public bool setPrintCostForStandardType(string sessionId, string mediaSize, BRAVENOR.UniFlow.OKI.OKI.xSP2.TonerSaveType? tonerSave, BRAVENOR.UniFlow.OKI.OKI.xSP2.PrintCostForStandardType simplexCost, BRAVENOR.UniFlow.OKI.OKI.xSP2.PrintCostForStandardType duplexCost, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostForStandardTypeRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostForStandardTypeRequest();
            inValue.sessionId = sessionId;
            inValue.mediaSize = mediaSize;
            inValue.tonerSave = tonerSave;
            inValue.simplexCost = simplexCost;
            inValue.duplexCost = duplexCost;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setPrintCostForStandardTypeResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setPrintCostForStandardType(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintCostForStandardTypeResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getPrintCostForStandardType(BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintCostForStandardTypeRequest request) {
            return base.Channel.getPrintCostForStandardType(request);
        }
        
        public bool getPrintCostForStandardType(string sessionId, string mediaSize, BRAVENOR.UniFlow.OKI.OKI.xSP2.TonerSaveType? tonerSave, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.PrintCostInfoForStandardType costInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintCostForStandardTypeRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintCostForStandardTypeRequest();
            inValue.sessionId = sessionId;
            inValue.mediaSize = mediaSize;
            inValue.tonerSave = tonerSave;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getPrintCostForStandardTypeResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getPrintCostForStandardType(inValue);
            errorReason = retVal.errorReason;
            costInfo = retVal.costInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintCostResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.resetPrintCost(BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintCostRequest request) {
            return base.Channel.resetPrintCost(request);
        }
        
        public bool resetPrintCost(string sessionId, string mediaSize, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintCostRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintCostRequest();
            inValue.sessionId = sessionId;
            inValue.mediaSize = mediaSize;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.resetPrintCostResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).resetPrintCost(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getSupportedMediaListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getSupportedMediaList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getSupportedMediaListRequest request) {
            return base.Channel.getSupportedMediaList(request);
        }
        
        public bool getSupportedMediaList(string sessionId, string subject, string category, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out string[] list) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSupportedMediaListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getSupportedMediaListRequest();
            inValue.sessionId = sessionId;
            inValue.subject = subject;
            inValue.category = category;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getSupportedMediaListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getSupportedMediaList(inValue);
            errorReason = retVal.errorReason;
            list = retVal.list;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsByIdResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getWorkflowLogsById(BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsByIdRequest request) {
            return base.Channel.getWorkflowLogsById(request);
        }
        
        public bool getWorkflowLogsById(string sessionId, uint workflowId, uint? count, bool? include, bool? older, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.CommonListInfoType listInfo, out BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType[] workflowList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsByIdRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsByIdRequest();
            inValue.sessionId = sessionId;
            inValue.workflowId = workflowId;
            inValue.count = count;
            inValue.include = include;
            inValue.older = older;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogsByIdResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getWorkflowLogsById(inValue);
            errorReason = retVal.errorReason;
            listInfo = retVal.listInfo;
            workflowList = retVal.workflowList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogByIdResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getWorkflowLogById(BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogByIdRequest request) {
            return base.Channel.getWorkflowLogById(request);
        }
        
        public bool getWorkflowLogById(string sessionId, uint workflowId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType workflowInfo) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogByIdRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogByIdRequest();
            inValue.sessionId = sessionId;
            inValue.workflowId = workflowId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowLogByIdResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getWorkflowLogById(inValue);
            errorReason = retVal.errorReason;
            workflowInfo = retVal.workflowInfo;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowSummaryListResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getWorkflowSummaryList(BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowSummaryListRequest request) {
            return base.Channel.getWorkflowSummaryList(request);
        }
        
        public bool getWorkflowSummaryList(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.WorkflowInfoType[] workflowList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowSummaryListRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowSummaryListRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getWorkflowSummaryListResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getWorkflowSummaryList(inValue);
            errorReason = retVal.errorReason;
            workflowList = retVal.workflowList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.cancelWorkflowResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.cancelWorkflow(BRAVENOR.UniFlow.OKI.OKI.xSP2.cancelWorkflowRequest request) {
            return base.Channel.cancelWorkflow(request);
        }
        
        public bool cancelWorkflow(string sessionId, uint workflowId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.cancelWorkflowRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.cancelWorkflowRequest();
            inValue.sessionId = sessionId;
            inValue.workflowId = workflowId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.cancelWorkflowResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).cancelWorkflow(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceParametersResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getDeviceParameters(BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceParametersRequest request) {
            return base.Channel.getDeviceParameters(request);
        }
        
        public bool getDeviceParameters(string sessionId, string groupName, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType[] parameterList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceParametersRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceParametersRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceParametersResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getDeviceParameters(inValue);
            errorReason = retVal.errorReason;
            parameterList = retVal.parameterList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.setDeviceParametersResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.setDeviceParameters(BRAVENOR.UniFlow.OKI.OKI.xSP2.setDeviceParametersRequest request) {
            return base.Channel.setDeviceParameters(request);
        }
        
        public bool setDeviceParameters(string sessionId, string groupName, BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType[] parameterList, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterErrorDetailType[] errorDetailList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setDeviceParametersRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.setDeviceParametersRequest();
            inValue.sessionId = sessionId;
            inValue.groupName = groupName;
            inValue.parameterList = parameterList;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.setDeviceParametersResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).setDeviceParameters(inValue);
            errorReason = retVal.errorReason;
            errorDetailList = retVal.errorDetailList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceProfileResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.getDeviceProfile(BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceProfileRequest request) {
            return base.Channel.getDeviceProfile(request);
        }
        
        public bool getDeviceProfile(out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason, out BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType[] parameterList) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceProfileRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceProfileRequest();
            BRAVENOR.UniFlow.OKI.OKI.xSP2.getDeviceProfileResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).getDeviceProfile(inValue);
            errorReason = retVal.errorReason;
            parameterList = retVal.parameterList;
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRAVENOR.UniFlow.OKI.OKI.xSP2.rebootResponse BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType.reboot(BRAVENOR.UniFlow.OKI.OKI.xSP2.rebootRequest request) {
            return base.Channel.reboot(request);
        }
        
        public bool reboot(string sessionId, out BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType?  errorReason) {
            BRAVENOR.UniFlow.OKI.OKI.xSP2.rebootRequest inValue = new BRAVENOR.UniFlow.OKI.OKI.xSP2.rebootRequest();
            inValue.sessionId = sessionId;
            BRAVENOR.UniFlow.OKI.OKI.xSP2.rebootResponse retVal = ((BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortType)(this)).reboot(inValue);
            errorReason = retVal.errorReason;
            return retVal.result;
        }
    }
}
