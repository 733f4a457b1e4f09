<%@ Page Title="Account Settings" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.Account" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="ChngAdminPass" runat="server">
        <asp:Label ID="lblGeneralGroupName" runat="server" Text="Change Admin Password" Font-Bold="true" />
        <table>
            <tr><td>Current Password:</td><td><asp:TextBox ID="txtCurrentPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td>New Password:</td><td><asp:TextBox ID="txtNewPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td>Confirm New Password:</td><td><asp:TextBox ID="txtConfirmNew" runat="server" TextMode="Password" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    </asp:Panel>
    <br />
    <asp:Panel ID="ChngSimsUserPass" runat="server">
        <asp:Label ID="Label1" runat="server" Text="SIMS User" Font-Bold="true" />
        <table>
            <tr><td>SIMS Username:</td><td><asp:TextBox ID="tbSimsUser" runat="server" /></td></tr>
            <tr><td>SIMS Password:</td><td><asp:TextBox ID="tbSimsPass" runat="server" TextMode="Password" /></td></tr>
            <tr><td>Confirm SIMS Password:</td><td><asp:TextBox ID="tbSimsPassConfirm" runat="server" TextMode="Password" /></td></tr>
        </table>
        <asp:Button ID="simsSave" runat="server" Text="Save" OnClick="btnSimsSave_Click" />
        <asp:Button ID="simsClear" runat="server" Text="Clear" OnClick="btnSimsClear_Click" />
    </asp:Panel>
    <br />
    <asp:Panel ID="Panel1" runat="server">
        <asp:Label ID="Label2" runat="server" Text="SIMS Users for Indexing" Font-Bold="true" />
        <telerik:RadAjaxLoadingPanel ID="LoadingPanel1" runat="server" />
        <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="LoadingPanel1">
            <telerik:RadGrid ID="gridDBs" runat="server" DataSourceID="DataSourceDBUsers" AutoGenerateColumns="false"
                AllowAutomaticInserts="true" AllowAutomaticUpdates="true" OnItemDataBound="RadGrid1_ItemDataBound"
                OnInsertCommand="gridDBs_InsertCommand" OnUpdateCommand="gridDBs_UpdateCommand">
                <MasterTableView DataKeyNames="ID" CommandItemDisplay="Top" NoMasterRecordsText="No SIMS users for indexing.">
                    <Columns>
                        <telerik:GridEditCommandColumn />
                        <telerik:GridTemplateColumn UniqueName="DBFriendlyName" HeaderText="SIMS Database" DataField="DBFriendlyName">
                            <ItemTemplate><%# Eval("DBFriendlyName") %></ItemTemplate>
                            <EditItemTemplate>
                                <telerik:RadComboBox ID="cmbDBs" runat="server" EnableLoadOnDemand="true" AutoPostBack="true" EmptyMessage="Select a database"
                                    OnItemsRequested="cmbDBs_ItemsRequested" OnSelectedIndexChanged="OnSelectedIndexChangedHandler" />
                            </EditItemTemplate>
                        </telerik:GridTemplateColumn>
                        <telerik:GridBoundColumn DataField="SIMSUsername" HeaderText="SIMS Username" />
                        <telerik:GridBoundColumn DataField="SIMSPassword" HeaderText="SIMS Password" />
                    </Columns>
                </MasterTableView>
            </telerik:RadGrid>
        </telerik:RadAjaxPanel>
    </asp:Panel>
    <asp:SqlDataSource ID="DataSourceDBUsers" runat="server" ConnectionString="<%$ ConnectionStrings:ScanToSIMSConnectionString %>"
        SelectCommand="SELECT ID, DBFriendlyName, SIMSUsername, SIMSPassword FROM DBInfoForIndexing"
        InsertCommand="INSERT INTO DBInfoForIndexing (DBFriendlyName, SIMSUsername, SIMSPassword) VALUES (@DBFriendlyNameIndex, @SIMSUsername, @SIMSPasswordIndex)"
        UpdateCommand="UPDATE DBInfoForIndexing SET DBFriendlyName = @DBFriendlyNameIndex, SIMSUsername = @SIMSUsername, SIMSPassword = @SIMSPasswordIndex WHERE ID = @ID">
        <InsertParameters>
            <asp:SessionParameter Name="DBFriendlyNameIndex" SessionField="DBFriendlyNameIndex" Type="String" />
            <asp:Parameter Name="SIMSUsername" Type="String" />
            <asp:SessionParameter Name="SIMSPasswordIndex" SessionField="SIMSPasswordIndex" Type="String" />
        </InsertParameters>
        <UpdateParameters>
            <asp:SessionParameter Name="DBFriendlyNameIndex" SessionField="DBFriendlyNameIndex" Type="String" />
            <asp:Parameter Name="SIMSUsername" Type="String" />
            <asp:SessionParameter Name="SIMSPasswordIndex" SessionField="SIMSPasswordIndex" Type="String" />
            <asp:Parameter Name="ID" Type="Int32" />
        </UpdateParameters>
    </asp:SqlDataSource>
</asp:Content>
