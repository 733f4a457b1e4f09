<%@ Page Title="Device Setup" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.EmbeddedSettings" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            function deleteAllBatches() {
                radconfirm('Delete all batches?', function (ok) {
                    if (ok) PageMethods.DeleteAllBatches(function (done) { radalert(done ? 'All batches deleted.' : 'The batches could not be deleted.', 300, 150, 'Device Setup'); });
                }, 300, 150, null, 'Device Setup');
            }
        </script>
    </telerik:RadScriptBlock>
    <asp:Panel ID="panelManufacturers" runat="server">
        <asp:Label ID="lblGeneralGroupName" runat="server" Text="Device Setup" Font-Bold="true" />
        <table>
            <tr id="trManufacturer" runat="server"><td>Manufacturer:</td>
                <td><asp:DropDownList ID="cmbManufacturers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cmbManufacturers_SelectedIndexChanged" /></td></tr>
            <tr id="trPath" runat="server"><td>Scan Folder Path:</td><td><asp:TextBox ID="txtPath" runat="server" Width="300px" /></td></tr>
            <tr id="trServer" runat="server"><td>FTP Folder:</td><td><asp:TextBox ID="txtServer" runat="server" Width="300px" /></td></tr>
            <tr id="trFolder" runat="server"><td>Folder:</td><td><asp:TextBox ID="txtFolder" runat="server" Width="300px" /></td></tr>
            <tr id="trFTPPhysical" runat="server"><td>FTP Physical Path:</td><td><asp:TextBox ID="txtFTPPhysical" runat="server" Width="300px" /></td></tr>
            <tr id="trUsername" runat="server"><td><asp:Label ID="lblUserName" runat="server" Text="Network Username:" /></td>
                <td><asp:TextBox ID="txtEmbedUsername" runat="server" /></td></tr>
            <tr id="trPassword" runat="server"><td><asp:Label ID="lblPassword" runat="server" Text="Network Password:" /></td>
                <td><asp:TextBox ID="txtEmbedPassword" runat="server" TextMode="Password" /></td></tr>
            <tr><td>Colour Mode:</td><td><asp:DropDownList ID="cmbColourMode" runat="server" /></td></tr>
            <tr><td>Resolution:</td><td><asp:DropDownList ID="cmbResolutions" runat="server" /></td></tr>
            <tr id="trSharpRotation" runat="server" visible="false"><td>Rotate Scans:</td><td><asp:CheckBox ID="chkSharpRotate" runat="server" /></td></tr>
        </table>
        <div id="divEmbeddedPaths" runat="server"></div>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
        <input type="button" value="Delete All Batches" onclick="deleteAllBatches()" />
    </asp:Panel>
</asp:Content>
