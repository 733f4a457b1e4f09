// Stand-in for the AJAX Control Toolkit's script manager: the framework's ScriptManager as it is.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
