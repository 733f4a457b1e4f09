// Stand-in for Telerik.Web.UI RadComboBox: a drop-down list (a <select> posting the item's Value, or its Text when
// the Value is empty).
// Items come from markup, Items.Add, or DataSource/DataTextField/DataValueField + DataBind, and are kept across postbacks.
// With EnableLoadOnDemand the ItemsRequested event fills an empty list before the control is shown.
// SelectedIndexChanged is raised on the postback that changes the selection (AutoPostBack posts back on change).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadComboBoxItem : Control
    {
        public RadComboBoxItem()
        {
            Enabled = true;
        }

        public RadComboBoxItem(string text) : this(text, "")
        {
        }

        public RadComboBoxItem(string text, string value) : this()
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
        public bool Enabled { get; set; }

        // What the <select> posts for the item.
        internal string Key
        {
            get { return string.IsNullOrEmpty(Value) ? (Text ?? "") : Value; }
        }
    }

    /// <summary>
    /// A plain list. Telerik's item collection also offers lookups such as FindItemByValue and
    /// FindItemByText, which are missing here, so callers must search with Find or FindIndex.
    /// </summary>
    public class RadComboBoxItemCollection : List<RadComboBoxItem>
    {
    }

    public class RadComboBoxItemsRequestedEventArgs : EventArgs
    {
        public RadComboBoxItemsRequestedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
        public int NumberOfItems { get; set; }
        public bool EndOfItems { get; set; }
        public string Message { get; set; }
    }

    public delegate void RadComboBoxItemsRequestedEventHandler(object sender, RadComboBoxItemsRequestedEventArgs e);

    public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
    {
        public RadComboBoxSelectedIndexChangedEventArgs(string text, string oldText, string value, string oldValue)
        {
            Text = text;
            OldText = oldText;
            Value = value;
            OldValue = oldValue;
        }

        public string Text { get; private set; }
        public string OldText { get; private set; }
        public string Value { get; private set; }
        public string OldValue { get; private set; }
    }

    public delegate void RadComboBoxSelectedIndexChangedEventHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e);

    [ParseChildren(true), PersistChildren(false)]
    public class RadComboBox : DataBoundControl, IPostBackDataHandler
    {
        private readonly RadComboBoxItemCollection items = new RadComboBoxItemCollection();
        private int selectedIndex = -1;
        private string customText;
        private string pendingValue;
        private string oldText, oldValue;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadComboBoxItemCollection Items
        {
            get { return items; }
        }

        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public bool AppendDataBoundItems { get; set; }
        public bool AutoPostBack { get; set; }
        public bool EnableLoadOnDemand { get; set; }
        public string EmptyMessage { get; set; }
        public string OnClientSelectedIndexChanged { get; set; }
        /// <summary>
        /// Stored but never read in this stub, so no skin styles are applied; Telerik's control
        /// styles itself with the named skin.
        /// </summary>
        public string Skin { get; set; }

        public event RadComboBoxItemsRequestedEventHandler ItemsRequested;
        public event RadComboBoxSelectedIndexChangedEventHandler SelectedIndexChanged;

        // The first item is selected when nothing else is (unless an empty message is shown).
        public int SelectedIndex
        {
            get
            {
                if (selectedIndex >= items.Count)
                    selectedIndex = -1;
                if (selectedIndex < 0)
                {
                    int marked = items.FindIndex(i => i.Selected);
                    if (marked >= 0)
                        return marked;
                    if (items.Count > 0 && string.IsNullOrEmpty(EmptyMessage))
                        return 0;
                }
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;
                customText = null;
                for (int i = 0; i < items.Count; i++)
                    items[i].Selected = i == value;
            }
        }

        public RadComboBoxItem SelectedItem
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 ? items[i] : null;
            }
        }

        public string SelectedValue
        {
            get
            {
                RadComboBoxItem item = SelectedItem;
                return item != null ? (item.Value ?? "") : (pendingValue ?? "");
            }
            set
            {
                int i = items.FindIndex(it => it.Value == value);
                if (i >= 0 || string.IsNullOrEmpty(value))
                {
                    SelectedIndex = i;
                    pendingValue = null;
                }
                else
                {
                    pendingValue = value;
                }
            }
        }

        public string Text
        {
            get
            {
                if (customText != null)
                    return customText;
                RadComboBoxItem item = SelectedItem;
                return item != null ? (item.Text ?? "") : "";
            }
            set
            {
                int i = items.FindIndex(it => it.Text == value);
                SelectedIndex = i;
                if (i < 0)
                    customText = value;
            }
        }

        public void ClearSelection()
        {
            SelectedIndex = -1;
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            base.PerformDataBinding(data);
            if (data == null)
                return;
            if (!AppendDataBoundItems)
                items.Clear();
            // Each item gets only a text and a value from its data object. This stub raises no
            // ItemDataBound event per item, which Telerik's RadComboBox does.
            foreach (object o in data)
            {
                string text = string.IsNullOrEmpty(DataTextField) ? Convert.ToString(o) : Convert.ToString(DataBinder.GetPropertyValue(o, DataTextField));
                string value = string.IsNullOrEmpty(DataValueField) ? text : Convert.ToString(DataBinder.GetPropertyValue(o, DataValueField));
                items.Add(new RadComboBoxItem(text, value));
            }
            ApplyPending();
        }

        private void ApplyPending()
        {
            if (pendingValue != null && items.Exists(it => it.Value == pendingValue))
                SelectedValue = pendingValue;
        }

        protected override object SaveViewState()
        {
            List<string> saved = new List<string>();
            foreach (RadComboBoxItem item in items)
            {
                saved.Add(item.Text);
                saved.Add(item.Value);
            }
            return new object[] { base.SaveViewState(), saved.ToArray(), SelectedIndex, customText, pendingValue };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            base.LoadViewState(s[0]);
            string[] saved = (string[])s[1];
            items.Clear();
            for (int i = 0; i + 1 < saved.Length; i += 2)
                items.Add(new RadComboBoxItem(saved[i], saved[i + 1]));
            selectedIndex = (int)s[2];
            customText = (string)s[3];
            pendingValue = (string)s[4];
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
                return false;
            oldText = Text;
            oldValue = SelectedValue;
            SelectedIndex = items.FindIndex(it => it.Key == posted);
            return oldText != Text || oldValue != SelectedValue;
        }

        public void RaisePostDataChangedEvent()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new RadComboBoxSelectedIndexChangedEventArgs(Text, oldText, SelectedValue, oldValue));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Telerik raises ItemsRequested from a browser callback, using the typed text, when
            // the user opens the list or types. This stub raises it once on the server before
            // rendering, passing the custom text or an empty string. It never reads NumberOfItems,
            // EndOfItems or Message back from the arguments.
            if (EnableLoadOnDemand && items.Count == 0 && ItemsRequested != null)
            {
                ItemsRequested(this, new RadComboBoxItemsRequestedEventArgs(customText ?? ""));
                ApplyPending();
            }
            RadScript.Init(this, "input", new { id = ClientID, onChange = OnClientSelectedIndexChanged });
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Select; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (AutoPostBack)
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, Page.ClientScript.GetPostBackEventReference(this, ""));
            RadScript.WithClass(this, "RadComboBox", () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            if (selected < 0 && !string.IsNullOrEmpty(EmptyMessage))
                writer.Write("<option value=\"\" selected=\"selected\">" + HttpUtility.HtmlEncode(EmptyMessage) + "</option>");
            for (int i = 0; i < items.Count; i++)
            {
                RadComboBoxItem item = items[i];
                writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Key) + "\"" +
                    (i == selected ? " selected=\"selected\"" : "") + (item.Enabled ? "" : " disabled=\"disabled\"") + ">" +
                    HttpUtility.HtmlEncode(item.Text) + "</option>");
            }
        }
    }
}
