/*
 * Web method that deletes the files directly inside a given folder, but only when that folder
 * resolves to the site's temp folder or a folder beneath it. Subfolders are left alone, and any
 * exception is written to the error log rather than returned.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;

namespace ScanToSimsServer
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public class DocumentCleanup : System.Web.Services.WebService
    {
        [WebMethod()]
        public static void CleanTemporaryFolder(string path)
        {
            try
            {
                if (!IsWithinTemporaryFolder(path))
                    return;

                var files = System.IO.Directory.GetFiles(path);

                foreach (string file in files)
                {
                    if (File.Exists(file))
                        File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("Clean-up: " + ex.Message);
            }
        }

        private static bool IsWithinTemporaryFolder(string path)
        {
            // Both paths are normalised with GetFullPath and compared case-insensitively, so "..\"
            // segments cannot climb out. For example, a path under temp ending in "\..\bin"
            // resolves outside temp and fails the prefix test.
            string baseFolder = Path.GetFullPath(HttpContext.Current.Server.MapPath(".") + @"\temp\");
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(@"\"))
                fullPath += @"\";
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
