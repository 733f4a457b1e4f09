<%@ Page Title="Audit Trail" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="JobLogs.aspx.cs" Inherits="ScanToSimsServer.JobLogs" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <h3>Audit Trail</h3>
    </telerik:RadCodeBlock>
    <telerik:RadGrid ID="gridLogs" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true" AutoGenerateColumns="false">
        <MasterTableView NoMasterRecordsText="No jobs">
            <Columns>
                <telerik:GridBoundColumn DataField="ActionDate" HeaderText="Date" UniqueName="ActionDate" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="JobStatus" HeaderText="Status" UniqueName="JobStatus" SortExpression="Status" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="PersonName" HeaderText="Name" UniqueName="PersonName" SortExpression="Name" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="PersonType" HeaderText="Person Type" UniqueName="PersonType" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="Summary" HeaderText="Summary" UniqueName="Summary" />
                <telerik:GridBoundColumn DataField="Notes" HeaderText="Notes" UniqueName="Notes" />
                <telerik:GridBoundColumn DataField="Mode" HeaderText="Mode" UniqueName="Mode" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="UserName" HeaderText="User" UniqueName="UserName" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetJobLogs" />
        </ClientSettings>
    </telerik:RadGrid>
</asp:Content>
