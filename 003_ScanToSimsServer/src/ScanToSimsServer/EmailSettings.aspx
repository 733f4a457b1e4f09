<%@ Page Title="Email Settings" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.EmailSettings" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function showTestEmail() {
            $find('<%= windowTestEmailSettings.ClientID %>').show();
        }
        function sendTestEmail() {
            var result = document.getElementById('<%= tbTestEmailAddressResult.ClientID %>');
            result.value = 'Sending...';
            fetch('EmailSettings.aspx/TestEmailSettings', {
                method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' },
                body: JSON.stringify({ DestEmailAddress: document.getElementById('<%= tbDestEmailAddress.ClientID %>').value })
            }).then(function (r) { return r.json(); }).then(function (r) { result.value = r.d; });
        }
        function closeTestEmail() {
            $find('<%= windowTestEmailSettings.ClientID %>').close();
        }
    </script>
    <asp:Panel ID="pnlEmailSettings" runat="server">
        <asp:Label ID="lblGeneralGroupName" runat="server" Text="Email Settings" Font-Bold="true" />
        <asp:ImageButton ID="helpIcon" runat="server" AlternateText="?" OnClientClick="return false;" />
        <telerik:RadToolTip ID="RadToolTip1" runat="server" TargetControlID="helpIcon"
            Text="The mail server that sends the service's notifications. Save the settings before sending a test email." />
        <table>
            <tr><td>Mail Server:</td><td><asp:TextBox ID="txtMailServer" runat="server" Width="300px" /></td></tr>
            <tr><td>Port:</td><td><asp:TextBox ID="txtMailPort" runat="server" /></td></tr>
            <tr><td>Username:</td><td><asp:TextBox ID="txtMailUser" runat="server" /></td></tr>
            <tr><td>Password:</td><td><asp:TextBox ID="txtMailPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td>Use SSL:</td><td><asp:CheckBox ID="cbMailSSL" runat="server" /></td></tr>
            <tr><td>From Address:</td><td><asp:TextBox ID="txtFromAddress" runat="server" Width="300px" /></td></tr>
            <tr><td>Additional Text:</td><td><asp:TextBox ID="txtFreeText" runat="server" TextMode="MultiLine" Rows="4" Width="300px" /></td></tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
        <input type="button" id="btnTestEmail" runat="server" value="Send Test Email" onclick="showTestEmail()" />
    </asp:Panel>
    <telerik:RadWindow ID="windowTestEmailSettings" runat="server" Title="Test Email Settings" Modal="true" Width="420px" Height="240px">
        <ContentTemplate>
            <table>
                <tr><td><asp:Literal ID="Literal17" runat="server" Text="Send to:" /></td><td><asp:TextBox ID="tbDestEmailAddress" runat="server" Width="250px" /></td></tr>
                <tr><td><asp:Literal ID="Literal18" runat="server" Text="Result:" /></td><td><asp:TextBox ID="tbTestEmailAddressResult" runat="server" TextMode="MultiLine" Rows="3" Width="250px" ReadOnly="true" /></td></tr>
            </table>
            <telerik:RadButton ID="RadButton2" runat="server" Text="Send" AutoPostBack="false" OnClientClicked="sendTestEmail" />
            <telerik:RadButton ID="RadButton3" runat="server" Text="Close" AutoPostBack="false" OnClientClicked="closeTestEmail" />
        </ContentTemplate>
    </telerik:RadWindow>
</asp:Content>
