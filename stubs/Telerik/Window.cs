// Stand-in for Telerik.Web.UI RadWindow and RadWindowManager: a hidden div (title bar, close link, content)
// that the page's script shows with $find(id).show() / radopen(url, name); the manager supplies radalert/radconfirm.
// ContentTemplate controls belong to the page (single instance), so the page's fields point at them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    [ParseChildren(true), PersistChildren(false)]
    public class RadWindow : WebControl
    {
        public RadWindow() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single), Browsable(false)]
        public ITemplate ContentTemplate { get; set; }

        public string Title
        {
            get { return (string)ViewState["Title"] ?? ""; }
            set { ViewState["Title"] = value; }
        }

        public string NavigateUrl
        {
            get { return (string)ViewState["NavigateUrl"] ?? ""; }
            set { ViewState["NavigateUrl"] = value; }
        }

        /// <summary>Shows the window when the page loads.</summary>
        public bool VisibleOnPageLoad
        {
            get { return (bool?)ViewState["VisibleOnPageLoad"] ?? false; }
            set { ViewState["VisibleOnPageLoad"] = value; }
        }

        public bool Modal { get; set; }
        public string OnClientClose { get; set; }
        public string OnClientShow { get; set; }
        /// <summary>
        /// Behaviors and Skin are only kept in this stub and nothing reads them, while Telerik's
        /// RadWindow applies the named skin and shows only the title-bar buttons the listed
        /// behaviors allow.
        /// </summary>
        public string Behaviors { get; set; }
        public string Skin { get; set; }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            if (ContentTemplate != null)
                ContentTemplate.InstantiateIn(this);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "window", new
            {
                id = ClientID,
                name = ID,
                url = NavigateUrl == "" ? "" : ResolveClientUrl(NavigateUrl),
                visible = VisibleOnPageLoad,
                modal = Modal,
                onClose = OnClientClose,
                onShow = OnClientShow
            });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute("display", "none");
            writer.AddStyleAttribute("position", "fixed");
            writer.AddStyleAttribute("left", "50%");
            writer.AddStyleAttribute("top", "50%");
            writer.AddStyleAttribute("transform", "translate(-50%,-50%)");
            writer.AddStyleAttribute("background", "#fff");
            writer.AddStyleAttribute("border", "1px solid #888");
            RadScript.WithClass(this, "RadWindow", () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"rwTitlebar\"><span id=\"" + ClientID + "_T\" class=\"rwTitle\">" +
                System.Web.HttpUtility.HtmlEncode(Title) + "</span> <a href=\"#\" id=\"" + ClientID + "_X\" class=\"rwCloseButton\">&times;</a></div>");
            writer.Write("<div id=\"" + ClientID + "_C\" class=\"rwContent\" style=\"overflow:auto;height:calc(100% - 2em)\">");
            base.RenderContents(writer);
            writer.Write("</div>");
        }
    }

    public class RadWindowCollection : List<RadWindow>
    {
    }

    /// <summary>Holds windows declared in &lt;Windows&gt; and brings the dialog functions (radalert, radconfirm, radopen).</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadWindowManager : WebControl
    {
        private readonly RadWindowCollection windows = new RadWindowCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadWindowCollection Windows
        {
            get { return windows; }
        }

        public string Skin { get; set; }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected override void CreateChildControls()
        {
            foreach (RadWindow w in windows)
                Controls.Add(w);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Register(Page);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderChildren(writer);
        }
    }
}
