// Stand-in for Telerik.Web.UI: the shared client script and the small page-level controls
// (RadCodeBlock, RadScriptBlock, RadSkinManager, RadFormDecorator, RadAjaxPanel, RadAjaxLoadingPanel, RadToolTip).
// The AJAX controls post back the whole page; RadAjaxPanel.ResponseScripts run when the page comes back.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    internal static class RadScript
    {
        private static string script;

        private static string Script
        {
            get
            {
                if (script == null)
                {
                    using (Stream s = typeof(RadScript).Assembly.GetManifestResourceStream("Telerik.Web.UI.RadStub.js"))
                    using (StreamReader r = new StreamReader(s))
                        script = r.ReadToEnd();
                }
                return script;
            }
        }

        // Writes the shared script once per page (at the top of the form).
        public static void Register(Page page)
        {
            if (page != null)
                page.ClientScript.RegisterClientScriptBlock(typeof(RadScript), "RadStub", Script, true);
        }

        // Creates the control's client object when the page has loaded (a call such as RadStub.grid({...})).
        public static void Init(Control control, string factory, object options)
        {
            Register(control.Page);
            control.Page.ClientScript.RegisterStartupScript(typeof(RadScript), control.ClientID,
                "RadStub." + factory + "(" + Json(options) + ");", true);
        }

        // Adds the control's class name in front of its CssClass while its attributes are written.
        public static void WithClass(WebControl control, string cls, System.Action addAttributes)
        {
            string css = control.CssClass;
            control.CssClass = (cls + " " + css).Trim();
            try { addAttributes(); }
            finally { control.CssClass = css; }
        }

        public static string Json(object value)
        {
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(value);
        }

        public static string ClientIdOf(Control from, string id)
        {
            if (string.IsNullOrEmpty(id))
                return "";
            for (Control c = from.NamingContainer; c != null; c = c.NamingContainer)
            {
                Control found = c.FindControl(id);
                if (found != null)
                    return found.ClientID;
                if (c is Page)
                    break;
            }
            return id;
        }
    }

    /// <summary>Holds markup with code blocks (&lt;%= %&gt;); renders its content as it is.</summary>
    [ParseChildren(false)]
    public class RadCodeBlock : Control
    {
    }

    /// <summary>Holds script markup with code blocks; renders its content as it is.</summary>
    [ParseChildren(false)]
    public class RadScriptBlock : Control
    {
    }

    /// <summary>Skins are not applied by the stand-in: the controls render plain HTML with class names.</summary>
    public class RadSkinManager : WebControl
    {
        public string Skin { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    public class RadFormDecorator : WebControl
    {
        public string Skin { get; set; }
        public string DecoratedControls { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    /// <summary>A div around its content. Scripts added to ResponseScripts run when the page comes back.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class RadAjaxPanel : WebControl
    {
        private readonly StringCollection responseScripts = new StringCollection();

        public RadAjaxPanel() : base(HtmlTextWriterTag.Div)
        {
        }

        public StringCollection ResponseScripts
        {
            get { return responseScripts; }
        }

        public string LoadingPanelID { get; set; }
        public bool EnableAJAX { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (responseScripts.Count > 0)
            {
                RadScript.Register(Page);
                string js = "";
                foreach (string s in responseScripts)
                    js += s + ";\n";
                Page.ClientScript.RegisterStartupScript(typeof(RadAjaxPanel), UniqueID,
                    "window.addEventListener('load', function () {\n" + js + "});", true);
            }
        }
    }

    /// <summary>A hidden div with its content; the client object has show() and hide().</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class RadAjaxLoadingPanel : WebControl
    {
        public RadAjaxLoadingPanel() : base(HtmlTextWriterTag.Div)
        {
        }

        public string Skin { get; set; }
        public bool Transparency { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "loadingPanel", new { id = ClientID });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            RadScript.WithClass(this, "RadAjaxLoadingPanel", () => base.AddAttributesToRender(writer));
        }
    }

    /// <summary>A tip (Text and/or content) shown next to the TargetControlID control on mouse-over (ShowEvent="OnClick": on click).</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class RadToolTip : WebControl
    {
        public RadToolTip() : base(HtmlTextWriterTag.Div)
        {
        }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        public string TargetControlID { get; set; }
        public bool IsClientID { get; set; }
        public string ShowEvent { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            RadScript.Init(this, "toolTip", new
            {
                id = ClientID,
                target = IsClientID ? TargetControlID : RadScript.ClientIdOf(this, TargetControlID),
                click = ShowEvent == "OnClick"
            });
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute("display", "none");
            writer.AddStyleAttribute("position", "absolute");
            writer.AddStyleAttribute("z-index", "8000");
            writer.AddStyleAttribute("background", "#ffffe0");
            writer.AddStyleAttribute("border", "1px solid #888");
            writer.AddStyleAttribute("padding", "4px");
            RadScript.WithClass(this, "RadToolTip", () => base.AddAttributesToRender(writer));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(Text);
            base.RenderContents(writer);
        }
    }
}
