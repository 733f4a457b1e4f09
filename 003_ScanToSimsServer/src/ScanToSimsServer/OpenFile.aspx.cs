/*
 * Sends a cover-sheet PDF to the browser. Page_Load maps the batch query value to a .pdf file
 * under the folder named by the ArchiveFolderCoverSheets parameter, and writes its bytes with a
 * PDF content type. GetArchiveFolderCoverSheets reads that folder from the Params table and
 * returns an empty string when the row is missing or the query fails.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ScanToSimsServer
{
    public partial class _Default : System.Web.UI.Page
    {

        #region PageLoad & Functions
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // Without a batch parameter QueryString returns null, so ToString throws and the
                // request ends in the catch with only a log entry.
                string uri = Request.QueryString["batch"].ToString();
                string connectionString = Application["connectionString"].ToString();

                

                // With an empty folder both paths start with "\", so GetFullPath resolves them
                // against the root of the current drive.
                string folder = GetArchiveFolderCoverSheets(connectionString);
                
                string basePath = System.IO.Path.GetFullPath(folder + "\\");
                string filePath = System.IO.Path.GetFullPath(folder + "\\" + uri + ".pdf");
                // Both paths are normalized before comparing, so a batch value such as "..\x" that
                // resolves outside the folder is refused. The trailing separator on basePath also
                // keeps a sibling folder whose name merely starts the same from matching.
                if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    WebsiteUtils.ErrorLog("OpenFile_PageLoad - batch is outside the cover sheet folder: " + uri);
                    return;
                }

                byte[] file = System.IO.File.ReadAllBytes(filePath);
                Response.ContentType = "application/pdf";
                Response.OutputStream.Write(file, 0, file.Length);
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("OpenFile_PageLoad - " + ex.Message);
            }
        }

        private string GetArchiveFolderCoverSheets(string connectionString)
        {
            SqlConnection sqlCon = new SqlConnection(connectionString);
            string folder = "";
            try
            {
                using (sqlCon)
                {
                    sqlCon.Open();

                    SqlCommand cmdGetAType = new SqlCommand("SELECT Value FROM Params WHERE Name='ArchiveFolderCoverSheets'", sqlCon);
                    object getScalaraType = cmdGetAType.ExecuteScalar();
                    // A missing row leaves the empty string. A NULL value gives DBNull, whose
                    // ToString is also empty.
                    if (getScalaraType != null)
                    {
                        folder = getScalaraType.ToString();
                    }
                }

                sqlCon.Close();
                
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("OpenFile:GetArchiveFolderCoverSheets - " + ex.Message);
            }
            finally
            {
                sqlCon.Close();
            }

            return folder;
        }

        #endregion
    }
}
