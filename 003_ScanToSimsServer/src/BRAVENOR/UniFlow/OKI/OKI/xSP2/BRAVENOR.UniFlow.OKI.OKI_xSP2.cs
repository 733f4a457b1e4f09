namespace BRAVENOR.UniFlow.OKI.OKI.xSP2 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement", ConfigurationName="OKI.xSP2.OutputManagementPortType")]
    public interface OutputManagementPortType {
        
        // CODEGEN: Generating message contract since the wrapper name (loginRequest) of message loginRequest does not match the default value (login)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        loginResponse login(loginRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (logoutRequest) of message logoutRequest does not match the default value (logout)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        logoutResponse logout(logoutRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (createLocalUserRequest) of message createLocalUserRequest does not match the default value (createLocalUser)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/createLocalUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createLocalUserResponse createLocalUser(createLocalUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (createLocalUsersRequest) of message createLocalUsersRequest does not match the default value (createLocalUsers)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/createLocalUsers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createLocalUsersResponse createLocalUsers(createLocalUsersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteLocalUserRequest) of message deleteLocalUserRequest does not match the default value (deleteLocalUser)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteLocalUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteLocalUserResponse deleteLocalUser(deleteLocalUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteAllLocalUserRequest) of message deleteAllLocalUserRequest does not match the default value (deleteAllLocalUser)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteAllLocalUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllLocalUserResponse deleteAllLocalUser(deleteAllLocalUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setLocalUserInfoRequest) of message setLocalUserInfoRequest does not match the default value (setLocalUserInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setLocalUserInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLocalUserInfoResponse setLocalUserInfo(setLocalUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (changePasswordRequest) of message changePasswordRequest does not match the default value (changePassword)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/changePassword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changePasswordResponse changePassword(changePasswordRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteAllExternalUserInfoRequest) of message deleteAllExternalUserInfoRequest does not match the default value (deleteAllExternalUserInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteAllExternalUserInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllExternalUserInfoResponse deleteAllExternalUserInfo(deleteAllExternalUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getUserIDListRequest) of message getUserIDListRequest does not match the default value (getUserIDList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getUserIDList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserIDListResponse getUserIDList(getUserIDListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getUserInfoRequest) of message getUserInfoRequest does not match the default value (getUserInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getUserInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserInfoResponse getUserInfo(getUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getUserInfoListRequest) of message getUserInfoListRequest does not match the default value (getUserInfoList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getUserInfoList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserInfoListResponse getUserInfoList(getUserInfoListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (createGroupRequest) of message createGroupRequest does not match the default value (createGroup)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/createGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createGroupResponse createGroup(createGroupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteGroupRequest) of message deleteGroupRequest does not match the default value (deleteGroup)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteGroupResponse deleteGroup(deleteGroupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteAllGroupRequest) of message deleteAllGroupRequest does not match the default value (deleteAllGroup)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteAllGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllGroupResponse deleteAllGroup(deleteAllGroupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setGroupInfoRequest) of message setGroupInfoRequest does not match the default value (setGroupInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setGroupInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setGroupInfoResponse setGroupInfo(setGroupInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getGroupInfoRequest) of message getGroupInfoRequest does not match the default value (getGroupInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getGroupInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getGroupInfoResponse getGroupInfo(getGroupInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getGroupInfoListRequest) of message getGroupInfoListRequest does not match the default value (getGroupInfoList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getGroupInfoList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getGroupInfoListResponse getGroupInfoList(getGroupInfoListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addUserToGroupsRequest) of message addUserToGroupsRequest does not match the default value (addUserToGroups)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addUserToGroups", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUserToGroupsResponse addUserToGroups(addUserToGroupsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addUsersToGroupRequest) of message addUsersToGroupRequest does not match the default value (addUsersToGroup)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addUsersToGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUsersToGroupResponse addUsersToGroup(addUsersToGroupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (removeUserFromGroupsRequest) of message removeUserFromGroupsRequest does not match the default value (removeUserFromGroups)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/removeUserFromGroups", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUserFromGroupsResponse removeUserFromGroups(removeUserFromGroupsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (removeUsersFromGroupRequest) of message removeUsersFromGroupRequest does not match the default value (removeUsersFromGroup)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/removeUsersFromGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUsersFromGroupResponse removeUsersFromGroup(removeUsersFromGroupRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setLdapInternalAttrMapRequest) of message setLdapInternalAttrMapRequest does not match the default value (setLdapInternalAttrMap)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setLdapInternalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLdapInternalAttrMapResponse setLdapInternalAttrMap(setLdapInternalAttrMapRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (clearLdapInternalAttrMapRequest) of message clearLdapInternalAttrMapRequest does not match the default value (clearLdapInternalAttrMap)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/clearLdapInternalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(clearLdapInternalAttrMapRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getLdapInternalAttrMapRequest) of message getLdapInternalAttrMapRequest does not match the default value (getLdapInternalAttrMap)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getLdapInternalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLdapInternalAttrMapResponse getLdapInternalAttrMap(getLdapInternalAttrMapRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (keepAliveSessionRequest) of message keepAliveSessionRequest does not match the default value (keepAliveSession)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/keepAliveSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        keepAliveSessionResponse keepAliveSession(keepAliveSessionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (createRoleRequest) of message createRoleRequest does not match the default value (createRole)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/createRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createRoleResponse createRole(createRoleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteRoleRequest) of message deleteRoleRequest does not match the default value (deleteRole)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteRoleResponse deleteRole(deleteRoleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteAllRoleRequest) of message deleteAllRoleRequest does not match the default value (deleteAllRole)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteAllRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllRoleResponse deleteAllRole(deleteAllRoleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setRoleInfoRequest) of message setRoleInfoRequest does not match the default value (setRoleInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setRoleInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setRoleInfoResponse setRoleInfo(setRoleInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addPermissionRequest) of message addPermissionRequest does not match the default value (addPermission)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addPermission", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addPermissionResponse addPermission(addPermissionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (changePermissionRequest) of message changePermissionRequest does not match the default value (changePermission)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/changePermission", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changePermissionResponse changePermission(changePermissionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (removePermissionRequest) of message removePermissionRequest does not match the default value (removePermission)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/removePermission", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removePermissionResponse removePermission(removePermissionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getRoleInfoRequest) of message getRoleInfoRequest does not match the default value (getRoleInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getRoleInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRoleInfoResponse getRoleInfo(getRoleInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getRoleInfoListRequest) of message getRoleInfoListRequest does not match the default value (getRoleInfoList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getRoleInfoList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRoleInfoListResponse getRoleInfoList(getRoleInfoListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getPermissionDefinitionListRequest) of message getPermissionDefinitionListRequest does not match the default value (getPermissionDefinitionList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getPermissionDefinitionList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPermissionDefinitionListResponse getPermissionDefinitionList(getPermissionDefinitionListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addUserToRolesRequest) of message addUserToRolesRequest does not match the default value (addUserToRoles)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addUserToRoles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUserToRolesResponse addUserToRoles(addUserToRolesRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addUsersToRoleRequest) of message addUsersToRoleRequest does not match the default value (addUsersToRole)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addUsersToRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUsersToRoleResponse addUsersToRole(addUsersToRoleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (removeUserFromRolesRequest) of message removeUserFromRolesRequest does not match the default value (removeUserFromRoles)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/removeUserFromRoles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUserFromRolesResponse removeUserFromRoles(removeUserFromRolesRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (removeUsersFromRoleRequest) of message removeUsersFromRoleRequest does not match the default value (removeUsersFromRole)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/removeUsersFromRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUsersFromRoleResponse removeUsersFromRole(removeUsersFromRoleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (addLdapRoleMappingInfoRequest) of message addLdapRoleMappingInfoRequest does not match the default value (addLdapRoleMappingInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/addLdapRoleMappingInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(addLdapRoleMappingInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteLdapRoleMappingInfoRequest) of message deleteLdapRoleMappingInfoRequest does not match the default value (deleteLdapRoleMappingInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteLdapRoleMappingInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(deleteLdapRoleMappingInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (clearLdapRoleMappingRequest) of message clearLdapRoleMappingRequest does not match the default value (clearLdapRoleMapping)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/clearLdapRoleMapping", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        clearLdapRoleMappingResponse clearLdapRoleMapping(clearLdapRoleMappingRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getLdapRoleMappingListRequest) of message getLdapRoleMappingListRequest does not match the default value (getLdapRoleMappingList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getLdapRoleMappingList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLdapRoleMappingListResponse getLdapRoleMappingList(getLdapRoleMappingListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (createSharedAccountRequest) of message createSharedAccountRequest does not match the default value (createSharedAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/createSharedAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createSharedAccountResponse createSharedAccount(createSharedAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteSharedAccountRequest) of message deleteSharedAccountRequest does not match the default value (deleteSharedAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteSharedAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteSharedAccountResponse deleteSharedAccount(deleteSharedAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deleteAllSharedAccountRequest) of message deleteAllSharedAccountRequest does not match the default value (deleteAllSharedAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/deleteAllSharedAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllSharedAccountResponse deleteAllSharedAccount(deleteAllSharedAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSharedAccountListRequest) of message getSharedAccountListRequest does not match the default value (getSharedAccountList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getSharedAccountList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSharedAccountListResponse getSharedAccountList(getSharedAccountListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setAccountInfoRequest) of message setAccountInfoRequest does not match the default value (setAccountInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setAccountInfoResponse setAccountInfo(setAccountInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getAccountInfoRequest) of message getAccountInfoRequest does not match the default value (getAccountInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getAccountInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAccountInfoResponse getAccountInfo(getAccountInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (resetAccountRequest) of message resetAccountRequest does not match the default value (resetAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/resetAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetAccountResponse resetAccount(resetAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getPrintChargingRuleRequest) of message getPrintChargingRuleRequest does not match the default value (getPrintChargingRule)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getPrintChargingRule", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPrintChargingRuleResponse getPrintChargingRule(getPrintChargingRuleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setPrintCostsRequest) of message setPrintCostsRequest does not match the default value (setPrintCosts)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setPrintCosts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintCostsResponse setPrintCosts(setPrintCostsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setPrintDiscountRateRequest) of message setPrintDiscountRateRequest does not match the default value (setPrintDiscountRate)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setPrintDiscountRate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintDiscountRateResponse setPrintDiscountRate(setPrintDiscountRateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (resetPrintChargingRuleRequest) of message resetPrintChargingRuleRequest does not match the default value (resetPrintChargingRule)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/resetPrintChargingRule", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetPrintChargingRuleResponse resetPrintChargingRule(resetPrintChargingRuleRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setQuotaControlCommonSettingsRequest) of message setQuotaControlCommonSettingsRequest does not match the default value (setQuotaControlCommonSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setQuotaControlCommonSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setQuotaControlCommonSettingsResponse setQuotaControlCommonSettings(setQuotaControlCommonSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setAccountSettingsRequest) of message setAccountSettingsRequest does not match the default value (setAccountSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setAccountSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setAccountSettingsResponse setAccountSettings(setAccountSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getQuotaControlSettingsRequest) of message getQuotaControlSettingsRequest does not match the default value (getQuotaControlSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getQuotaControlSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getQuotaControlSettingsResponse getQuotaControlSettings(getQuotaControlSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setUserDefaultAccountRequest) of message setUserDefaultAccountRequest does not match the default value (setUserDefaultAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setUserDefaultAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setUserDefaultAccountResponse setUserDefaultAccount(setUserDefaultAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getUserDefaultAccountRequest) of message getUserDefaultAccountRequest does not match the default value (getUserDefaultAccount)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getUserDefaultAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserDefaultAccountResponse getUserDefaultAccount(getUserDefaultAccountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getAPIVersionRequest) of message getAPIVersionRequest does not match the default value (getAPIVersion)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getAPIVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAPIVersionResponse getAPIVersion(getAPIVersionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDeviceInfoRequest) of message getDeviceInfoRequest does not match the default value (getDeviceInfo)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getDeviceInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceInfoResponse getDeviceInfo(getDeviceInfoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDeviceStatusListRequest) of message getDeviceStatusListRequest does not match the default value (getDeviceStatusList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getDeviceStatusList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceStatusListResponse getDeviceStatusList(getDeviceStatusListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDeviceLogsRequest) of message getDeviceLogsRequest does not match the default value (getDeviceLogs)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getDeviceLogs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceLogsResponse getDeviceLogs(getDeviceLogsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getAccessLogsRequest) of message getAccessLogsRequest does not match the default value (getAccessLogs)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getAccessLogs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAccessLogsResponse getAccessLogs(getAccessLogsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getWorkflowLogsRequest) of message getWorkflowLogsRequest does not match the default value (getWorkflowLogs)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getWorkflowLogs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogsResponse getWorkflowLogs(getWorkflowLogsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (subscribeNotificationRequest) of message subscribeNotificationRequest does not match the default value (subscribeNotification)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/subscribeNotification", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        subscribeNotificationResponse subscribeNotification(subscribeNotificationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (renewSubscriptionRequest) of message renewSubscriptionRequest does not match the default value (renewSubscription)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/renewSubscription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        renewSubscriptionResponse renewSubscription(renewSubscriptionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSubscriptionStatusRequest) of message getSubscriptionStatusRequest does not match the default value (getSubscriptionStatus)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getSubscriptionStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSubscriptionStatusResponse getSubscriptionStatus(getSubscriptionStatusRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (unsubscribeNotificationRequest) of message unsubscribeNotificationRequest does not match the default value (unsubscribeNotification)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/unsubscribeNotification", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unsubscribeNotificationResponse unsubscribeNotification(unsubscribeNotificationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (syncCompletedRequest) of message syncCompletedRequest does not match the default value (syncCompleted)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/syncCompleted", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        syncCompletedResponse syncCompleted(syncCompletedRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setLoggedInUserRequest) of message setLoggedInUserRequest does not match the default value (setLoggedInUser)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setLoggedInUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLoggedInUserResponse setLoggedInUser(setLoggedInUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setLoggedOutUserRequest) of message setLoggedOutUserRequest does not match the default value (setLoggedOutUser)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setLoggedOutUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLoggedOutUserResponse setLoggedOutUser(setLoggedOutUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (lockPanelScreenRequest) of message lockPanelScreenRequest does not match the default value (lockPanelScreen)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/lockPanelScreen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        lockPanelScreenResponse lockPanelScreen(lockPanelScreenRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (unlockPanelScreenRequest) of message unlockPanelScreenRequest does not match the default value (unlockPanelScreen)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/unlockPanelScreen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unlockPanelScreenResponse unlockPanelScreen(unlockPanelScreenRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setScreenLockSettingsRequest) of message setScreenLockSettingsRequest does not match the default value (setScreenLockSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setScreenLockSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setScreenLockSettingsResponse setScreenLockSettings(setScreenLockSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getScreenLockSettingsRequest) of message getScreenLockSettingsRequest does not match the default value (getScreenLockSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getScreenLockSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getScreenLockSettingsResponse getScreenLockSettings(getScreenLockSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setChargingSettingsRequest) of message setChargingSettingsRequest does not match the default value (setChargingSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setChargingSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setChargingSettingsResponse setChargingSettings(setChargingSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getChargingSettingsRequest) of message getChargingSettingsRequest does not match the default value (getChargingSettings)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getChargingSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChargingSettingsResponse getChargingSettings(getChargingSettingsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setPrintCostForStandardTypeRequest) of message setPrintCostForStandardTypeRequest does not match the default value (setPrintCostForStandardType)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setPrintCostForStandardType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintCostForStandardTypeResponse setPrintCostForStandardType(setPrintCostForStandardTypeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getPrintCostForStandardTypeRequest) of message getPrintCostForStandardTypeRequest does not match the default value (getPrintCostForStandardType)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getPrintCostForStandardType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPrintCostForStandardTypeResponse getPrintCostForStandardType(getPrintCostForStandardTypeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (resetPrintCostRequest) of message resetPrintCostRequest does not match the default value (resetPrintCost)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/resetPrintCost", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetPrintCostResponse resetPrintCost(resetPrintCostRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSupportedMediaListRequest) of message getSupportedMediaListRequest does not match the default value (getSupportedMediaList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getSupportedMediaList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSupportedMediaListResponse getSupportedMediaList(getSupportedMediaListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getWorkflowLogsByIdRequest) of message getWorkflowLogsByIdRequest does not match the default value (getWorkflowLogsById)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getWorkflowLogsById", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogsByIdResponse getWorkflowLogsById(getWorkflowLogsByIdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getWorkflowLogByIdRequest) of message getWorkflowLogByIdRequest does not match the default value (getWorkflowLogById)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getWorkflowLogById", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogByIdResponse getWorkflowLogById(getWorkflowLogByIdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getWorkflowSummaryListRequest) of message getWorkflowSummaryListRequest does not match the default value (getWorkflowSummaryList)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getWorkflowSummaryList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowSummaryListResponse getWorkflowSummaryList(getWorkflowSummaryListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (cancelWorkflowRequest) of message cancelWorkflowRequest does not match the default value (cancelWorkflow)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/cancelWorkflow", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        cancelWorkflowResponse cancelWorkflow(cancelWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDeviceParametersRequest) of message getDeviceParametersRequest does not match the default value (getDeviceParameters)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getDeviceParameters", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceParametersResponse getDeviceParameters(getDeviceParametersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setDeviceParametersRequest) of message setDeviceParametersRequest does not match the default value (setDeviceParameters)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/setDeviceParameters", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setDeviceParametersResponse setDeviceParameters(setDeviceParametersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDeviceProfileRequest) of message getDeviceProfileRequest does not match the default value (getDeviceProfile)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/getDeviceProfile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceProfileResponse getDeviceProfile(getDeviceProfileRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (rebootRequest) of message rebootRequest does not match the default value (reboot)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okiprintingsolutions.com/sXP2/schemas/v1/OutputManagement/reboot", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        rebootResponse reboot(rebootRequest request);
    }
}
