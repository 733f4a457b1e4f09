<%@ Page Title="Staff Search" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" Inherits="ScanToSimsServer.StaffSearchScreen" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="SearchScreen.js"></script>
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            cleanTemporaryFolderOnLeave('<%= GetTemporaryFolderPath %>');
        </script>
    </telerik:RadCodeBlock>
    <h3>Staff documents</h3>
    <asp:TextBox ID="searchText" runat="server" />
    <asp:Button ID="searchButton" runat="server" Text="Search" OnClick="searchButton_Click" />
    <telerik:RadGrid ID="gridSearchResults" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AutoGenerateColumns="false"
        OnItemCreated="gridSearchResults_ItemCreated" OnItemCommand="gridSearchResults_ItemCommand" OnPageIndexChanged="gridSearchResults_PageIndexChanged"
        OnSortCommand="gridSearchResults_SortCommand" OnPageSizeChanged="gridSearchResults_PageSizeChanged">
        <MasterTableView DataKeyNames="DocumentID,StudentID,AttachmentName" NoMasterRecordsText="No documents">
            <Columns>
                <telerik:GridBoundColumn DataField="StudentName" HeaderText="Name" />
                <telerik:GridBoundColumn DataField="DocumentSummary" HeaderText="Summary" />
                <telerik:GridBoundColumn DataField="DocumentNote" HeaderText="Notes" />
                <telerik:GridBoundColumn DataField="DocumentType" HeaderText="Document Type" />
                <telerik:GridBoundColumn DataField="LastModifiedDate" HeaderText="Last Modified" DataFormatString="{0:d}" />
                <telerik:GridTemplateColumn UniqueName="templateColumn" HeaderText="Document">
                    <ItemTemplate>
                        <asp:LinkButton ID="ExtractDocBtn" runat="server" CommandName="Extract" Text="Open" />
                        <asp:HyperLink ID="OpenDocBtn" runat="server" Target="_blank" Text="Open" />
                    </ItemTemplate>
                </telerik:GridTemplateColumn>
            </Columns>
        </MasterTableView>
    </telerik:RadGrid>
</asp:Content>
