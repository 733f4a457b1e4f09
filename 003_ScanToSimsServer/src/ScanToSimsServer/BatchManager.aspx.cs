/*
 * Runs the batch management page: on first load it fills the batch grid's context menu, and it
 * exposes two static page methods that update the Batches table directly. DeleteBatches flags
 * listed batches as deleted, and UpdateBatch rewrites one batch's summary and notes. Both read the
 * connection string from application state and log errors instead of rethrowing them, so the
 * caller never sees a failure.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Web.Services;
using DRADANOR.Common;

namespace ScanToSimsServer
{
    public class BatchManager : System.Web.UI.Page
    {
        protected RadCodeBlock RadCodeBlock1;
        protected RadGrid gridBatches;
        protected RadContextMenu contextMenuBatches;
        protected HtmlInputButton btnClearAll;
        protected RadWindow windowEditBatch;
        protected TextBox txtSummary;
        protected TextBox txtNotes;
        protected HtmlInputButton Button1;
        protected HtmlInputButton Button5;

        /// <summary>
        /// Runs after Page_Load on every request, postbacks included, so the master menu is rebuilt
        /// each time from the session's access list. A missing list reaches BuildMenu as null.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            this.Master.BuildMenu((Dictionary<string, string>)Session["ScanAccessList"]);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Session["SIMSActive"] must hold a bool string such as "True". A missing entry or
                // other text throws, and the catch only logs it without redirecting. Redirect with
                // false does not abort the request, so the page lifecycle keeps running.
                if (!bool.Parse(Session["SIMSActive"].ToString()))
                    Response.Redirect("Login.aspx", false);
                else  if (!IsPostBack)
                {
                    // Items are added only on the first GET. Each item has PostBack off and an
                    // onclick that calls a client function, so choosing one runs browser script
                    // rather than a server event.
                    RadMenuItem editMenuItem = new RadMenuItem("Edit");
                    editMenuItem.Value = "1";
                    editMenuItem.Attributes.Add("onclick", "EditBatch('E')");
                    editMenuItem.PostBack = false;
                    contextMenuBatches.Items.Add(editMenuItem);

                    RadMenuItem deleteMenuItem = new RadMenuItem("Delete");
                    deleteMenuItem.Value = "2";
                    deleteMenuItem.Attributes.Add("onclick", "DeleteBatches()");
                    deleteMenuItem.PostBack = false;
                    contextMenuBatches.Items.Add(deleteMenuItem);

                    RadMenuItem completeMenuItem = new RadMenuItem("Mark as Completed");
                    completeMenuItem.Value = "3";
                    completeMenuItem.Attributes.Add("onclick", "MarkComplete()");
                    completeMenuItem.PostBack = false;
                    contextMenuBatches.Items.Add(completeMenuItem);
                }

                
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("BatchManager:Page_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Page method callable from client script. The argument is a comma-separated ID list, and
        /// empty entries are dropped, so "4,,7," updates IDs 4 and 7 and an empty string updates
        /// nothing. Rows are flagged through IsDeleted, not removed.
        /// </summary>
        [WebMethod] 
        public static void DeleteBatches(string batches)
        {
            SqlConnection myConnection = new SqlConnection(System.Web.HttpContext.Current.Application["connectionString"].ToString());    
            try
            {  
                string sqlStr = "UPDATE Batches SET IsDeleted=@IsDeleted WHERE ID=@BatchID";      


                using (myConnection)
                {
                    myConnection.Open();
                    SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
                    myCommand.Parameters.Add("@BatchID", System.Data.SqlDbType.Int);
                    myCommand.Parameters.Add("@IsDeleted", System.Data.SqlDbType.Bit);

                    // One command is reused, and only the parameter values change for each ID.
                    // Each ID runs as its own UPDATE, so if a non-numeric ID throws, later IDs are
                    // skipped while earlier ones stay flagged.
                    foreach (string sItem in batches.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        myCommand.Parameters["@BatchID"].Value = sItem;
                        myCommand.Parameters["@IsDeleted"].Value = true;
                        myCommand.ExecuteNonQuery();     
                    }
                }                   
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("BatchManager:DeleteBatches - " + ex.Message);
            }             
            finally
            {
                myConnection.Close(); 
            }
        }

        /// <summary>
        /// Page method that overwrites Summary and Notes for one batch. batchID is text that is
        /// converted to the Int parameter when the command runs, so a non-integer value throws and
        /// is logged.
        /// </summary>
        [WebMethod]
        public static void UpdateBatch(string batchID, string summary, string notes)
        {
            SqlConnection myConnection = new SqlConnection(System.Web.HttpContext.Current.Application["connectionString"].ToString());
            try
            {                
                string sqlStr = "UPDATE Batches SET Summary=@Summary, Notes=@Notes WHERE ID=@BatchID";

                using (myConnection)
                {
                    myConnection.Open();
                    SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
                    myCommand.Parameters.Add("@BatchID", System.Data.SqlDbType.Int).Value = batchID;
                    myCommand.Parameters.Add("@Summary", System.Data.SqlDbType.NVarChar).Value = summary;
                    myCommand.Parameters.Add("@Notes", System.Data.SqlDbType.NVarChar).Value = notes;
                    myCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                WebsiteUtils.ErrorLog("BatchManager:UpdateBatch - " + ex.Message);
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Hides Page.Master with a property typed as Main so that BuildMenu can be called. The
        /// cast throws if the page uses a different master.
        /// </summary>
        public new Main Master
        {
            get { return (Main)base.Master; }
        }
    }
}
