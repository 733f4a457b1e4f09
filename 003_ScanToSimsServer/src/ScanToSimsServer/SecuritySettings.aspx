<%@ Page Title="Security Settings" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.SecuritySettings" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // the saved PIN mode, from the page method
        window.addEventListener('load', function () {
            PageMethods.GetPINLoginType(function (mode) {
                if (mode) document.getElementById(mode == 'User' ? '<%= rbPINUser.ClientID %>' : '<%= rbPINSystem.ClientID %>').checked = true;
            });
        });
    </script>
    <asp:Panel ID="panelSettings" runat="server">
        <asp:Label ID="lblName" runat="server" Text="Device Security" Font-Bold="true" />
        <table>
            <tr><td>Enable Device Security:</td><td><input type="checkbox" id="cbEnableSecurity" runat="server" /></td></tr>
            <tr><td>PIN Mode:</td><td>
                <input type="radio" id="rbPINSystem" name="PINMode" runat="server" /> One PIN for the device
                <input type="radio" id="rbPINUser" name="PINMode" runat="server" /> A PIN for each user (Users below)</td></tr>
            <tr id="trPIN" runat="server"><td>Device PIN (4-8 digits):</td><td><asp:TextBox ID="txtPIN" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
    </asp:Panel>
    <br />
    <b>Users</b>
    <telerik:RadAjaxLoadingPanel ID="LoadingPanel1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="LoadingPanel1">
        <telerik:RadGrid ID="gridUsers" runat="server" DataSourceID="DataSourceUsers" AutoGenerateColumns="false"
            AllowAutomaticInserts="true" AllowAutomaticUpdates="true">
            <MasterTableView DataKeyNames="ID" CommandItemDisplay="Top" NoMasterRecordsText="No users.">
                <Columns>
                    <telerik:GridEditCommandColumn />
                    <telerik:GridBoundColumn DataField="UserName" HeaderText="User Name" />
                    <telerik:GridTemplateColumn UniqueName="SIMSDBFriendlyName" HeaderText="SIMS Database" DataField="SIMSDBFriendlyName">
                        <ItemTemplate><%# Eval("SIMSDBFriendlyName") %></ItemTemplate>
                        <EditItemTemplate>
                            <telerik:RadComboBox ID="cmbDBs" runat="server" EnableLoadOnDemand="true" AutoPostBack="true" EmptyMessage="Select a database"
                                OnItemsRequested="cmbDBs_ItemsRequested" OnSelectedIndexChanged="OnSelectedIndexChangedHandler" />
                        </EditItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridBoundColumn DataField="PINCode" HeaderText="PIN" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </telerik:RadAjaxPanel>
    <asp:SqlDataSource ID="DataSourceUsers" runat="server" ConnectionString="<%$ ConnectionStrings:ScanToSIMSConnectionString %>"
        SelectCommand="SELECT ID, UserName, SIMSDBFriendlyName, PINCode FROM Users"
        InsertCommand="INSERT INTO Users (UserName, SIMSDBFriendlyName, PINCode) VALUES (@UserName, @DBNameUserSetup, @PINCode)"
        UpdateCommand="UPDATE Users SET UserName = @UserName, SIMSDBFriendlyName = @DBNameUserSetup, PINCode = @PINCode WHERE ID = @ID">
        <InsertParameters>
            <asp:Parameter Name="UserName" Type="String" />
            <asp:SessionParameter Name="DBNameUserSetup" SessionField="DBNameUserSetup" Type="String" />
            <asp:Parameter Name="PINCode" Type="String" />
        </InsertParameters>
        <UpdateParameters>
            <asp:Parameter Name="UserName" Type="String" />
            <asp:SessionParameter Name="DBNameUserSetup" SessionField="DBNameUserSetup" Type="String" />
            <asp:Parameter Name="PINCode" Type="String" />
            <asp:Parameter Name="ID" Type="Int32" />
        </UpdateParameters>
    </asp:SqlDataSource>
</asp:Content>
