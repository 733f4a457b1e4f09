// Stand-in for Telerik.Web.UI RadMenu, RadContextMenu and RadMenuItem: a list of links
// (NavigateUrl, ImageUrl, Text, the item's Attributes such as onclick). The items are kept across postbacks.
// RadContextMenu is hidden until $find(id).show(domEvent) / showAt(x, y), or a right click on one of its Targets.
using System.Collections.Generic;
using System.ComponentModel;
using AttributeCollection = System.Web.UI.AttributeCollection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadMenuItem
    {
        private readonly AttributeCollection attributes = new AttributeCollection(new StateBag(true));
        private readonly RadMenuItemCollection items = new RadMenuItemCollection();

        public RadMenuItem()
        {
            PostBack = true;
        }

        public RadMenuItem(string text) : this()
        {
            Text = text;
        }

        public RadMenuItem(string text, string navigateUrl) : this(text)
        {
            NavigateUrl = navigateUrl;
        }

        public string Text { get; set; }
        public string Value { get; set; }
        public string NavigateUrl { get; set; }
        public string ImageUrl { get; set; }
        public string Target { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// PostBack is only kept with the item's state: no item renders a postback link and this
        /// stub has no ItemClick event, unlike Telerik's RadMenu, which posts back and raises
        /// ItemClick for such items.
        /// </summary>
        public bool PostBack { get; set; }

        public AttributeCollection Attributes
        {
            get { return attributes; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadMenuItemCollection Items
        {
            get { return items; }
        }

        internal object Save()
        {
            List<string> attrs = new List<string>();
            foreach (string key in attributes.Keys)
            {
                attrs.Add(key);
                attrs.Add(attributes[key]);
            }
            List<object> children = new List<object>();
            foreach (RadMenuItem child in items)
                children.Add(child.Save());
            return new object[] { Text, Value, NavigateUrl, ImageUrl, Target, ToolTip, PostBack, attrs.ToArray(), children.ToArray() };
        }

        internal static RadMenuItem Load(object state)
        {
            object[] s = (object[])state;
            RadMenuItem item = new RadMenuItem((string)s[0])
            {
                Value = (string)s[1],
                NavigateUrl = (string)s[2],
                ImageUrl = (string)s[3],
                Target = (string)s[4],
                ToolTip = (string)s[5],
                PostBack = (bool)s[6]
            };
            string[] attrs = (string[])s[7];
            for (int i = 0; i + 1 < attrs.Length; i += 2)
                item.attributes[attrs[i]] = attrs[i + 1];
            foreach (object child in (object[])s[8])
                item.items.Add(Load(child));
            return item;
        }
    }

    public class RadMenuItemCollection : List<RadMenuItem>
    {
    }

    [ParseChildren(true), PersistChildren(false)]
    public class RadMenu : WebControl
    {
        private readonly RadMenuItemCollection items = new RadMenuItemCollection();

        public RadMenu() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadMenuItemCollection Items
        {
            get { return items; }
        }

        public string Skin { get; set; }
        /// <summary>
        /// Flow is a string here, and only the exact text "Vertical" gives a vertical root group;
        /// in Telerik it is an ItemFlow enum.
        /// </summary>
        public string Flow { get; set; }

        protected virtual string ClassName
        {
            get { return "RadMenu"; }
        }

        protected override object SaveViewState()
        {
            List<object> saved = new List<object>();
            foreach (RadMenuItem item in items)
                saved.Add(item.Save());
            return new object[] { base.SaveViewState(), saved.ToArray() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            base.LoadViewState(s[0]);
            items.Clear();
            foreach (object item in (object[])s[1])
                items.Add(RadMenuItem.Load(item));
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "menu", ClientOptions());
        }

        internal virtual object ClientOptions()
        {
            return new { id = ClientID, context = false };
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            RadScript.WithClass(this, ClassName, () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderItems(writer, items, "rmRootGroup" + (Flow == "Vertical" ? " rmVertical" : " rmHorizontal"));
        }

        private void RenderItems(HtmlTextWriter writer, RadMenuItemCollection list, string cls)
        {
            writer.Write("<ul class=\"" + cls + "\">");
            foreach (RadMenuItem item in list)
            {
                writer.Write("<li class=\"rmItem\">");
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rmLink");
                writer.AddAttribute(HtmlTextWriterAttribute.Href, string.IsNullOrEmpty(item.NavigateUrl) ? "javascript:void(0)" : ResolveClientUrl(item.NavigateUrl));
                if (!string.IsNullOrEmpty(item.Target))
                    writer.AddAttribute(HtmlTextWriterAttribute.Target, item.Target);
                if (!string.IsNullOrEmpty(item.ToolTip))
                    writer.AddAttribute(HtmlTextWriterAttribute.Title, item.ToolTip);
                if (!string.IsNullOrEmpty(item.Value))
                    writer.AddAttribute("data-value", item.Value);
                foreach (string key in item.Attributes.Keys)
                    writer.AddAttribute(key, item.Attributes[key]);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                if (!string.IsNullOrEmpty(item.ImageUrl))
                    writer.Write("<img class=\"rmLeftImage\" alt=\"\" src=\"" + HttpUtility.HtmlAttributeEncode(ResolveClientUrl(item.ImageUrl)) + "\" />");
                writer.Write("<span class=\"rmText\">" + HttpUtility.HtmlEncode(item.Text) + "</span>");
                writer.RenderEndTag();
                if (item.Items.Count > 0)
                    RenderItems(writer, item.Items, "rmGroup");
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }

    public class ContextMenuControlTarget
    {
        public string ControlID { get; set; }
    }

    public class ContextMenuTargetCollection : List<ContextMenuControlTarget>
    {
    }

    public class RadContextMenu : RadMenu
    {
        private readonly ContextMenuTargetCollection targets = new ContextMenuTargetCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContextMenuTargetCollection Targets
        {
            get { return targets; }
        }

        protected override string ClassName
        {
            get { return "RadContextMenu"; }
        }

        internal override object ClientOptions()
        {
            List<string> ids = new List<string>();
            foreach (ContextMenuControlTarget t in targets)
                ids.Add(RadScript.ClientIdOf(this, t.ControlID));
            return new { id = ClientID, context = true, targets = ids };
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute("display", "none");
            writer.AddStyleAttribute("position", "absolute");
            writer.AddStyleAttribute("z-index", "8000");
            writer.AddStyleAttribute("background", "#fff");
            writer.AddStyleAttribute("border", "1px solid #888");
            base.AddAttributesToRender(writer);
        }
    }
}
