<%@ Page Title="Import" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" Inherits="ScanToSimsServer.StudentsImportScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // a chosen file's name gives the separators and fields to pick from
        function bulkFileChosen(e) {
            var name = e.target.files.length ? e.target.files[0].name : '';
            var sep = document.getElementById('<%= cmbSeparator.ClientID %>'), field = document.getElementById('<%= cmbFieldValue.ClientID %>');
            if (name) PageMethods.FindSeparators(name, function (found) {
                if (!found.length) return;
                sep.value = found[0].split('X')[0];
                PageMethods.GetFieldValues(sep.value, name, function (fields) {
                    fields.forEach(function (f) { var p = f.split('^#^'); if (field.options[p[0]]) field.options[p[0]].text = (+p[0] + 1) + ': ' + p[1]; });
                });
            });
        }
        window.addEventListener('load', function () { document.getElementById('<%= BulkImport.ClientID %>_file').addEventListener('change', bulkFileChosen); });
    </script>
    <h3>Import a DRADANOR zip</h3>
    <telerik:RadAsyncUpload ID="RadAsyncUpload1" runat="server" OnFileUploaded="RadAsyncUpload1_FileUploaded" AllowedFileExtensions="zip" PostbackTriggers="btnImport" />
    <asp:Button ID="btnImport" runat="server" Text="Import" />
    <h3>Bulk import</h3>
    <table>
        <tr><td>Files:</td><td>
            <asp:RadioButton ID="rbOption1" runat="server" GroupName="BulkOption" Text="Documents whose file names hold the pupil's number" Checked="true" />
            <asp:RadioButton ID="rbOption2" runat="server" GroupName="BulkOption" Text="A zip of folders whose names hold the pupil's number" />
            <telerik:RadToolTip ID="RadToolTip1" runat="server" TargetControlID="rbOption1" />
            <telerik:RadToolTip ID="RadToolTip2" runat="server" TargetControlID="rbOption2" /></td></tr>
        <tr><td>Number:</td><td>
            <asp:RadioButton ID="rbUPN" runat="server" GroupName="FileID" Text="UPN" Checked="true" />
            <asp:RadioButton ID="rbAdmission" runat="server" GroupName="FileID" Text="Admission number" />
            <asp:RadioButton ID="rbUPNAdmission" runat="server" GroupName="FileID" Text="Applicant UPN" /></td></tr>
        <tr><td>Field separator:</td><td>
            <asp:DropDownList ID="cmbSeparator" runat="server">
                <asp:ListItem Text="#" Value="#" />
                <asp:ListItem Text="_" Value="_" />
                <asp:ListItem Text="-" Value="-" />
                <asp:ListItem Text="Space" Value=" " />
                <asp:ListItem Text="." Value="." />
                <asp:ListItem Text="," Value="," />
            </asp:DropDownList></td></tr>
        <tr><td>Field value:</td><td>
            <asp:DropDownList ID="cmbFieldValue" runat="server">
                <asp:ListItem Text="1" Value="0" />
                <asp:ListItem Text="2" Value="1" />
                <asp:ListItem Text="3" Value="2" />
                <asp:ListItem Text="4" Value="3" />
                <asp:ListItem Text="5" Value="4" />
                <asp:ListItem Text="6" Value="5" />
            </asp:DropDownList></td></tr>
        <tr><td>Document Type:</td><td><asp:DropDownList ID="cmbDocType" runat="server" /></td></tr>
        <tr><td>Document Status:</td><td><asp:DropDownList ID="cmbDocStatus" runat="server" /></td></tr>
        <tr><td>Summary:</td><td><asp:TextBox ID="txtSummary" runat="server" /></td></tr>
        <tr><td>Notes:</td><td><asp:TextBox ID="txtNotes" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <telerik:RadAsyncUpload ID="BulkImport" runat="server" OnFileUploaded="BulkImport_FileUploaded" MultipleFileSelection="Automatic" PostbackTriggers="btnOkUpload" />
    <asp:Button ID="btnOkUpload" runat="server" Text="Upload" OnClick="btnOkUpload_Click" />
    <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
    <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
    <telerik:RadGrid ID="gridResults" runat="server" />
    <asp:Label ID="labelFailed" runat="server" />
</asp:Content>
