<%@ Page Title="Applications" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="PreAdmissionSelectionScreen.aspx.cs" Inherits="ScanToSimsServer.PreAdmissionSelectionScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="SelectionScreen.js"></script>
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            var page = { prefix: '<%= lblMode.ClientID.Replace("lblMode", "") %>', grid: 'gridStudents', selected: 'lblSelectedStudents', who: 'application' };
            function appFilter() { setFilter([el('cbStatus').value, el('cbIntakeGroup').value, el('cbAdmissionGroup').value, el('cbTier').value, el('cbHouse').value].join(';')); }
        </script>
    </telerik:RadCodeBlock>
    <input type="hidden" id="lblSelectedStudents" runat="server" />
    <input type="hidden" id="lblMultipleCoversheets" runat="server" />
    <input type="hidden" id="lblMode" runat="server" />
    <h3>Applications</h3>
    <telerik:RadPanelBar ID="RadPanelBar2" runat="server" ExpandMode="MultipleExpandedItems">
        <Items>
            <telerik:RadPanelItem Text="Filters" Expanded="true">
                <ContentTemplate>
                    Intake: <select id="cbIntakeGroup" runat="server" onchange="appFilter()"></select>
                    Admission: <select id="cbAdmissionGroup" runat="server" onchange="appFilter()"></select>
                    Tier: <select id="cbTier" runat="server" onchange="appFilter()"></select>
                    House: <select id="cbHouse" runat="server" onchange="appFilter()"></select>
                    Status: <select id="cbStatus" runat="server" onchange="appFilter()"></select>
                </ContentTemplate>
            </telerik:RadPanelItem>
            <telerik:RadPanelItem Text="Advanced Filters">
                <ContentTemplate>
                    <telerik:RadAjaxLoadingPanel ID="LoadingPanel1" runat="server" />
                    <telerik:RadAjaxPanel ID="RadAjaxPanel1" runat="server" LoadingPanelID="LoadingPanel1">
                        <asp:Panel ID="Panel1" runat="server">
                            <asp:DropDownList ID="ddlField1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlField1_SelectedIndexChanged">
                                <asp:ListItem Text="Select Field" Value="" />
                            </asp:DropDownList>
                            <asp:DropDownList ID="ddlField1Equals" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlField1Equals_SelectedIndexChanged" Visible="false" />
                            <asp:DropDownList ID="ddlField1Values" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlField1Values_SelectedIndexChanged" Visible="false" />
                            <asp:TextBox ID="tbField1Value" runat="server" Visible="false" />
                            <telerik:RadDatePicker ID="dpField1StartDate" runat="server" Visible="false" />
                            <telerik:RadDatePicker ID="dpField1EndDate" runat="server" AutoPostBack="true" OnSelectedDateChanged="dpField1EndDate_SelectedDateChanged" Visible="false" />
                            <asp:DropDownList ID="ddlField1AndOr" runat="server" Visible="false">
                                <asp:ListItem>And</asp:ListItem>
                                <asp:ListItem>Or</asp:ListItem>
                            </asp:DropDownList>
                            <br />
                            <asp:DropDownList ID="ddlField2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlField2_SelectedIndexChanged" Visible="false">
                                <asp:ListItem Text="Select Field" Value="" />
                            </asp:DropDownList>
                            <asp:DropDownList ID="ddlField2Equals" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlField2Equals_SelectedIndexChanged" Visible="false" />
                            <asp:DropDownList ID="ddlField2Values" runat="server" OnSelectedIndexChanged="ddlField2Values_SelectedIndexChanged" Visible="false" />
                            <asp:TextBox ID="tbField2Value" runat="server" Visible="false" />
                            <telerik:RadDatePicker ID="dpField2StartDate" runat="server" Visible="false" />
                            <telerik:RadDatePicker ID="dpField2EndDate" runat="server" Visible="false" />
                            <br />
                            <asp:Button ID="btnApplyFilters" runat="server" Text="Apply Filters" OnClick="btnApplyFilters_Click" />
                            <asp:Button ID="btnClearFilters" runat="server" Text="Clear Filters" OnClick="btnClearFilters_Click" />
                        </asp:Panel>
                    </telerik:RadAjaxPanel>
                </ContentTemplate>
            </telerik:RadPanelItem>
        </Items>
    </telerik:RadPanelBar>
    <telerik:RadGrid ID="gridStudents" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true"
        AllowMultiRowSelection="true" AutoGenerateColumns="false">
        <MasterTableView ClientDataKeyNames="StudentID" NoMasterRecordsText="No applications">
            <Columns>
                <telerik:GridClientSelectColumn UniqueName="Select" />
                <telerik:GridBoundColumn DataField="FullName" HeaderText="Name" SortExpression="[1]" />
                <telerik:GridBoundColumn DataField="IntakeGroup" HeaderText="Intake Group" SortExpression="[3]" />
                <telerik:GridBoundColumn DataField="AdmissionGroup" HeaderText="Admission Group" SortExpression="[4]" />
                <telerik:GridBoundColumn DataField="DoB" HeaderText="Date of Birth" SortExpression="[5]" />
                <telerik:GridBoundColumn DataField="HouseGroup" HeaderText="House" SortExpression="[6]" />
                <telerik:GridBoundColumn DataField="ApplicationStatus" HeaderText="Status" SortExpression="[7]" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <Selecting AllowRowSelect="true" />
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetPreAdmissionStudents" />
        </ClientSettings>
    </telerik:RadGrid>
    <input type="button" id="btnSelectAll" runat="server" value="Select All" onclick="selectAll()" />
    <input type="button" id="btnClearAll" runat="server" value="Clear All" onclick="clearAll()" />
    <asp:CheckBox ID="cbMulti" runat="server" Text="Multiple cover sheets" />
    <input type="button" id="btnUploadDocs" runat="server" value="Upload Documents" onclick="openUpload()" />
    <input type="button" id="Button3" runat="server" value="Mail Merge" onclick="openConfirm('MailMerge')" />
    <input type="button" id="btnGenerateCoverSheets" runat="server" value="Generate Cover Sheets" onclick="openConfirm('CoverSheet')" />
    <input type="button" id="btnGenerateTickets" runat="server" value="Generate Tickets" onclick="openConfirm('Embedded')" />

    <telerik:RadWindow ID="loadingWindow" runat="server" Modal="true" Width="300px" Height="120px">
        <ContentTemplate>
            <div id="divWindow" runat="server">
                <telerik:RadAjaxLoadingPanel ID="loadingPanel" runat="server" />
                <asp:Label ID="Label33" runat="server" Text="Please wait..." />
            </div>
        </ContentTemplate>
    </telerik:RadWindow>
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

    <telerik:RadWindow ID="windowInstructions" runat="server" Title="Mail merge" Modal="true" Width="450px" Height="200px">
        <ContentTemplate>
            <div id="div1" runat="server"></div>
            <p>The code is on the clipboard: put it in the mail merge document in the barcode font.</p>
            <telerik:RadButton ID="btnDownloadFont" runat="server" Text="Download barcode font" AutoPostBack="false" />
        </ContentTemplate>
    </telerik:RadWindow>
    <input type="button" id="hiddenBtn" runat="server" style="display:none" />
    <div id="pdfPanel" style="display:none;background:#fff;border:1px solid #888">
        <div id="popupDiv" runat="server"></div>
        <input type="button" id="btnClosePdf" value="Close" />
    </div>
    <ajaxToolkit:ModalPopupExtender ID="pdfPopup" runat="server" TargetControlID="hiddenBtn" PopupControlID="pdfPanel" CancelControlID="btnClosePdf" />
</asp:Content>
