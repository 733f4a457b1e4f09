<%@ Page Title="Action Log" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="DeleteActionLog.aspx.cs" Inherits="ScanToSimsServer.DeleteActionLog" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <h3>Action Log</h3>
    </telerik:RadCodeBlock>
    <telerik:RadGrid ID="gridLogs" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true" AutoGenerateColumns="false">
        <MasterTableView NoMasterRecordsText="No deleted documents">
            <Columns>
                <telerik:GridBoundColumn DataField="ActionDate" HeaderText="Date" UniqueName="ActionDate" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="Action" HeaderText="Action" UniqueName="Action" AllowSorting="false" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="PersonName" HeaderText="Name" UniqueName="PersonName" />
                <telerik:GridBoundColumn DataField="PersonTypeDescription" HeaderText="Person Type" UniqueName="PersonTypeDescription" SortExpression="PersonType" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="DocumentName" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Summary" HeaderText="Summary" UniqueName="Summary" />
                <telerik:GridBoundColumn DataField="Notes" HeaderText="Notes" UniqueName="Notes" />
                <telerik:GridBoundColumn DataField="UserName" HeaderText="User" UniqueName="UserName" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetDeleteActionLog" />
        </ClientSettings>
    </telerik:RadGrid>
    <h3>Search History</h3>
    <telerik:RadGrid ID="gridSearchHistory" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true" AutoGenerateColumns="false">
        <MasterTableView NoMasterRecordsText="No searches">
            <Columns>
                <telerik:GridBoundColumn DataField="ActionDate" HeaderText="Date" UniqueName="ActionDate" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="SearchText" HeaderText="Search Text" UniqueName="SearchText" />
                <telerik:GridBoundColumn DataField="PersonTypeDescription" HeaderText="Person Type" UniqueName="PersonTypeDescription" SortExpression="PersonType" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="UserName" HeaderText="User" UniqueName="UserName" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetSearchHistory" />
        </ClientSettings>
    </telerik:RadGrid>
</asp:Content>
