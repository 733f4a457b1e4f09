// Stand-in for Telerik.Web.UI RadGrid: a table bound on the server or in the browser.
//
// Markup (only these names are understood; events as OnItemDataBound="handler" etc.):
//   <telerik:RadGrid ID="g" runat="server" AllowPaging="true" PageSize="10" AllowSorting="true"
//       AllowFilteringByColumn="true" AllowMultiRowSelection="true" AutoGenerateColumns="false"
//       DataSourceID="SqlDataSource1" AllowAutomaticInserts="true" AllowAutomaticUpdates="true" AllowAutomaticDeletes="true">
//     <MasterTableView DataKeyNames="ID,Name" ClientDataKeyNames="ID,Name" CommandItemDisplay="Top" NoMasterRecordsText="...">
//       <Columns>
//         <telerik:GridClientSelectColumn UniqueName="Select" />
//         <telerik:GridBoundColumn DataField="Name" HeaderText="Name" UniqueName="Name" SortExpression="[1]" ReadOnly="false"
//              DataFormatString="{0:d}" Visible="true" Display="true" AllowSorting="true" AllowFiltering="true" HeaderStyle-Width="80px" />
//         <telerik:GridTemplateColumn UniqueName="t" HeaderText="" DataField="x" ClientItemTemplate="&lt;b&gt;#=Name#&lt;/b&gt;">
//              <ItemTemplate>..controls, Eval()..</ItemTemplate> <EditItemTemplate>..Bind()..</EditItemTemplate> <InsertItemTemplate/>
//         </telerik:GridTemplateColumn>
//         <telerik:GridButtonColumn CommandName="Extract" Text="Open" DataTextField="" ButtonType="LinkButton|PushButton|ImageButton" ImageUrl="" ConfirmText="" />
//         <telerik:GridEditCommandColumn EditText="Edit" UpdateText="Update" InsertText="Insert" CancelText="Cancel" />
//       </Columns>
//       <SortExpressions><telerik:GridSortExpression FieldName="ActionDate" SortOrder="Descending" /></SortExpressions>
//     </MasterTableView>
//     <ClientSettings>
//       <Selecting AllowRowSelect="true" />
//       <DataBinding Location="SupplyGridData.asmx" SelectMethod="GetStudents" />
//       <ClientEvents OnGridCreated="" OnDataBinding="" OnDataBound="" OnRowClick="" OnRowDblClick="" OnRowContextMenu=""
//                     OnRowSelected="" OnRowDeselected="" OnCommand="" />
//     </ClientSettings>
//   </telerik:RadGrid>
//
// Server binding (no SelectMethod): DataSource + DataBind() or DataSourceID. The grid sorts and pages the data itself;
// PageIndexChanged / SortCommand / PageSizeChanged are raised on the postback (pages that bind DataSource rebind there,
// DataSourceID grids rebind by themselves). Rows keep their cells, data keys and ItemCreated across postbacks.
// Selection: a checkbox per row (GridClientSelectColumn, or a hidden one when AllowRowSelect); the browser posts
// "<UniqueID>$sel" = item indexes, which give SelectedIndexes / SelectedItems. Edit/insert are in place (text boxes for
// bound columns, EditItemTemplate/InsertItemTemplate); Update/PerformInsert/Delete go to the data source when allowed.
// Filtering is done only by client-bound grids.
//
// Client binding (ClientSettings DataBinding SelectMethod set): the browser POSTs JSON to Location/SelectMethod with
// {startRowIndex, maximumRows, sortExpression:[{FieldName, SortOrder 1=ASC 2=DESC}],
//  filterExpression:[{FieldName, FieldValue, FilterFunction:"Contains", ColumnUniqueName, DataTypeName}], customParams}
// and shows result.Data (the row objects) and result.Count (rows in all pages). Sorting sends the column's
// SortExpression (default DataField); the filter row (AllowFilteringByColumn) sends DataField. Page, sort, filters,
// custom parameters and the selection are kept across postbacks (hidden field "<UniqueID>");
// SelectedIndexes.Clear() on the server empties the selection, MasterTableView.CurrentPageIndex sets the page.
//
// Client API, var g = $find('<%= grid.ClientID %>') (or RadStub.find):
//   g.get_selectedItems()   selected row objects (client binding: the service's objects, kept across pages;
//                           server binding: objects with the ClientDataKeyNames (else DataKeyNames) values)
//   g.get_selectedKeys(), g.clearSelectedItems(), g.selectItems(rows), g.selectAllOnPage(bool)
//   g.get_dataItems()       row objects of the shown page;  g.get_totalCount(), g.get_currentPageIndex(), g.get_pageSize()
//   g.set_customParams(s) / g.get_customParams();  g.rebind();  g.page(i);  g.sort(field);  g.filter(field, value)
//   g.set_dataSource(array); g.dataBind()   show rows given by the page's script (paged/sorted in the browser)
// Client events get (grid, args): args.get_item() (row object), args.getDataKeyValue(name), args.get_itemIndex(),
//   args.get_domEvent(), args.get_row() (the tr), args.get_commandName() (OnCommand: GridButtonColumn clicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridItemType
    {
        Item,
        AlternatingItem,
        Header,
        Footer,
        Pager,
        CommandItem,
        EditItem,
        EditFormItem,
        FilteringItem,
        NoRecordsItem,
        SelectedItem,
        Unknown
    }

    public enum GridSortOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }

    public enum GridCommandItemDisplay
    {
        None,
        Top,
        Bottom,
        TopAndBottom
    }

    public enum GridEditMode
    {
        InPlace,
        EditForms,
        PopUp
    }

    public enum GridButtonColumnType
    {
        LinkButton,
        PushButton,
        ImageButton
    }

    public class GridSortExpression
    {
        public string FieldName { get; set; }
        public GridSortOrder SortOrder { get; set; }

        /// <summary>As a DataView.Sort: "FieldName ASC" or "FieldName DESC".</summary>
        public override string ToString()
        {
            if (SortOrder == GridSortOrder.Ascending)
                return FieldName + " ASC";
            if (SortOrder == GridSortOrder.Descending)
                return FieldName + " DESC";
            return FieldName;
        }
    }

    public class GridSortExpressionCollection : List<GridSortExpression>
    {
    }

    public class GridFilterExpression
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FilterFunction { get; set; }
        public string ColumnUniqueName { get; set; }
        public string DataTypeName { get; set; }
    }

    public class GridIndexCollection : List<string>
    {
    }

    public class GridItemCollection : List<GridItem>
    {
    }

    public class GridDataItemCollection : List<GridDataItem>
    {
    }

    /// <summary>Data key values of the shown rows, by item index: DataKeyValues[i]["Name"].</summary>
    public class GridDataKeyArray
    {
        private readonly List<Hashtable> keys = new List<Hashtable>();

        public Hashtable this[int index]
        {
            get { return index >= 0 && index < keys.Count ? keys[index] : new Hashtable(); }
        }

        public int Count
        {
            get { return keys.Count; }
        }

        internal void Set(ArrayList values)
        {
            keys.Clear();
            if (values != null)
                foreach (Hashtable h in values)
                    keys.Add(h);
        }
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item)
        {
            Item = item;
        }

        public GridItem Item { get; private set; }
        public bool Canceled { get; set; }
    }

    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(GridItem item, object commandSource, CommandEventArgs e) : base(e)
        {
            Item = item;
            CommandSource = commandSource;
        }

        public GridItem Item { get; private set; }
        public object CommandSource { get; private set; }
        public bool Canceled { get; set; }
    }

    public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);

    public class GridPageChangedEventArgs : GridCommandEventArgs
    {
        public GridPageChangedEventArgs(object source, int newPageIndex)
            : base(null, source, new CommandEventArgs("Page", newPageIndex.ToString(CultureInfo.InvariantCulture)))
        {
            NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }

    public delegate void GridPageChangedEventHandler(object sender, GridPageChangedEventArgs e);

    public class GridPageSizeChangedEventArgs : GridCommandEventArgs
    {
        public GridPageSizeChangedEventArgs(object source, int newPageSize)
            : base(null, source, new CommandEventArgs("ChangePageSize", newPageSize.ToString(CultureInfo.InvariantCulture)))
        {
            NewPageSize = newPageSize;
        }

        public int NewPageSize { get; private set; }
    }

    public delegate void GridPageSizeChangedEventHandler(object sender, GridPageSizeChangedEventArgs e);

    public class GridSortCommandEventArgs : GridCommandEventArgs
    {
        public GridSortCommandEventArgs(object source, string sortExpression, GridSortOrder oldSortOrder, GridSortOrder newSortOrder)
            : base(null, source, new CommandEventArgs("Sort", sortExpression))
        {
            SortExpression = sortExpression;
            OldSortOrder = oldSortOrder;
            NewSortOrder = newSortOrder;
        }

        public string SortExpression { get; private set; }
        public GridSortOrder OldSortOrder { get; private set; }
        public GridSortOrder NewSortOrder { get; private set; }
    }

    public delegate void GridSortCommandEventHandler(object sender, GridSortCommandEventArgs e);

    // ---------------------------------------------------------------- columns

    public abstract class GridColumn
    {
        private string uniqueName;
        private string sortExpression;
        private TableItemStyle headerStyle;
        private TableItemStyle itemStyle;

        protected GridColumn()
        {
            Visible = true;
            Display = true;
            AllowSorting = true;
            AllowFiltering = true;
        }

        public string UniqueName
        {
            get { return uniqueName ?? DefaultUniqueName ?? ""; }
            set { uniqueName = value; }
        }

        public string HeaderText { get; set; }

        public string SortExpression
        {
            get { return sortExpression ?? Field; }
            set { sortExpression = value; }
        }

        public bool Visible { get; set; }
        public bool Display { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowFiltering { get; set; }
        public bool ReadOnly { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle HeaderStyle
        {
            get { return headerStyle ?? (headerStyle = new TableItemStyle()); }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle ItemStyle
        {
            get { return itemStyle ?? (itemStyle = new TableItemStyle()); }
        }

        internal RadGrid Owner { get; set; }

        internal bool HasItemStyle
        {
            get { return itemStyle != null && !itemStyle.IsEmpty; }
        }

        internal bool HasHeaderStyle
        {
            get { return headerStyle != null && !headerStyle.IsEmpty; }
        }

        protected virtual string DefaultUniqueName
        {
            get { return null; }
        }

        internal virtual string Field
        {
            get { return null; }
        }

        internal virtual string ClientType
        {
            get { return "bound"; }
        }

        // Builds the cell's controls (every time the row is made, also on postbacks).
        internal virtual void InitializeCell(TableCell cell, GridEditableItem item)
        {
        }

        // Puts the row's data into the cell (only when the grid is bound).
        internal virtual void FillCell(TableCell cell, GridEditableItem item, object dataItem)
        {
        }

        internal virtual void ExtractValues(TableCell cell, GridEditableItem item, IDictionary values)
        {
        }

        internal virtual Dictionary<string, object> ClientInfo()
        {
            return new Dictionary<string, object>
            {
                { "u", UniqueName }, { "t", ClientType }, { "h", HeaderText ?? "" }, { "f", Field ?? "" },
                { "s", SortExpression ?? "" }, { "sortable", AllowSorting }, { "filterable", AllowFiltering },
                { "vis", Visible }, { "disp", Display }
            };
        }

        protected string PostBackHref(GridEditableItem item, string command, string argument)
        {
            return Owner.CommandHref(command, item.ItemIndex, argument);
        }

        protected string Link(GridEditableItem item, GridButtonColumnType type, string command, string argument, string text, string imageUrl, string confirm)
        {
            string href = PostBackHref(item, command, argument);
            string onclick = string.IsNullOrEmpty(confirm) ? "" : " onclick=\"return confirm('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(confirm)) + "');\"";
            if (type == GridButtonColumnType.PushButton)
                return "<input type=\"button\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" onclick=\"" +
                    (string.IsNullOrEmpty(confirm) ? "" : "if(!confirm('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(confirm)) + "'))return;") +
                    HttpUtility.HtmlAttributeEncode(href.Substring("javascript:".Length)) + "\" />";
            string inner = type == GridButtonColumnType.ImageButton
                ? "<img src=\"" + HttpUtility.HtmlAttributeEncode(Owner.ResolveClientUrl(imageUrl ?? "")) + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" />"
                : HttpUtility.HtmlEncode(text);
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\"" + onclick + ">" + inner + "</a>";
        }

        internal static string FormatValue(object value, string format)
        {
            if (value == null || value is DBNull)
                return "&nbsp;";
            string s = string.IsNullOrEmpty(format) ? Convert.ToString(value) : string.Format(format, value);
            return s.Length == 0 ? "&nbsp;" : HttpUtility.HtmlEncode(s);
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        /// <summary>
        /// Gives null when no column has that UniqueName, the same as FindByUniqueNameSafe;
        /// Telerik's FindByUniqueName throws in that case instead.
        /// </summary>
        public GridColumn FindByUniqueName(string uniqueName)
        {
            return Find(c => c.UniqueName == uniqueName);
        }

        public GridColumn FindByUniqueNameSafe(string uniqueName)
        {
            return FindByUniqueName(uniqueName);
        }
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }
        public string DataFormatString { get; set; }

        protected override string DefaultUniqueName
        {
            get { return DataField; }
        }

        internal override string Field
        {
            get { return DataField; }
        }

        internal override Dictionary<string, object> ClientInfo()
        {
            Dictionary<string, object> info = base.ClientInfo();
            info["fmt"] = DataFormatString ?? "";
            return info;
        }

        protected virtual Control CreateEditor()
        {
            return new TextBox();
        }

        internal override void InitializeCell(TableCell cell, GridEditableItem item)
        {
            if (item.IsInEditMode && !ReadOnly)
            {
                Control editor = CreateEditor();
                editor.ID = "Edit" + item.Cells.GetCellIndex(cell);
                cell.Controls.Add(editor);
            }
        }

        internal override void FillCell(TableCell cell, GridEditableItem item, object dataItem)
        {
            object value = RadGrid.GetValue(dataItem, DataField);
            if (item.IsInEditMode && !ReadOnly)
                SetEditorValue(cell.Controls[0], value);
            else
                cell.Text = DisplayText(value);
        }

        protected virtual string DisplayText(object value)
        {
            return FormatValue(value, DataFormatString);
        }

        protected virtual void SetEditorValue(Control editor, object value)
        {
            ((TextBox)editor).Text = value == null || value is DBNull ? "" : Convert.ToString(value);
        }

        protected virtual object EditorValue(Control editor)
        {
            return ((TextBox)editor).Text;
        }

        internal override void ExtractValues(TableCell cell, GridEditableItem item, IDictionary values)
        {
            if (!ReadOnly && cell.Controls.Count > 0 && !string.IsNullOrEmpty(DataField))
                values[DataField] = EditorValue(cell.Controls[0]);
        }
    }

    public class GridTemplateColumn : GridColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem)), Browsable(false)]
        public ITemplate ItemTemplate { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem), BindingDirection.TwoWay), Browsable(false)]
        public ITemplate EditItemTemplate { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem), BindingDirection.TwoWay), Browsable(false)]
        public ITemplate InsertItemTemplate { get; set; }

        /// <summary>Used by sorting and filtering.</summary>
        public string DataField { get; set; }

        /// <summary>HTML for client-bound rows; #=Field# is replaced by the row's (encoded) value.</summary>
        public string ClientItemTemplate { get; set; }

        protected override string DefaultUniqueName
        {
            get { return DataField; }
        }

        internal override string Field
        {
            get { return DataField; }
        }

        internal override string ClientType
        {
            get { return "template"; }
        }

        private ITemplate TemplateFor(GridEditableItem item)
        {
            if (!item.IsInEditMode)
                return ItemTemplate;
            if (item.IsInsertItem && InsertItemTemplate != null)
                return InsertItemTemplate;
            return EditItemTemplate ?? ItemTemplate;
        }

        internal override void InitializeCell(TableCell cell, GridEditableItem item)
        {
            ITemplate template = TemplateFor(item);
            if (template != null)
                template.InstantiateIn(cell);
        }

        internal override void ExtractValues(TableCell cell, GridEditableItem item, IDictionary values)
        {
            IBindableTemplate template = TemplateFor(item) as IBindableTemplate;
            if (template == null || !item.IsInEditMode)
                return;
            foreach (DictionaryEntry entry in template.ExtractValues(cell))
                values[entry.Key] = entry.Value;
        }

        internal override Dictionary<string, object> ClientInfo()
        {
            Dictionary<string, object> info = base.ClientInfo();
            info["tpl"] = ClientItemTemplate ?? "";
            return info;
        }
    }

    public class GridClientSelectColumn : GridColumn
    {
        protected override string DefaultUniqueName
        {
            get { return "ClientSelectColumn"; }
        }

        internal override string ClientType
        {
            get { return "select"; }
        }
    }

    public class GridButtonColumn : GridColumn
    {
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string Text { get; set; }
        public string DataTextField { get; set; }
        public string DataTextFormatString { get; set; }
        public string ImageUrl { get; set; }
        public string ConfirmText { get; set; }
        public GridButtonColumnType ButtonType { get; set; }

        protected override string DefaultUniqueName
        {
            get { return CommandName; }
        }

        internal override string ClientType
        {
            get { return "button"; }
        }

        internal override void InitializeCell(TableCell cell, GridEditableItem item)
        {
            if (!item.IsInEditMode)
                cell.Text = Link(item, ButtonType, CommandName, CommandArgument, Text ?? "", ImageUrl, ConfirmText);
        }

        internal override void FillCell(TableCell cell, GridEditableItem item, object dataItem)
        {
            if (!item.IsInEditMode && !string.IsNullOrEmpty(DataTextField))
            {
                object value = RadGrid.GetValue(dataItem, DataTextField);
                string text = string.IsNullOrEmpty(DataTextFormatString) ? Convert.ToString(value) : string.Format(DataTextFormatString, value);
                cell.Text = Link(item, ButtonType, CommandName, CommandArgument, text, ImageUrl, ConfirmText);
            }
        }

        internal override Dictionary<string, object> ClientInfo()
        {
            Dictionary<string, object> info = base.ClientInfo();
            info["cmd"] = CommandName ?? "";
            info["text"] = Text ?? "";
            info["textField"] = DataTextField ?? "";
            return info;
        }
    }

    public class GridEditCommandColumn : GridColumn
    {
        public GridEditCommandColumn()
        {
            EditText = "Edit";
            UpdateText = "Update";
            InsertText = "Insert";
            CancelText = "Cancel";
        }

        public string EditText { get; set; }
        public string UpdateText { get; set; }
        public string InsertText { get; set; }
        public string CancelText { get; set; }
        public GridButtonColumnType ButtonType { get; set; }

        protected override string DefaultUniqueName
        {
            get { return "EditCommandColumn"; }
        }

        internal override string ClientType
        {
            get { return "edit"; }
        }

        internal override void InitializeCell(TableCell cell, GridEditableItem item)
        {
            if (!item.IsInEditMode)
                cell.Text = Link(item, ButtonType, "Edit", "", EditText, null, null);
            else
                cell.Text = Link(item, ButtonType, item.IsInsertItem ? "PerformInsert" : "Update", "", item.IsInsertItem ? InsertText : UpdateText, null, null) +
                    " " + Link(item, ButtonType, "Cancel", "", CancelText, null, null);
        }
    }

    // ---------------------------------------------------------------- items

    public class GridItem : TableRow, INamingContainer, IDataItemContainer
    {
        internal GridItem(GridTableView owner, GridItemType itemType, int itemIndex)
        {
            OwnerTableView = owner;
            ItemType = itemType;
            ItemIndex = itemIndex;
        }

        public GridTableView OwnerTableView { get; private set; }
        public GridItemType ItemType { get; private set; }
        public int ItemIndex { get; private set; }
        public object DataItem { get; set; }

        public virtual bool IsInEditMode
        {
            get { return false; }
        }

        public bool Selected
        {
            get { return OwnerTableView.OwnerGrid.SelectedIndexes.Contains(ItemIndex.ToString(CultureInfo.InvariantCulture)); }
            set
            {
                GridIndexCollection selected = OwnerTableView.OwnerGrid.SelectedIndexes;
                string key = ItemIndex.ToString(CultureInfo.InvariantCulture);
                selected.Remove(key);
                if (value)
                    selected.Add(key);
            }
        }

        public bool IsDataBound
        {
            get { return DataItem != null; }
        }

        int IDataItemContainer.DataItemIndex
        {
            get { return ItemIndex; }
        }

        int IDataItemContainer.DisplayIndex
        {
            get { return ItemIndex; }
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            CommandEventArgs command = args as CommandEventArgs;
            if (command != null && !(command is GridCommandEventArgs))
            {
                RaiseBubbleEvent(this, new GridCommandEventArgs(this, source, command));
                return true;
            }
            return false;
        }
    }

    public class GridEditableItem : GridItem
    {
        private readonly bool editMode;

        internal GridEditableItem(GridTableView owner, GridItemType itemType, int itemIndex, bool insertItem, bool editMode)
            : base(owner, itemType, itemIndex)
        {
            IsInsertItem = insertItem;
            this.editMode = editMode;
        }

        internal bool IsInsertItem { get; private set; }

        /// <summary>
        /// There is no Edit property beside this one. A row enters edit mode only through the Edit
        /// command, which sets the grid's edit index. Telerik code that sets item.Edit = true
        /// before rebinding therefore does not compile against this stub.
        /// </summary>
        public override bool IsInEditMode
        {
            get { return editMode; }
        }

        /// <summary>The cell of the column with this UniqueName.</summary>
        public TableCell this[string columnUniqueName]
        {
            get
            {
                List<GridColumn> columns = OwnerTableView.OwnerGrid.RenderColumns;
                int i = columns.FindIndex(c => c.UniqueName == columnUniqueName);
                if (i < 0)
                    throw new ArgumentException("Cannot find a column with UniqueName '" + columnUniqueName + "'");
                return Cells[i];
            }
        }

        public TableCell this[GridColumn column]
        {
            get { return this[column.UniqueName]; }
        }

        public object GetDataKeyValue(string keyName)
        {
            return OwnerTableView.DataKeyValues[ItemIndex][keyName];
        }

        /// <summary>Values of the edited row: bound columns' boxes and Bind() fields of edit templates.</summary>
        public void ExtractValues(IDictionary newValues)
        {
            List<GridColumn> columns = OwnerTableView.OwnerGrid.RenderColumns;
            for (int i = 0; i < columns.Count && i < Cells.Count; i++)
                if (IsInEditMode)
                    columns[i].ExtractValues(Cells[i], this, newValues);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (IsInsertItem)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rgEditRow rgInsertRow");
                return;
            }
            writer.AddAttribute("data-i", ItemIndex.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("data-key", OwnerTableView.OwnerGrid.ClientKeyJson(ItemIndex));
            if (string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, (ItemType == GridItemType.AlternatingItem ? "rgAltRow" : "rgRow") +
                    (IsInEditMode ? " rgEditRow" : "") + (Selected ? " rgSelectedRow" : ""));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RadGrid grid = OwnerTableView.OwnerGrid;
            List<GridColumn> columns = grid.RenderColumns;
            bool selectColumn = false;
            for (int i = 0; i < columns.Count && i < Cells.Count; i++)
            {
                GridColumn column = columns[i];
                if (!column.Visible)
                    continue;
                TableCell cell = Cells[i];
                if (!column.Display)
                    cell.Style["display"] = "none";
                if (column.HasItemStyle)
                    cell.MergeStyle(column.ItemStyle);
                if (column is GridClientSelectColumn)
                {
                    selectColumn = true;
                    writer.Write("<td>" + (IsInsertItem ? "" : SelectBox(grid)) + "</td>");
                }
                else
                {
                    cell.RenderControl(writer);
                }
            }
            if (!selectColumn && !IsInsertItem && grid.ClientSettings.Selecting.AllowRowSelect)
                writer.Write("<td style=\"display:none\">" + SelectBox(grid) + "</td>");
        }

        private string SelectBox(RadGrid grid)
        {
            return "<input type=\"checkbox\" data-sel=\"1\" name=\"" + grid.UniqueID + "$sel\" value=\"" +
                ItemIndex.ToString(CultureInfo.InvariantCulture) + "\"" + (Selected ? " checked=\"checked\"" : "") + " />";
        }
    }

    public class GridDataItem : GridEditableItem
    {
        internal GridDataItem(GridTableView owner, GridItemType itemType, int itemIndex, bool insertItem, bool editMode)
            : base(owner, itemType, itemIndex, insertItem, editMode)
        {
        }
    }

    // ---------------------------------------------------------------- settings

    [ParseChildren(true), PersistChildren(false)]
    public class GridTableView
    {
        private readonly GridColumnCollection columns = new GridColumnCollection();
        private readonly GridSortExpressionCollection sortExpressions = new GridSortExpressionCollection();
        private readonly GridDataKeyArray dataKeyValues = new GridDataKeyArray();

        internal GridTableView(RadGrid owner)
        {
            OwnerGrid = owner;
            DataKeyNames = new string[0];
            ClientDataKeyNames = new string[0];
            NoMasterRecordsText = "No records to display.";
        }

        public RadGrid OwnerGrid { get; private set; }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] DataKeyNames { get; set; }

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] ClientDataKeyNames { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridSortExpressionCollection SortExpressions
        {
            get { return sortExpressions; }
        }

        public GridDataKeyArray DataKeyValues
        {
            get
            {
                OwnerGrid.EnsureKeys();
                return dataKeyValues;
            }
        }

        internal GridDataKeyArray Keys
        {
            get { return dataKeyValues; }
        }

        public GridDataItemCollection Items
        {
            get { return OwnerGrid.Items; }
        }

        public int CurrentPageIndex
        {
            get { return OwnerGrid.CurrentPageIndex; }
            set { OwnerGrid.CurrentPageIndex = value; }
        }

        public int PageSize
        {
            get { return OwnerGrid.PageSize; }
            set { OwnerGrid.PageSize = value; }
        }

        public bool AllowPaging
        {
            get { return OwnerGrid.AllowPaging; }
            set { OwnerGrid.AllowPaging = value; }
        }

        public bool AllowSorting
        {
            get { return OwnerGrid.AllowSorting; }
            set { OwnerGrid.AllowSorting = value; }
        }

        public bool AllowFilteringByColumn
        {
            get { return OwnerGrid.AllowFilteringByColumn; }
            set { OwnerGrid.AllowFilteringByColumn = value; }
        }

        public bool AutoGenerateColumns
        {
            get { return OwnerGrid.AutoGenerateColumns; }
            set { OwnerGrid.AutoGenerateColumns = value; }
        }

        public GridCommandItemDisplay CommandItemDisplay { get; set; }
        /// <summary>
        /// Stored but never read here: rows are always edited in place. Telerik's grid defaults to
        /// EditForms and can also show a pop-up.
        /// </summary>
        public GridEditMode EditMode { get; set; }
        public string NoMasterRecordsText { get; set; }
        /// <summary>
        /// Only the master table exists in this stub (there are no DetailTables), so Name is kept
        /// but never read; in Telerik's grid it tells nested detail tables apart.
        /// </summary>
        public string Name { get; set; }

        public bool IsItemInserted
        {
            get { return OwnerGrid.InsertMode; }
            set { OwnerGrid.InsertMode = value; }
        }

        public void Rebind()
        {
            OwnerGrid.Rebind();
        }
    }

    public class GridSelectingSettings
    {
        public bool AllowRowSelect { get; set; }
    }

    public class GridDataBindingSettings
    {
        public string Location { get; set; }
        public string SelectMethod { get; set; }
    }

    public class GridClientEvents
    {
        public string OnGridCreated { get; set; }
        public string OnDataBinding { get; set; }
        public string OnDataBound { get; set; }
        public string OnRowClick { get; set; }
        public string OnRowDblClick { get; set; }
        public string OnRowContextMenu { get; set; }
        public string OnRowSelected { get; set; }
        public string OnRowDeselected { get; set; }
        public string OnCommand { get; set; }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class GridClientSettings
    {
        private readonly GridSelectingSettings selecting = new GridSelectingSettings();
        private readonly GridDataBindingSettings dataBinding = new GridDataBindingSettings();
        private readonly GridClientEvents clientEvents = new GridClientEvents();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridSelectingSettings Selecting
        {
            get { return selecting; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridDataBindingSettings DataBinding
        {
            get { return dataBinding; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridClientEvents ClientEvents
        {
            get { return clientEvents; }
        }

        /// <summary>
        /// Stored but never read here; Telerik's grid highlights the row under the mouse when this
        /// is set.
        /// </summary>
        public bool EnableRowHoverStyle { get; set; }
    }

    // ---------------------------------------------------------------- the grid

    [ParseChildren(true), PersistChildren(false)]
    public class RadGrid : CompositeDataBoundControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private readonly GridTableView masterTableView;
        private readonly GridClientSettings clientSettings = new GridClientSettings();
        private readonly GridIndexCollection selectedIndexes = new GridIndexCollection();
        private readonly GridDataItemCollection items = new GridDataItemCollection();
        private GridDataItem insertItem;
        private List<GridColumn> generatedColumns = new List<GridColumn>();
        private Dictionary<string, object> clientState;

        public RadGrid()
        {
            masterTableView = new GridTableView(this);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView
        {
            get { return masterTableView; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridClientSettings ClientSettings
        {
            get { return clientSettings; }
        }

        public GridColumnCollection Columns
        {
            get { return masterTableView.Columns; }
        }

        public bool AllowPaging
        {
            get { return (bool?)ViewState["AllowPaging"] ?? false; }
            set { ViewState["AllowPaging"] = value; }
        }

        public int PageSize
        {
            get { return (int?)ViewState["PageSize"] ?? 10; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return (int?)ViewState["CurrentPageIndex"] ?? 0; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public bool AllowSorting { get; set; }
        public bool AllowFilteringByColumn { get; set; }
        public bool AllowMultiRowSelection { get; set; }
        public bool AllowAutomaticInserts { get; set; }
        public bool AllowAutomaticUpdates { get; set; }
        public bool AllowAutomaticDeletes { get; set; }
        /// <summary>
        /// Never read: this stub renders plain HTML with class names and applies no skin, unlike
        /// Telerik's grid.
        /// </summary>
        public string Skin { get; set; }

        /// <summary>Columns made from the data's fields when no columns are declared (default true).</summary>
        public bool AutoGenerateColumns
        {
            get { return (bool?)ViewState["AutoGenerateColumns"] ?? true; }
            set { ViewState["AutoGenerateColumns"] = value; }
        }

        public GridIndexCollection SelectedIndexes
        {
            get { return selectedIndexes; }
        }

        public GridItemCollection SelectedItems
        {
            get
            {
                EnsureChildControls();
                GridItemCollection selected = new GridItemCollection();
                foreach (GridDataItem item in items)
                    if (item.Selected)
                        selected.Add(item);
                return selected;
            }
        }

        public GridDataItemCollection Items
        {
            get
            {
                EnsureChildControls();
                return items;
            }
        }

        public int PageCount
        {
            get
            {
                int total = (int?)ViewState["_rt"] ?? 0;
                return AllowPaging && PageSize > 0 ? Math.Max(1, (total + PageSize - 1) / PageSize) : 1;
            }
        }

        public event GridItemEventHandler ItemCreated;
        public event GridItemEventHandler ItemDataBound;
        public event GridCommandEventHandler ItemCommand;
        public event GridCommandEventHandler EditCommand;
        public event GridCommandEventHandler CancelCommand;
        public event GridCommandEventHandler UpdateCommand;
        public event GridCommandEventHandler InsertCommand;
        public event GridCommandEventHandler DeleteCommand;
        public event GridPageChangedEventHandler PageIndexChanged;
        public event GridPageSizeChangedEventHandler PageSizeChanged;
        public event GridSortCommandEventHandler SortCommand;

        internal bool InsertMode
        {
            get { return (bool?)ViewState["_ii"] ?? false; }
            set { ViewState["_ii"] = value; }
        }

        internal int EditIndex
        {
            get { return (int?)ViewState["_ei"] ?? -1; }
            set { ViewState["_ei"] = value; }
        }

        internal bool IsClientBound
        {
            get { return !string.IsNullOrEmpty(clientSettings.DataBinding.SelectMethod); }
        }

        internal List<GridColumn> RenderColumns
        {
            get
            {
                List<GridColumn> all = new List<GridColumn>(masterTableView.Columns);
                all.AddRange(generatedColumns);
                foreach (GridColumn c in all)
                    c.Owner = this;
                return all;
            }
        }

        internal void EnsureKeys()
        {
            if (masterTableView.Keys.Count == 0)
                masterTableView.Keys.Set((ArrayList)ViewState["_keys"]);
        }

        /// <summary>Binds again: DataSourceID grids before they are shown, others to the DataSource they were given.</summary>
        public void Rebind()
        {
            if (!string.IsNullOrEmpty(DataSourceID))
                RequiresDataBinding = true;
            else if (DataSource != null)
                DataBind();
        }

        private void RebindIfSourced()
        {
            if (!string.IsNullOrEmpty(DataSourceID))
                RequiresDataBinding = true;
        }

        internal static object GetValue(object dataItem, string field)
        {
            if (dataItem == null || string.IsNullOrEmpty(field))
                return null;
            if (field.Trim().Length > 0) // (a column may be named " ")
                field = field.Trim();
            if (field.StartsWith("[") && field.EndsWith("]"))
                field = field.Substring(1, field.Length - 2);
            return field.IndexOf('.') >= 0 ? DataBinder.Eval(dataItem, field) : DataBinder.GetPropertyValue(dataItem, field);
        }

        private static object KeyValue(object value)
        {
            if (value == null || value is DBNull)
                return null;
            if (value is string || value is DateTime || value is Guid || value is decimal || value.GetType().IsPrimitive)
                return value;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private IEnumerable<string> AllKeyNames()
        {
            return masterTableView.DataKeyNames.Concat(masterTableView.ClientDataKeyNames).Select(k => k.Trim()).Where(k => k.Length > 0).Distinct();
        }

        internal string ClientKeyJson(int itemIndex)
        {
            Hashtable keys = masterTableView.DataKeyValues[itemIndex];
            string[] names = masterTableView.ClientDataKeyNames.Length > 0 ? masterTableView.ClientDataKeyNames : masterTableView.DataKeyNames;
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (string n in names)
                values[n.Trim()] = keys[n.Trim()];
            return RadScript.Json(values);
        }

        internal string CommandHref(string command, int itemIndex, string argument)
        {
            return Page.ClientScript.GetPostBackClientHyperlink(this,
                "Cmd$" + command + "$" + itemIndex.ToString(CultureInfo.InvariantCulture) + "$" + (argument ?? ""));
        }

        // ------------------------------------------------ building rows

        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            items.Clear();
            insertItem = null;
            List<object> shown = null;
            object insertData = null;
            int count, edit;
            bool insert;
            if (dataBinding)
            {
                List<object> all = new List<object>();
                if (dataSource != null)
                    foreach (object o in dataSource)
                        all.Add(o);
                GenerateColumns(dataSource, all);
                all = Sort(all);
                int start = 0, size = all.Count;
                // All rows are read and the page is cut out of them. There is no AllowCustomPaging
                // or VirtualItemCount as on Telerik's grid, so a source cannot hand over just one
                // page plus a total count.
                if (AllowPaging && PageSize > 0)
                {
                    int pages = Math.Max(1, (all.Count + PageSize - 1) / PageSize);
                    int page = Math.Max(0, Math.Min(CurrentPageIndex, pages - 1));
                    start = page * PageSize;
                    size = Math.Min(PageSize, all.Count - start);
                }
                shown = all.GetRange(start, size);
                count = shown.Count;
                edit = EditIndex < count ? EditIndex : -1;
                insert = InsertMode;
                if (insert)
                    insertData = Placeholder(dataSource, all);
                ArrayList keys = new ArrayList();
                foreach (object o in shown)
                {
                    Hashtable h = new Hashtable();
                    foreach (string name in AllKeyNames())
                        h[name] = KeyValue(GetValue(o, name));
                    keys.Add(h);
                }
                masterTableView.Keys.Set(keys);
                selectedIndexes.Clear();
                ViewState["_keys"] = keys;
                ViewState["_rc"] = count;
                ViewState["_re"] = edit;
                ViewState["_ri"] = insert;
                ViewState["_rt"] = all.Count;
                ViewState["_rp"] = start / Math.Max(1, PageSize);
            }
            else
            {
                count = (int?)ViewState["_rc"] ?? 0;
                edit = (int?)ViewState["_re"] ?? -1;
                insert = (bool?)ViewState["_ri"] ?? false;
                EnsureKeys();
            }
            if (insert)
                insertItem = CreateItem(-1, true, true, insertData, dataBinding);
            for (int i = 0; i < count; i++)
                items.Add(CreateItem(i, false, i == edit, dataBinding ? shown[i] : null, dataBinding));
            return count;
        }

        private GridDataItem CreateItem(int index, bool insert, bool edit, object data, bool dataBinding)
        {
            GridDataItem item = new GridDataItem(masterTableView, index % 2 == 1 ? GridItemType.AlternatingItem : GridItemType.Item, index, insert, edit);
            item.ID = insert ? "ins" : "i" + index.ToString(CultureInfo.InvariantCulture);
            item.DataItem = data;
            List<GridColumn> columns = RenderColumns;
            foreach (GridColumn column in columns)
                item.Cells.Add(new TableCell());
            for (int i = 0; i < columns.Count; i++)
                columns[i].InitializeCell(item.Cells[i], item);
            // ItemCreated and ItemDataBound are raised only for data rows and the insert row.
            // Telerik's grid also raises them for header, pager, command and filtering items,
            // which this stub writes as plain HTML with no item objects.
            OnItemCreated(new GridItemEventArgs(item));
            Controls.Add(item);
            if (dataBinding)
            {
                try
                {
                    item.DataBind();
                }
                catch (HttpException)
                {
                    if (!insert)
                        throw;
                }
                for (int i = 0; i < columns.Count; i++)
                    columns[i].FillCell(item.Cells[i], item, data);
                OnItemDataBound(new GridItemEventArgs(item));
            }
            return item;
        }

        // An empty row of the data's shape for the insert row's Bind()/Eval() fields.
        private static object Placeholder(IEnumerable dataSource, List<object> all)
        {
            DataTable schema = null;
            if (dataSource is DataView)
                schema = ((DataView)dataSource).Table;
            else if (all.Count > 0 && all[0] is DataRowView)
                schema = ((DataRowView)all[0]).DataView.Table;
            if (schema != null)
            {
                DataTable t = schema.Clone();
                t.Constraints.Clear();
                foreach (DataColumn c in t.Columns)
                {
                    c.AllowDBNull = true;
                    c.ReadOnly = false;
                    c.AutoIncrement = false;
                }
                t.Rows.Add(t.NewRow());
                return t.DefaultView[0];
            }
            if (all.Count > 0 && all[0] != null && all[0].GetType().GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(all[0].GetType());
            return null;
        }

        private void GenerateColumns(IEnumerable dataSource, List<object> all)
        {
            generatedColumns = new List<GridColumn>();
            if (!AutoGenerateColumns || masterTableView.Columns.Count > 0)
            {
                ViewState["_gen"] = null;
                return;
            }
            List<string> fields = new List<string>();
            DataView view = dataSource as DataView ?? (all.Count > 0 && all[0] is DataRowView ? ((DataRowView)all[0]).DataView : null);
            if (view != null)
            {
                foreach (DataColumn c in view.Table.Columns)
                    fields.Add(c.ColumnName);
            }
            else if (all.Count > 0 && all[0] != null)
            {
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(all[0]))
                {
                    Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal) || t == typeof(Guid))
                        fields.Add(p.Name);
                }
            }
            ViewState["_gen"] = fields.ToArray();
            SetGenerated(fields.ToArray());
        }

        private void SetGenerated(string[] fields)
        {
            generatedColumns = new List<GridColumn>();
            if (fields != null)
                foreach (string f in fields)
                    generatedColumns.Add(new GridBoundColumn { DataField = f, HeaderText = f, Owner = this });
        }

        private List<object> Sort(List<object> all)
        {
            if (masterTableView.SortExpressions.Count == 0)
                return all;
            IOrderedEnumerable<object> sorted = null;
            foreach (GridSortExpression e in masterTableView.SortExpressions)
            {
                if (e.SortOrder == GridSortOrder.None || string.IsNullOrEmpty(e.FieldName))
                    continue;
                string field = e.FieldName;
                Func<object, object> key = o => GetValue(o, field);
                bool desc = e.SortOrder == GridSortOrder.Descending;
                if (sorted == null)
                    sorted = desc ? all.OrderByDescending(key, ValueComparer.Instance) : all.OrderBy(key, ValueComparer.Instance);
                else
                    sorted = desc ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance);
            }
            return sorted == null ? all : sorted.ToList();
        }

        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                bool xn = x == null || x is DBNull, yn = y == null || y is DBNull;
                if (xn || yn)
                    return xn == yn ? 0 : (xn ? -1 : 1);
                if (x.GetType() == y.GetType() && x is IComparable)
                    return ((IComparable)x).CompareTo(y);
                return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
            }
        }

        // ------------------------------------------------ state

        protected override object SaveViewState()
        {
            bool[] visible = masterTableView.Columns.Select(c => c.Visible).ToArray();
            ViewState["_cv"] = visible;
            List<string> sort = new List<string>();
            foreach (GridSortExpression e in masterTableView.SortExpressions)
            {
                sort.Add(e.FieldName);
                sort.Add(((int)e.SortOrder).ToString(CultureInfo.InvariantCulture));
            }
            ViewState["_so"] = sort.ToArray();
            return base.SaveViewState();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            bool[] visible = ViewState["_cv"] as bool[];
            if (visible != null && visible.Length == masterTableView.Columns.Count)
                for (int i = 0; i < visible.Length; i++)
                    masterTableView.Columns[i].Visible = visible[i];
            string[] sort = ViewState["_so"] as string[];
            if (sort != null)
            {
                masterTableView.SortExpressions.Clear();
                for (int i = 0; i + 1 < sort.Length; i += 2)
                    masterTableView.SortExpressions.Add(new GridSortExpression { FieldName = sort[i], SortOrder = (GridSortOrder)int.Parse(sort[i + 1], CultureInfo.InvariantCulture) });
            }
            SetGenerated(ViewState["_gen"] as string[]);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            selectedIndexes.Clear();
            if (IsClientBound)
            {
                try
                {
                    clientState = new JavaScriptSerializer().DeserializeObject(postCollection[postDataKey] ?? "") as Dictionary<string, object>;
                }
                catch (ArgumentException)
                {
                    clientState = null;
                }
                if (clientState != null)
                {
                    if (clientState.ContainsKey("p"))
                        CurrentPageIndex = Convert.ToInt32(clientState["p"], CultureInfo.InvariantCulture);
                    if (clientState.ContainsKey("ps") && Convert.ToInt32(clientState["ps"], CultureInfo.InvariantCulture) > 0)
                        PageSize = Convert.ToInt32(clientState["ps"], CultureInfo.InvariantCulture);
                    Dictionary<string, object> sel = clientState.ContainsKey("sel") ? clientState["sel"] as Dictionary<string, object> : null;
                    if (sel != null)
                        selectedIndexes.AddRange(sel.Keys);
                }
            }
            else
            {
                string[] sel = postCollection.GetValues(UniqueID + "$sel");
                if (sel != null)
                    selectedIndexes.AddRange(sel);
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        private string ClientStateJson()
        {
            Dictionary<string, object> state = clientState ?? new Dictionary<string, object>
            {
                { "so", masterTableView.SortExpressions.Where(e => e.SortOrder != GridSortOrder.None)
                        .Select(e => new Dictionary<string, object> { { "FieldName", e.FieldName }, { "SortOrder", (int)e.SortOrder } }).ToList() },
                { "fi", new object[0] },
                { "cp", "" }
            };
            state["p"] = CurrentPageIndex;
            state["ps"] = PageSize;
            Dictionary<string, object> sel = state.ContainsKey("sel") ? state["sel"] as Dictionary<string, object> : null;
            Dictionary<string, object> kept = new Dictionary<string, object>();
            if (sel != null)
                foreach (KeyValuePair<string, object> pair in sel)
                    if (selectedIndexes.Contains(pair.Key))
                        kept[pair.Key] = pair.Value;
            state["sel"] = kept;
            return RadScript.Json(state);
        }

        // ------------------------------------------------ commands

        public void RaisePostBackEvent(string eventArgument)
        {
            EnsureChildControls();
            string[] p = (eventArgument ?? "").Split(new[] { '$' }, 4);
            int n;
            switch (p[0])
            {
                case "Page":
                    if (p.Length > 1 && int.TryParse(p[1], out n))
                        GoToPage(n);
                    break;
                case "PageSize":
                    if (p.Length > 1 && int.TryParse(p[1], out n) && n > 0)
                        ChangePageSize(n);
                    break;
                case "Sort":
                    if (p.Length > 1)
                        ChangeSort(eventArgument.Substring(5));
                    break;
                case "Cmd":
                    if (p.Length > 2 && int.TryParse(p[2], out n))
                    {
                        GridItem item = n < 0 ? (GridItem)insertItem : (n < items.Count ? items[n] : null);
                        HandleCommand(new GridCommandEventArgs(item, this, new CommandEventArgs(p[1], p.Length > 3 ? p[3] : "")));
                    }
                    break;
            }
        }

        private void GoToPage(int page)
        {
            GridPageChangedEventArgs e = new GridPageChangedEventArgs(this, Math.Max(0, Math.Min(page, PageCount - 1)));
            OnItemCommand(e);
            if (e.Canceled)
                return;
            int old = CurrentPageIndex;
            CurrentPageIndex = e.NewPageIndex;
            EditIndex = -1;
            if (PageIndexChanged != null)
                PageIndexChanged(this, e);
            if (e.Canceled)
                CurrentPageIndex = old;
            else
                RebindIfSourced();
        }

        private void ChangePageSize(int size)
        {
            GridPageSizeChangedEventArgs e = new GridPageSizeChangedEventArgs(this, size);
            OnItemCommand(e);
            if (e.Canceled)
                return;
            int oldSize = PageSize, oldPage = CurrentPageIndex;
            PageSize = size;
            CurrentPageIndex = 0;
            if (PageSizeChanged != null)
                PageSizeChanged(this, e);
            if (e.Canceled)
            {
                PageSize = oldSize;
                CurrentPageIndex = oldPage;
            }
            else
            {
                RebindIfSourced();
            }
        }

        private void ChangeSort(string field)
        {
            GridSortExpressionCollection sorts = masterTableView.SortExpressions;
            GridSortExpression current = sorts.Find(s => s.FieldName == field);
            GridSortOrder oldOrder = current != null ? current.SortOrder : GridSortOrder.None;
            GridSortOrder newOrder = (GridSortOrder)(((int)oldOrder + 1) % 3);
            GridSortCommandEventArgs e = new GridSortCommandEventArgs(this, field, oldOrder, newOrder);
            OnItemCommand(e);
            if (e.Canceled)
                return;
            GridSortExpression[] old = sorts.ToArray();
            sorts.Clear();
            if (newOrder != GridSortOrder.None)
                sorts.Add(new GridSortExpression { FieldName = field, SortOrder = newOrder });
            if (SortCommand != null)
                SortCommand(this, e);
            if (e.Canceled)
            {
                sorts.Clear();
                sorts.AddRange(old);
            }
            else
            {
                RebindIfSourced();
            }
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            GridCommandEventArgs e = args as GridCommandEventArgs;
            if (e == null)
                return false;
            HandleCommand(e);
            return true;
        }

        /// <summary>
        /// Returning false makes DataSourceView rethrow the exception from a failed automatic
        /// insert, update or delete. Telerik's grid raises ItemInserted, ItemUpdated or ItemDeleted
        /// instead, whose arguments carry the exception and can mark it handled; those events are
        /// not present here.
        /// </summary>
        private static bool Handled(int affected, Exception ex)
        {
            return false;
        }

        private void HandleCommand(GridCommandEventArgs e)
        {
            OnItemCommand(e);
            if (e.Canceled)
                return;
            GridEditableItem item = e.Item as GridEditableItem;
            bool automatic = !string.IsNullOrEmpty(DataSourceID);
            // Only the command names below change the grid; any other name, such as Select or
            // Deselect, only raises ItemCommand. Telerik's grid selects or deselects the row for
            // those two and raises SelectedIndexChanged, an event this stub lacks.
            switch (e.CommandName)
            {
                case "Edit":
                    if (item == null)
                        break;
                    Raise(EditCommand, e);
                    if (e.Canceled)
                        break;
                    EditIndex = item.ItemIndex;
                    InsertMode = false;
                    RebindIfSourced();
                    break;
                case "Cancel":
                    Raise(CancelCommand, e);
                    if (e.Canceled)
                        break;
                    EditIndex = -1;
                    InsertMode = false;
                    RebindIfSourced();
                    break;
                case "Update":
                    if (item == null)
                        break;
                    Raise(UpdateCommand, e);
                    if (e.Canceled)
                        break;
                    if (automatic && AllowAutomaticUpdates)
                    {
                        OrderedDictionary values = new OrderedDictionary();
                        item.ExtractValues(values);
                        GetData().Update(Keys(item), values, null, Handled);
                    }
                    EditIndex = -1;
                    RebindIfSourced();
                    break;
                case "InitInsert":
                    InsertMode = true;
                    EditIndex = -1;
                    RebindIfSourced();
                    break;
                case "PerformInsert":
                    if (item == null)
                        break;
                    Raise(InsertCommand, e);
                    if (e.Canceled)
                        break;
                    if (automatic && AllowAutomaticInserts)
                    {
                        OrderedDictionary values = new OrderedDictionary();
                        item.ExtractValues(values);
                        GetData().Insert(values, Handled);
                    }
                    InsertMode = false;
                    RebindIfSourced();
                    break;
                case "Delete":
                    if (item == null)
                        break;
                    Raise(DeleteCommand, e);
                    if (e.Canceled)
                        break;
                    if (automatic && AllowAutomaticDeletes)
                        GetData().Delete(Keys(item), null, Handled);
                    EditIndex = -1;
                    RebindIfSourced();
                    break;
                case "RebindGrid":
                    Rebind();
                    break;
            }
        }

        private OrderedDictionary Keys(GridEditableItem item)
        {
            OrderedDictionary keys = new OrderedDictionary();
            Hashtable values = masterTableView.DataKeyValues[item.ItemIndex];
            foreach (string name in masterTableView.DataKeyNames)
                keys[name.Trim()] = values[name.Trim()];
            return keys;
        }

        private void Raise(GridCommandEventHandler handler, GridCommandEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnItemCommand(GridCommandEventArgs e)
        {
            Raise(ItemCommand, e);
        }

        protected virtual void OnItemCreated(GridItemEventArgs e)
        {
            if (ItemCreated != null)
                ItemCreated(this, e);
        }

        protected virtual void OnItemDataBound(GridItemEventArgs e)
        {
            if (ItemDataBound != null)
                ItemDataBound(this, e);
        }

        // ------------------------------------------------ rendering

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, "");
            GridClientEvents ev = clientSettings.ClientEvents;
            string[] keys = masterTableView.ClientDataKeyNames.Length > 0 ? masterTableView.ClientDataKeyNames : masterTableView.DataKeyNames;
            RadScript.Init(this, "grid", new Dictionary<string, object>
            {
                { "id", ClientID },
                { "uid", UniqueID },
                { "remote", IsClientBound },
                { "location", IsClientBound ? ResolveClientUrl(clientSettings.DataBinding.Location ?? "") : "" },
                { "method", clientSettings.DataBinding.SelectMethod ?? "" },
                { "pageSize", PageSize },
                { "paging", AllowPaging },
                { "sorting", AllowSorting },
                { "filtering", AllowFilteringByColumn },
                { "multi", AllowMultiRowSelection },
                { "rowSelect", clientSettings.Selecting.AllowRowSelect },
                { "keys", keys.Select(k => k.Trim()).ToArray() },
                { "noRecords", masterTableView.NoMasterRecordsText ?? "" },
                { "columns", RenderColumns.Select(c => c.ClientInfo()).ToList() },
                { "events", new Dictionary<string, string>
                    {
                        { "OnGridCreated", ev.OnGridCreated }, { "OnDataBinding", ev.OnDataBinding }, { "OnDataBound", ev.OnDataBound },
                        { "OnRowClick", ev.OnRowClick }, { "OnRowDblClick", ev.OnRowDblClick }, { "OnRowContextMenu", ev.OnRowContextMenu },
                        { "OnRowSelected", ev.OnRowSelected }, { "OnRowDeselected", ev.OnRowDeselected }, { "OnCommand", ev.OnCommand }
                    }
                }
            });
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            RadScript.WithClass(this, "RadGrid", () => base.AddAttributesToRender(writer));
        }

        private string PostBack(string argument)
        {
            return Page.ClientScript.GetPostBackClientHyperlink(this, argument);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string state = IsClientBound ? ClientStateJson() : "";
            if (IsClientBound)
            {
                writer.Write("<table id=\"" + ClientID + "_t\" class=\"rgMasterTable\"></table>");
            }
            else
            {
                List<GridColumn> columns = RenderColumns;
                int visible = columns.Count(c => c.Visible);
                if (masterTableView.CommandItemDisplay == GridCommandItemDisplay.Top || masterTableView.CommandItemDisplay == GridCommandItemDisplay.TopAndBottom)
                    RenderCommandItem(writer);
                writer.Write("<table id=\"" + ClientID + "_t\" class=\"rgMasterTable\"><thead><tr>");
                foreach (GridColumn c in columns)
                {
                    if (!c.Visible)
                        continue;
                    string style = (c.Display ? "" : "display:none;") + (c.HasHeaderStyle ? HeaderStyleText(c.HeaderStyle) : "");
                    writer.Write("<th class=\"rgHeader\"" + (style.Length > 0 ? " style=\"" + HttpUtility.HtmlAttributeEncode(style) + "\"" : "") + ">");
                    if (c is GridClientSelectColumn)
                    {
                        if (AllowMultiRowSelection)
                            writer.Write("<input type=\"checkbox\" data-act=\"selall\" />");
                    }
                    else if (AllowSorting && c.AllowSorting && !string.IsNullOrEmpty(c.SortExpression))
                    {
                        GridSortExpression s = masterTableView.SortExpressions.Find(x => x.FieldName == c.SortExpression);
                        writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(PostBack("Sort$" + c.SortExpression)) + "\">" + HttpUtility.HtmlEncode(c.HeaderText ?? "") + "</a>" +
                            (s == null ? "" : s.SortOrder == GridSortOrder.Ascending ? " &#9650;" : s.SortOrder == GridSortOrder.Descending ? " &#9660;" : ""));
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(c.HeaderText ?? ""));
                    }
                    writer.Write("</th>");
                }
                writer.Write("</tr></thead><tbody>");
                if (insertItem != null)
                    insertItem.RenderControl(writer);
                foreach (GridDataItem item in items)
                    item.RenderControl(writer);
                if (items.Count == 0 && insertItem == null)
                    writer.Write("<tr class=\"rgNoRecords\"><td colspan=\"" + visible + "\">" + HttpUtility.HtmlEncode(masterTableView.NoMasterRecordsText ?? "") + "</td></tr>");
                writer.Write("</tbody>");
                if (AllowPaging)
                    RenderPager(writer, visible);
                writer.Write("</table>");
                if (masterTableView.CommandItemDisplay == GridCommandItemDisplay.Bottom || masterTableView.CommandItemDisplay == GridCommandItemDisplay.TopAndBottom)
                    RenderCommandItem(writer);
            }
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "_state\" value=\"" + HttpUtility.HtmlAttributeEncode(state) + "\" />");
        }

        /// <summary>
        /// Only Width and HorizontalAlign of a column's HeaderStyle reach the header cell.
        /// CssClass, colors, fonts and other settings are dropped here, while Telerik's grid
        /// applies the whole style.
        /// </summary>
        private static string HeaderStyleText(TableItemStyle style)
        {
            string s = "";
            if (!style.Width.IsEmpty)
                s += "width:" + style.Width + ";";
            if (style.HorizontalAlign != HorizontalAlign.NotSet)
                s += "text-align:" + style.HorizontalAlign.ToString().ToLowerInvariant() + ";";
            return s;
        }

        private void RenderCommandItem(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"rgCommandRow\"><a href=\"" + HttpUtility.HtmlAttributeEncode(CommandHref("InitInsert", 0, "")) + "\">Add new record</a> " +
                "<a href=\"" + HttpUtility.HtmlAttributeEncode(CommandHref("RebindGrid", 0, "")) + "\">Refresh</a></div>");
        }

        private void RenderPager(HtmlTextWriter writer, int colspan)
        {
            int pages = PageCount, current = (int?)ViewState["_rp"] ?? 0, total = (int?)ViewState["_rt"] ?? 0;
            Func<int, string, string> link = (i, text) => i == current || i < 0 || i >= pages
                ? "<span>" + text + "</span> "
                : "<a href=\"" + HttpUtility.HtmlAttributeEncode(PostBack("Page$" + i)) + "\">" + text + "</a> ";
            writer.Write("<tfoot><tr class=\"rgPager\"><td colspan=\"" + colspan + "\">");
            writer.Write(link(0, "&laquo;") + link(current - 1, "&lsaquo;"));
            for (int i = Math.Max(0, current - 5); i < Math.Min(pages, current + 5); i++)
                writer.Write(i == current ? "<b>" + (i + 1) + "</b> " : link(i, (i + 1).ToString(CultureInfo.InvariantCulture)));
            writer.Write(link(current + 1, "&rsaquo;") + link(pages - 1, "&raquo;"));
            writer.Write(" Page size: <select onchange=\"" + HttpUtility.HtmlAttributeEncode("__doPostBack('" + UniqueID + "','PageSize$'+this.value)") + "\">");
            List<int> sizes = new List<int> { 10, 20, 50, 100 };
            if (!sizes.Contains(PageSize))
                sizes.Add(PageSize);
            foreach (int s in sizes)
                writer.Write("<option" + (s == PageSize ? " selected=\"selected\"" : "") + ">" + s + "</option>");
            writer.Write("</select> " + total + " items in " + pages + " pages</td></tr></tfoot>");
        }
    }
}
