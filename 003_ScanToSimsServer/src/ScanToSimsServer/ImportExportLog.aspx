<%@ Page Title="Import / Export Log" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="ImportExportLog.aspx.cs" Inherits="ScanToSimsServer.ImportExportLog" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <h3>Import / Export Log</h3>
    </telerik:RadCodeBlock>
    <telerik:RadGrid ID="gridLogs" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true" AutoGenerateColumns="false">
        <MasterTableView NoMasterRecordsText="No imports or exports">
            <Columns>
                <telerik:GridBoundColumn DataField="ProcessDate" HeaderText="Date" UniqueName="ProcessDate" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="TypeDescription" HeaderText="Type" UniqueName="TypeDescription" SortExpression="Type" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="PersonName" HeaderText="Name" UniqueName="PersonName" />
                <telerik:GridBoundColumn DataField="DocumentName" HeaderText="Document" UniqueName="DocumentName" />
                <telerik:GridBoundColumn DataField="Result" HeaderText="Result" UniqueName="Result" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="UserName" HeaderText="User" UniqueName="UserName" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetImportExportLog" />
        </ClientSettings>
    </telerik:RadGrid>
</asp:Content>
