<%@ Page Title="License Settings" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.License" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblLicenseSettings" runat="server" Text="License Settings" Font-Bold="true" />
    <asp:ImageButton ID="helpIcon" runat="server" AlternateText="?" OnClientClick="return false;" />
    <telerik:RadToolTip ID="RadToolTip1" runat="server" TargetControlID="helpIcon"
        Text="Enter the serial number and press Validate to activate it through the licence server, or enter an authentication code and press Authenticate." />
    <table>
        <tr><td>Computer Name:</td><td><asp:Label ID="lblComputerName" runat="server" /></td></tr>
        <tr><td>Domain Name:</td><td><asp:Label ID="lblDomainName" runat="server" /></td></tr>
        <tr><td>Version:</td><td><asp:Label ID="lblVersion" runat="server" /></td></tr>
    </table>
    <br />
    <b>Document Management Server</b> <asp:Label ID="lblServerExpiry" runat="server" />
    <table>
        <tr><td>Serial Number:</td><td><asp:TextBox ID="txtServerSerial" runat="server" Width="300px" /></td>
            <td><asp:Button ID="btnValidateServer" runat="server" Text="Validate" OnClick="btnValidateServer_Click" /></td></tr>
        <tr><td>Authentication Code:</td><td><asp:TextBox ID="txtServerAuthCode" runat="server" Width="300px" /></td>
            <td><asp:Button ID="btnAuthServer" runat="server" Text="Authenticate" OnClick="btnAuthServer_Click" /></td></tr>
    </table>
    <br />
    <b>SIMS Connector</b> <asp:Label ID="lblSIMSExpiry" runat="server" />
    <table>
        <tr><td>Serial Number:</td><td><asp:TextBox ID="txtSimsSerial" runat="server" Width="300px" /></td>
            <td><asp:Button ID="btnValidateSIMS" runat="server" Text="Validate" OnClick="btnValidateSIMS_Click" /></td></tr>
        <tr><td>Authentication Code:</td><td><asp:TextBox ID="txtSIMSAuthCode" runat="server" Width="300px" /></td>
            <td><asp:Button ID="btnAuthSIMS" runat="server" Text="Authenticate" OnClick="btnAuthSIMS_Click" /></td></tr>
    </table>
    <br />
    <table>
        <tr><td>Notification Email:</td><td><asp:TextBox ID="txtEmail" runat="server" Width="300px" /></td>
            <td><asp:Button ID="btnSaveEmail" runat="server" Text="Save" OnClick="btnSaveEmail_Click" /></td></tr>
    </table>
</asp:Content>
