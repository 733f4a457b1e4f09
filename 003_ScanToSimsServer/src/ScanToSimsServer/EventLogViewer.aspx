<%@ Page Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" CodeBehind="EventLogViewer.aspx.cs" Inherits="ScanToSimsServer.EventLogViewer" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <h3>Event Log Viewer</h3>
    </telerik:RadCodeBlock>
    <telerik:RadGrid ID="gridEventLogs" runat="server" AllowPaging="true" PageSize="20" AutoGenerateColumns="false">
        <MasterTableView NoMasterRecordsText="No events">
            <Columns>
                <telerik:GridBoundColumn DataField="DateTime" HeaderText="Date" UniqueName="DateTime" />
                <telerik:GridBoundColumn DataField="EventID" HeaderText="Event ID" UniqueName="EventID" />
                <telerik:GridBoundColumn DataField="Description" HeaderText="Description" UniqueName="Description" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetEventLogs" />
        </ClientSettings>
    </telerik:RadGrid>
</asp:Content>
