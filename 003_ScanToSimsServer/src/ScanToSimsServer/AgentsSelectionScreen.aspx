<%@ Page Title="Agents" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="AgentsSelectionScreen.aspx.cs" Inherits="ScanToSimsServer.AgentsSelectionScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="SelectionScreen.js"></script>
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            var page = { prefix: '<%= lblMode.ClientID.Replace("lblMode", "") %>', grid: 'gridOthers', selected: 'lblSelectedPeople', who: 'agent' };
        </script>
    </telerik:RadCodeBlock>
    <input type="hidden" id="lblSelectedPeople" runat="server" />
    <input type="hidden" id="lblMultipleCoversheets" runat="server" />
    <input type="hidden" id="lblMode" runat="server" />
    <h3>Agents</h3>
    <telerik:RadGrid ID="gridOthers" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true"
        AllowMultiRowSelection="true" AutoGenerateColumns="false">
        <MasterTableView ClientDataKeyNames="PersonID" NoMasterRecordsText="No agents">
            <Columns>
                <telerik:GridClientSelectColumn UniqueName="Select" />
                <telerik:GridBoundColumn DataField="SurName" HeaderText="Surname" SortExpression="[1]" />
                <telerik:GridBoundColumn DataField="ForeName" HeaderText="Forename" SortExpression="[2]" />
                <telerik:GridBoundColumn DataField="Title" HeaderText="Title" SortExpression="[3]" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <Selecting AllowRowSelect="true" />
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetAgents" />
        </ClientSettings>
    </telerik:RadGrid>
    <input type="button" id="btnSelectAll" runat="server" value="Select All" onclick="selectAll()" />
    <input type="button" id="btnClearAll" runat="server" value="Clear All" onclick="clearAll()" />
    <asp:CheckBox ID="cbMulti" runat="server" Text="Multiple cover sheets" />
    <input type="button" id="btnUploadDocs" runat="server" value="Upload Documents" onclick="openUpload()" />
    <input type="button" id="btnGenerateCoverSheets" runat="server" value="Generate Cover Sheets" onclick="openConfirm('CoverSheet')" />
    <input type="button" id="btnGenerateTickets" runat="server" value="Generate Tickets" onclick="openConfirm('Embedded')" />

    <telerik:RadWindow ID="windowConfirm" runat="server" Title="Document details" Modal="true" Width="520px" Height="420px">
        <ContentTemplate>
            <table id="docFields">
                <tr><td>Document Type:</td><td><asp:DropDownList ID="cmbDocType" runat="server" /></td></tr>
                <tr><td>Document Status:</td><td><asp:DropDownList ID="cmbDocStatus" runat="server" /></td></tr>
                <tr><td>Summary:</td><td><asp:TextBox ID="txtSummary" runat="server" /></td></tr>
                <tr><td>Notes:</td><td><asp:TextBox ID="txtNotes" runat="server" TextMode="MultiLine" /></td></tr>
                <tr id="rowStickers" runat="server"><td>Stickers:</td><td><asp:CheckBox ID="cbStickers" runat="server" /></td></tr>
                <tr id="rowSingleDoubleSided" runat="server"><td>Double sided:</td><td><asp:CheckBox ID="cbDoubleSided" runat="server" /></td></tr>
                <tr id="rowMultipleDocuments" runat="server"><td>Multiple documents per person:</td><td><asp:CheckBox ID="cbMultipleDocs" runat="server" /></td></tr>
                <tr id="rowSameToAll" runat="server"><td>Same document to all:</td><td><asp:CheckBox ID="cbSameToAll" runat="server" /></td></tr>
                <tr id="rowPrivate" runat="server" style="visibility:hidden"><td>Private:</td><td><asp:CheckBox ID="cbPrivate" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnOk" runat="server" Text="OK" OnClick="btnOk_Click" />
            <input type="button" id="Button5" runat="server" value="Cancel" onclick="$find(page.prefix + 'windowConfirm').close()" />
        </ContentTemplate>
    </telerik:RadWindow>

    <telerik:RadWindow ID="windowMultipleSheets" runat="server" Title="Multiple cover sheets" Modal="true" Width="800px" Height="450px">
        <ContentTemplate>
            <telerik:RadGrid ID="gridMultiCoverSheets" runat="server" AutoGenerateColumns="false">
                <MasterTableView>
                    <Columns>
                        <telerik:GridTemplateColumn HeaderText="Name" ClientItemTemplate="#=Name#" />
                        <telerik:GridTemplateColumn HeaderText="Document Type" ClientItemTemplate="&lt;select data-f=&quot;DocType&quot;&gt;&lt;/select&gt;" />
                        <telerik:GridTemplateColumn HeaderText="Status" ClientItemTemplate="&lt;select data-f=&quot;DocStatus&quot;&gt;&lt;/select&gt;" />
                        <telerik:GridTemplateColumn HeaderText="Summary" ClientItemTemplate="&lt;input data-f=&quot;Summary&quot; /&gt;" />
                        <telerik:GridTemplateColumn HeaderText="Notes" ClientItemTemplate="&lt;input data-f=&quot;Notes&quot; /&gt;" />
                        <telerik:GridButtonColumn CommandName="Add" Text="Add another" />
                    </Columns>
                </MasterTableView>
                <ClientSettings>
                    <ClientEvents OnDataBound="coversBound" OnCommand="coversCommand" />
                </ClientSettings>
            </telerik:RadGrid>
            <asp:Button ID="Button1" runat="server" Text="OK" OnClick="btnOkMultiple_Click" OnClientClick="return coversToHidden();" />
            <input type="button" id="Button2" runat="server" value="Cancel" onclick="$find(page.prefix + 'windowMultipleSheets').close()" />
        </ContentTemplate>
    </telerik:RadWindow>

    <telerik:RadWindow ID="windowUploadDocs" runat="server" Title="Upload documents" Modal="true" Width="520px" Height="420px">
        <ContentTemplate>
            <telerik:RadAsyncUpload ID="AsyncUpload1" runat="server" OnFileUploaded="RadAsyncUpload1_FileUploaded" PostbackTriggers="btnOkUpload" />
            <asp:Button ID="btnOkUpload" runat="server" Text="Upload" />
        </ContentTemplate>
    </telerik:RadWindow>

    <input type="button" id="hiddenBtn" runat="server" style="display:none" />
    <div id="pdfPanel" style="display:none;background:#fff;border:1px solid #888">
        <div id="popupDiv" runat="server"></div>
        <input type="button" id="btnClosePdf" value="Close" />
    </div>
    <ajaxToolkit:ModalPopupExtender ID="pdfPopup" runat="server" TargetControlID="hiddenBtn" PopupControlID="pdfPanel" CancelControlID="btnClosePdf" />
</asp:Content>
