<%@ Page Title="Students Search" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" Inherits="ScanToSimsServer.StudentsSearchScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="SearchScreen.js"></script>
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            cleanTemporaryFolderOnLeave('<%= GetTemporaryFolderPath %>');
            function deleteSelected() {
                radconfirm('Delete the selected documents?', function (ok) { if (ok) document.getElementById('<%= btnDelete2.ClientID %>').click(); }, 300, 150, null, 'Delete');
            }
            // the advanced filters' fields are read from the plug-in when their panel is first opened
            function advancedExpand(bar, args) { if (document.getElementById('<%= ddlField1.ClientID %>').options.length < 2) document.getElementById('<%= hdnbtnRelaodFilters.ClientID %>').click(); }
        </script>
    </telerik:RadCodeBlock>
    <h3>Students documents</h3>
    <telerik:RadPanelBar ID="radPanelBarFilters" runat="server" ExpandMode="SingleExpandedItem">
        <Items>
            <telerik:RadPanelItem Text="Students" Expanded="true">
                <ContentTemplate>
                    Year: <select id="cbYearGroup" runat="server"></select>
                    Registration: <select id="cbRegGroup" runat="server"></select>
                    House: <select id="cbHouse" runat="server"></select>
                    Status: <select id="cbStatus" runat="server"></select>
                </ContentTemplate>
            </telerik:RadPanelItem>
            <telerik:RadPanelItem Text="Applications">
                <ContentTemplate>
                    Intake group: <select id="cbIntakeGroup" runat="server"></select>
                    Admission group: <select id="cbAdmissionGroup" runat="server"></select>
                    Tier: <select id="cbTier" runat="server"></select>
                    House: <select id="cbApplicationHouse" runat="server"></select>
                    Status: <select id="cbApplicationStatus" runat="server"></select>
                </ContentTemplate>
            </telerik:RadPanelItem>
        </Items>
    </telerik:RadPanelBar>
    <telerik:RadPanelBar ID="RadPanelBar1" runat="server" OnClientItemExpand="advancedExpand">
        <Items>
            <telerik:RadPanelItem Text="Advanced Filters">
                <ContentTemplate>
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
                            <asp:Button ID="btnRelaodFilters" runat="server" Text="Reload Filters" OnClick="btnRelaodFilters_Click" />
                            <asp:Button ID="hdnbtnRelaodFilters" runat="server" OnClick="hdnbtnRelaodFilters_Click" style="display:none" />
                        </asp:Panel>
                    </telerik:RadAjaxPanel>
                </ContentTemplate>
            </telerik:RadPanelItem>
        </Items>
    </telerik:RadPanelBar>
    <table>
        <tr><td>Search text:</td><td><asp:TextBox ID="searchText" runat="server" /></td></tr>
        <tr><td>Last modified:</td><td><telerik:RadComboBox ID="cmbTimeRange" runat="server" />
            <telerik:RadDatePicker ID="modifiedDateFrom" runat="server" /> to <telerik:RadDatePicker ID="modifiedDateTo" runat="server" /></td></tr>
        <tr><td>Document type:</td><td><telerik:RadComboBox ID="cmbDocType" runat="server" /></td></tr>
    </table>
    <asp:Button ID="searchButton" runat="server" Text="Search" OnClick="searchButton_Click" />
    <telerik:RadAjaxLoadingPanel ID="LoadingPanel1" runat="server" />
    <telerik:RadAjaxPanel ID="RadAjaxPanel2" runat="server" LoadingPanelID="LoadingPanel1">
        <telerik:RadGrid ID="gridSearchResults" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowMultiRowSelection="true"
            AutoGenerateColumns="false" OnItemCreated="gridSearchResults_ItemCreated" OnItemCommand="gridSearchResults_ItemCommand"
            OnPageIndexChanged="gridSearchResults_PageIndexChanged" OnSortCommand="gridSearchResults_SortCommand" OnPageSizeChanged="gridSearchResults_PageSizeChanged">
            <MasterTableView DataKeyNames="DocumentID,StudentID,ApplicationID,DocumentPersonType,AttachmentName,LastModifiedDate,DocumentType,DocumentStatus,DocumentNote,StudentName,DocumentSummary"
                NoMasterRecordsText="No documents">
                <Columns>
                    <telerik:GridBoundColumn DataField="StudentName" HeaderText="Name" />
                    <telerik:GridBoundColumn DataField="DocumentSummary" HeaderText="Summary" />
                    <telerik:GridBoundColumn DataField="DocumentNote" HeaderText="Notes" />
                    <telerik:GridBoundColumn DataField="DocumentType" HeaderText="Document Type" />
                    <telerik:GridBoundColumn DataField="DocumentStatus" HeaderText="Status" />
                    <telerik:GridBoundColumn DataField="LastModifiedDate" HeaderText="Last Modified" DataFormatString="{0:d}" />
                    <telerik:GridClientSelectColumn UniqueName="Select" />
                    <telerik:GridTemplateColumn UniqueName="templateColumn" HeaderText="Document">
                        <ItemTemplate>
                            <asp:LinkButton ID="ExtractDocBtn" runat="server" CommandName="Extract" Text="Open" />
                            <asp:HyperLink ID="OpenDocBtn" runat="server" Target="_blank" Text="Open" />
                        </ItemTemplate>
                    </telerik:GridTemplateColumn>
                </Columns>
            </MasterTableView>
            <ClientSettings>
                <Selecting AllowRowSelect="true" />
            </ClientSettings>
        </telerik:RadGrid>
        <asp:Button ID="btnExport" runat="server" Text="Export Selected" OnClick="btnExport_Click" />
        <input type="button" id="btnDelete" runat="server" value="Delete Selected" onclick="deleteSelected()" />
        <asp:Button ID="btnDelete2" runat="server" Text="Delete" OnClick="btnDelete_Click" style="display:none" />
    </telerik:RadAjaxPanel>
</asp:Content>
