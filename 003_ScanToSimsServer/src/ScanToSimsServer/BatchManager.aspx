<%@ Page Title="Batch Manager" Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" Inherits="ScanToSimsServer.BatchManager" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server">
        <script type="text/javascript">
            var editBatchID;
            function grid() { return $find('<%= gridBatches.ClientID %>'); }
            function pageMethod(name, args, done) {
                fetch('BatchManager.aspx/' + name, {
                    method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: JSON.stringify(args)
                }).then(function () { done(); });
            }
            function RowContextMenu(sender, args) {
                if (sender.get_selectedItems().length == 0) sender.selectItems([args.get_item()]);
                $find('<%= contextMenuBatches.ClientID %>').show(args.get_domEvent());
            }
            function selectedBatches() {
                var ids = grid().get_selectedItems().map(function (b) { return b.BatchID; });
                if (ids.length == 0) radalert('Please select a batch.', 300, 150, 'Batch Manager');
                return ids;
            }
            function EditBatch(mode) {
                var items = grid().get_selectedItems();
                if (selectedBatches().length == 0) return;
                editBatchID = items[0].BatchID;
                document.getElementById('<%= txtSummary.ClientID %>').value = items[0].Summary;
                document.getElementById('<%= txtNotes.ClientID %>').value = items[0].Notes;
                $find('<%= windowEditBatch.ClientID %>').show();
            }
            function SaveBatch() {
                pageMethod('UpdateBatch', {
                    batchID: editBatchID, summary: document.getElementById('<%= txtSummary.ClientID %>').value,
                    notes: document.getElementById('<%= txtNotes.ClientID %>').value
                }, function () { $find('<%= windowEditBatch.ClientID %>').close(); grid().clearSelectedItems(); grid().rebind(); });
            }
            function removeBatches(question) {
                var ids = selectedBatches();
                if (ids.length == 0) return;
                radconfirm(question, function (ok) {
                    if (ok) pageMethod('DeleteBatches', { batches: ids.join(',') }, function () { grid().clearSelectedItems(); grid().rebind(); });
                }, 300, 150, null, 'Batch Manager');
            }
            function DeleteBatches() { removeBatches('Delete the selected batches?'); }
            function MarkComplete() { removeBatches('Mark the selected batches as completed?'); }
        </script>
    </telerik:RadCodeBlock>
    <h3>Batch Manager</h3>
    <p>Right-click a batch to edit, delete or mark it as completed.</p>
    <input type="button" id="btnClearAll" runat="server" value="Clear Selection" onclick="grid().clearSelectedItems()" />
    <telerik:RadGrid ID="gridBatches" runat="server" AllowPaging="true" PageSize="20" AllowSorting="true" AllowFilteringByColumn="true"
        AllowMultiRowSelection="true" AutoGenerateColumns="false">
        <MasterTableView ClientDataKeyNames="BatchID" NoMasterRecordsText="No pending batches">
            <Columns>
                <telerik:GridClientSelectColumn UniqueName="Select" />
                <telerik:GridBoundColumn DataField="Summary" HeaderText="Summary" UniqueName="Summary" />
                <telerik:GridBoundColumn DataField="Notes" HeaderText="Notes" UniqueName="Notes" />
                <telerik:GridBoundColumn DataField="PersonType" HeaderText="Person Type" UniqueName="PersonType" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="Mode" HeaderText="Mode" UniqueName="Mode" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="BarcodeBatchID" HeaderText="Barcode Batch" UniqueName="BarcodeBatchID" SortExpression="BatchID" AllowFiltering="false" />
                <telerik:GridBoundColumn DataField="UserName" HeaderText="User" UniqueName="UserName" />
                <telerik:GridBoundColumn DataField="ActionDate" HeaderText="Date" UniqueName="ActionDate" AllowFiltering="false" />
            </Columns>
        </MasterTableView>
        <ClientSettings>
            <Selecting AllowRowSelect="true" />
            <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetBatches" />
            <ClientEvents OnRowContextMenu="RowContextMenu" />
        </ClientSettings>
    </telerik:RadGrid>
    <telerik:RadContextMenu ID="contextMenuBatches" runat="server" />
    <telerik:RadWindow ID="windowEditBatch" runat="server" Title="Edit Batch" Modal="true" Width="420px" Height="260px">
        <ContentTemplate>
            <table>
                <tr><td>Summary:</td><td><asp:TextBox ID="txtSummary" runat="server" Width="280px" /></td></tr>
                <tr><td>Notes:</td><td><asp:TextBox ID="txtNotes" runat="server" TextMode="MultiLine" Rows="4" Width="280px" /></td></tr>
            </table>
            <input type="button" id="Button1" runat="server" value="Save" onclick="SaveBatch()" />
            <input type="button" id="Button5" runat="server" value="Cancel" onclick="$find('<%= windowEditBatch.ClientID %>').close()" />
        </ContentTemplate>
    </telerik:RadWindow>
</asp:Content>
