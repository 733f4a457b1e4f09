// Stand-in for Telerik.Web.UI RadPanelBar: a list of items, each a header link that opens or closes its content
// (ContentTemplate, whose controls belong to the page). Which items are open (Expanded) is posted back and kept.
// ExpandMode="SingleExpandedItem" closes the other items when one is opened.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum PanelBarExpandMode
    {
        MultipleExpandedItems,
        SingleExpandedItem,
        FullExpandedItem
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelItem : Control
    {
        public RadPanelItem()
        {
        }

        public RadPanelItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public string Value { get; set; }

        public bool Expanded
        {
            get { return (bool?)ViewState["Expanded"] ?? false; }
            set { ViewState["Expanded"] = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single), Browsable(false)]
        public ITemplate ContentTemplate { get; set; }

        protected override void CreateChildControls()
        {
            if (ContentTemplate != null)
                ContentTemplate.InstantiateIn(this);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }
    }

    public class RadPanelItemCollection : List<RadPanelItem>
    {
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadPanelBar : WebControl, IPostBackDataHandler
    {
        private readonly RadPanelItemCollection items = new RadPanelItemCollection();

        public RadPanelBar() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadPanelItemCollection Items
        {
            get { return items; }
        }

        public PanelBarExpandMode ExpandMode { get; set; }
        public string OnClientItemExpand { get; set; }
        public string OnClientItemCollapse { get; set; }
        public string Skin { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            foreach (RadPanelItem item in items)
                Controls.Add(item);
        }

        /// <summary>
        /// The expanded flags are read without notice: this method always returns false and the
        /// stub has no ItemClick event, unlike Telerik's RadPanelBar, which raises ItemClick on the
        /// server.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
                return false;
            string[] flags = posted.Split(',');
            for (int i = 0; i < items.Count && i < flags.Length; i++)
                items[i].Expanded = flags[i] == "1";
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "panelBar", new
            {
                id = ClientID,
                count = items.Count,
                single = ExpandMode != PanelBarExpandMode.MultipleExpandedItems,
                onExpand = OnClientItemExpand,
                onCollapse = OnClientItemCollapse
            });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            RadScript.WithClass(this, "RadPanelBar", () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<string> state = new List<string>();
            for (int i = 0; i < items.Count; i++)
            {
                RadPanelItem item = items[i];
                state.Add(item.Expanded ? "1" : "0");
                writer.Write("<div class=\"rpItem\"><a href=\"#\" class=\"rpLink\" id=\"" + ClientID + "_i" + i + "\">" + HttpUtility.HtmlEncode(item.Text) + "</a>");
                writer.Write("<div class=\"rpContent\" id=\"" + ClientID + "_c" + i + "\"" + (item.Expanded ? "" : " style=\"display:none\"") + ">");
                item.RenderControl(writer);
                writer.Write("</div></div>");
            }
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "_state\" value=\"" + string.Join(",", state) + "\" />");
        }
    }
}
