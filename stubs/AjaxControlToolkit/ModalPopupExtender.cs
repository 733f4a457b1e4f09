// Stand-in for the AJAX Control Toolkit's modal popup: renders a small script that hides the popup
// control, shows it over a page-wide background when the target control is clicked (or when Show()
// was called on the server for this response) and hides it again from the cancel control.
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        private bool show;

        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        public void Show()
        {
            show = true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script type=\"text/javascript\">window.addEventListener('load', function () {" +
                "var popup = document.getElementById('" + ClientIdOf(PopupControlID) + "'); if (!popup) return;" +
                "var background = document.createElement('div');" +
                "background.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000';" +
                "document.body.appendChild(background);" +
                "popup.style.position = 'fixed'; popup.style.left = '50%'; popup.style.top = '50%'; popup.style.transform = 'translate(-50%,-50%)'; popup.style.zIndex = '10001';" +
                "function display(visible) { popup.style.display = background.style.display = visible ? 'block' : 'none'; return false; }" +
                "var target = document.getElementById('" + ClientIdOf(TargetControlID) + "'); if (target) target.onclick = function () { return display(true); };" +
                "var cancel = document.getElementById('" + ClientIdOf(CancelControlID) + "'); if (cancel) cancel.onclick = function () { return display(false); };" +
                "display(" + (show ? "true" : "false") + "); });</script>");
        }

        private string ClientIdOf(string id)
        {
            if (string.IsNullOrEmpty(id))
                return "";
            Control control = NamingContainer.FindControl(id);
            return HttpUtility.JavaScriptStringEncode(control != null ? control.ClientID : id);
        }
    }
}
