<%@ Page Title="General Settings" Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" Inherits="ScanToSimsServer.General" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadScriptBlock ID="RadScriptBlock1" runat="server">
        <script type="text/javascript">
            function validatePath(box) {
                fetch('General.aspx/ValidatePath', {
                    method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' },
                    body: JSON.stringify({ path: box.value })
                }).then(function (r) { return r.json(); }).then(function (r) {
                    radalert(r.d == 'valid' ? 'The folder exists.' : 'The folder was not found.', 300, 150, 'Information');
                });
            }
            function archiveScansClicked(cb) {
                document.getElementById('<%= txtArchiveScans.ClientID %>').disabled = !cb.checked;
                document.getElementById('<%= btnValidateScansPath.ClientID %>').disabled = !cb.checked;
            }
            function showTestSIMS() {
                $find('<%= windowTestSIMS.ClientID %>').show();
            }
        </script>
    </telerik:RadScriptBlock>
    <asp:Label ID="lblGeneralGroupName" runat="server" Text="General Settings" Font-Bold="true" />
    <table>
        <tr><td>Hot Folder:</td><td><asp:TextBox ID="txtHotFolder" runat="server" Width="300px" /></td></tr>
        <tr><td>Archive Folder (Cover Sheets):</td><td><asp:TextBox ID="txtArchiveCoverSheets" runat="server" Width="300px" /></td></tr>
        <tr><td><input type="checkbox" id="cbArchiveScans" runat="server" onclick="archiveScansClicked(this)" /> Archive Scans:</td>
            <td><asp:TextBox ID="txtArchiveScans" runat="server" Width="300px" />
                <input type="button" id="btnValidateScansPath" runat="server" value="Validate" onclick="validatePath(this.previousElementSibling)" /></td></tr>
        <tr><td>Scan Period (days):</td><td><asp:TextBox ID="txtScanPeriod" runat="server" /></td></tr>
        <tr><td>Indexing Interval (minutes):</td><td><asp:TextBox ID="txtIndexInterval" runat="server" /></td></tr>
        <tr><td>Service Restart Time:</td><td><telerik:RadTimePicker ID="timePicker" runat="server" /></td></tr>
        <tr><td>Demo Mode:</td><td><input type="checkbox" id="cbDemoMode" runat="server" /></td></tr>
        <tr><td>Mode:</td><td>
            <input type="radio" id="rbModeEmbedded" name="Mode" runat="server" /> Embedded
            <input type="radio" id="rbModeCoverSheets" name="Mode" runat="server" /> Cover Sheets
            <input type="radio" id="rbModeBoth" name="Mode" runat="server" /> Both
            <div id="divEmbeddedPaths" runat="server"></div></td></tr>
        <tr><td>Delete Documents:</td><td><input type="checkbox" id="cbDeleteDocuments" runat="server" /></td></tr>
        <tr><td>Highlight documents older than (years):</td><td><telerik:RadNumericTextBox ID="txtHighlightYears" runat="server" MinValue="0" /></td></tr>
    </table>
    <asp:Button ID="btnSaveGeneral" runat="server" Text="Save" OnClick="btnSaveGeneral_Click" />
    <asp:Button ID="btnRestartService" runat="server" Text="Restart Service" OnClick="btnRestartService_Click" />
    <br /><br />
    <asp:Label ID="Label1" runat="server" Text="SIMS Connection" Font-Bold="true" />
    <table>
        <tr><td>SIMS .NET Folder:</td><td><asp:TextBox ID="txtSIMSPath" runat="server" Width="300px" />
            <input type="button" id="btnValidateSimsNet" runat="server" value="Validate" onclick="validatePath(this.previousElementSibling)" /></td></tr>
        <tr><td>connect.ini:</td><td><telerik:RadAsyncUpload ID="AsyncUpload1" runat="server" AllowedFileExtensions="ini" OnFileUploaded="RadAsyncUpload1_FileUploaded" /> (uploaded with Save)</td></tr>
        <tr><td>Central SIMS Folder (UNC):</td><td><asp:TextBox ID="txtSIMSUnc" runat="server" Width="300px" /></td></tr>
        <tr><td>Domain Username:</td><td><asp:TextBox ID="txtDomainUsername" runat="server" /></td></tr>
        <tr><td>Domain Password:</td><td><asp:TextBox ID="txtDomainPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td>Domain:</td><td><asp:TextBox ID="txtDomain" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnConnect" runat="server" Text="Copy connect.ini" OnClick="btnConnect_Click" />
    <input type="button" id="btnTestSIMS" runat="server" value="Test SIMS Login" onclick="showTestSIMS()" />
    <telerik:RadWindow ID="windowTestSIMS" runat="server" Title="Test SIMS Login" Modal="true" Width="400px" Height="220px">
        <ContentTemplate>
            <table>
                <tr><td>SIMS Username:</td><td><asp:TextBox ID="txtSIMSUsername" runat="server" /></td></tr>
                <tr><td>SIMS Password:</td><td><asp:TextBox ID="txtSIMSPassword" runat="server" TextMode="Password" /></td></tr>
                <tr id="rowDBs" runat="server"><td>SIMS Database:</td><td><telerik:RadComboBox ID="cmbDBs" runat="server" /></td></tr>
            </table>
            <telerik:RadButton ID="btnTestSIMSLogin" runat="server" Text="Test Login" OnClick="btnTestSIMSLogin_Click" />
        </ContentTemplate>
    </telerik:RadWindow>
</asp:Content>
