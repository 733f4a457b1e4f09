<%@ Page Title="Export" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" Inherits="ScanToSimsServer.StudentsExportScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            // a standard zip asks for its password first; a DRADANOR zip is sent at once
            function exportClick() {
                if (!document.getElementById('<%= rbZipType.ClientID %>_1').checked) return true;
                $find('<%= windowZipPasssword.ClientID %>').show();
                return false;
            }
            function passwordClick() {
                var p = document.getElementById('<%= txtZipPassword.ClientID %>').value;
                if (p != document.getElementById('<%= txtZipPasswordConfirm.ClientID %>').value) { radalert('The passwords do not match', 300, 150, 'Information'); return false; }
                return true;
            }
        </script>
    </telerik:RadCodeBlock>
    <telerik:RadAjaxLoadingPanel ID="LoadingPanel1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="LoadingPanel1">
        <asp:Label ID="lblName" runat="server" Text="Export the documents of the pupils in a CTF file" Font-Bold="true" />
        <table>
            <tr><td>CTF file:</td><td><telerik:RadAsyncUpload ID="AsyncUpload1" runat="server" OnFileUploaded="RadAsyncUpload1_FileUploaded" AllowedFileExtensions="xml" MaxFileInputsCount="1" /></td></tr>
            <tr><td>Include:</td><td>
                <asp:CheckBox ID="cbConfidential" runat="server" Text="Confidential" />
                <asp:CheckBox ID="cbMedical" runat="server" Text="Medical" />
                <asp:CheckBox ID="cbSEN" runat="server" Text="SEN" />
                <asp:CheckBox ID="cbSummary" runat="server" Text="Summary" />
                <asp:CheckBox ID="cbNote" runat="server" Text="Note" /></td></tr>
            <tr><td>Zip:</td><td>
                <asp:RadioButtonList ID="rbZipType" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Text="DRADANOR zip (for a school using DRADANOR)" Value="0" Selected="True" />
                    <asp:ListItem Text="Standard zip (a folder for each pupil, with a password)" Value="1" />
                </asp:RadioButtonList></td></tr>
        </table>
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClientClick="return exportClick();" />
        <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
        <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
        <div id="panelResults" runat="server">
            <telerik:RadGrid ID="gridResults" runat="server" />
        </div>
        <telerik:RadWindow ID="windowZipPasssword" runat="server" Title="Zip password" Modal="true" Width="350px" Height="200px">
            <ContentTemplate>
                <table>
                    <tr><td>Password:</td><td><asp:TextBox ID="txtZipPassword" runat="server" TextMode="Password" /></td></tr>
                    <tr><td>Confirm:</td><td><asp:TextBox ID="txtZipPasswordConfirm" runat="server" TextMode="Password" /></td></tr>
                </table>
                <asp:Button ID="btnExportZip" runat="server" Text="Export" OnClientClick="return passwordClick();" />
            </ContentTemplate>
        </telerik:RadWindow>
    </telerik:RadAjaxPanel>
</asp:Content>
