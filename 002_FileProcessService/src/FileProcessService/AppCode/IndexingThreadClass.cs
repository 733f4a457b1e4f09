/*
 * Builds a search index of SIMS documents in the ScanToSIMS database. StartUpdate collects SIMS
 * logins: a default one from stored parameters plus any listed in connect.ini. Unless this is a
 * quick index, it first empties the index tables. Then, for each login, it initialises the
 * SimsBridge plugin and passes each kind of document list to UpdateIndexDatabase. That method
 * opens the shared static data context and, for each document not yet linked, calls
 * UpdateDocumentTable (which calls UpdateWordsTable) and then UpdatePersonTable, inserts the link
 * and submits. IsUpdating is raised for the whole run and lowered when it ends or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADANOR.Common;
using SimsBridgeInterface;
using ScanToSimsServer;

namespace FileProcessService.AppCode
{
    class IndexingThreadClass
    {
        /// <summary>
        /// When true, StartUpdate skips the table wipe, so existing index rows stay and only
        /// documents without a link row are added.
        /// </summary>
        bool isQuickIndex;
        public static bool IsUpdating { get; set; } //static to stop multiple threads from attempting to update the file at the same time
        /// <summary>
        /// Set by both StartUpdate and UpdateIndexDatabase from the same configuration entry, so
        /// UpdateIndexDatabase also works when called on its own.
        /// </summary>
        static string connectionString;
        /// <summary>
        /// Shared by every static helper below. UpdateIndexDatabase assigns it in its using block,
        /// so UpdateDocumentTable, UpdateWordsTable and UpdatePersonTable must only run inside that
        /// block, while the context is open.
        /// </summary>
        static IndexingClassesDataContext db;

        public IndexingThreadClass(bool IsQuickIndex)
        {
            isQuickIndex = IsQuickIndex;
        }

        /// <summary>
        /// Runs one full pass. Any exception outside the per-login loop lands in the outer catch,
        /// which lowers IsUpdating and logs the message.
        /// </summary>
        public void StartUpdate()
        {
            try
            {
                IndexingThreadClass.IsUpdating = true;

                string DLLListingPath = ScanToSimsServer.ServiceUtils.ReturnExecutionFolder();
                connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;

                // The stored SimsPass parameter is decrypted, while SimsUser is read as stored.
                // Both values are kept for the default login used later in the loop.
                string password = Utils.decrypt(Utils.GetParam("SimsPass", null, connectionString), "ENCRYPTION_KEY_PLACEHOLDER");
                string username = Utils.GetParam("SimsUser", null, connectionString);

                GenericPluginMasterInterfaceNamespace.GenericPluginServices gp = new GenericPluginMasterInterfaceNamespace.GenericPluginServices();
                // Plugins are loaded from the DLLs folder next to the service, and SimsBridge.dll
                // is then picked out by its full path.
                gp.FindPlugins(DLLListingPath + @"\DLLs\", false);

                GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plugin;
                plugin = gp.AvailablePlugins.Find(DLLListingPath + @"\DLLs\SimsBridge.dll");

                List<ScanToSimsServer.ServiceUtils.IndexingUserInfo> lUserCollection = new List<ScanToSimsServer.ServiceUtils.IndexingUserInfo>();

                // The default login is added only when both username and password are non-empty.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    lUserCollection.Add(new ScanToSimsServer.ServiceUtils.IndexingUserInfo() { SIMSDBFriendlyName = "DMSASIMSDBDefault", SIMSUsername = username, SIMSPassword = password });
                }

                // Each SIMS database listed in connect.ini adds login entries for indexing.
                Dictionary<string, SIMSDBInfo> SimsCon = Utils.ReadConnectIniForMultipleDBs(DLLListingPath + @"\connect.ini");

                if (SimsCon.Count > 0)
                {
                    lUserCollection.AddRange(ScanToSimsServer.ServiceUtils.GetMultipleDBInfoForIndexing(SimsCon, connectionString));
                }
                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();

                //delete current table before starting round robin
                if (!isQuickIndex)
                {
                    using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionString))
                    {
                        conn.Open();
                        //delete will cuase on-delete-cascade to occur which will wipe out the other links
                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(@"DELETE [BRAVENOR_ScanToSIMS].[dbo].[Documents]
                                                                                                                       DELETE [BRAVENOR_ScanToSIMS].[dbo].[People]
                                                                                                                       DELETE [BRAVENOR_ScanToSIMS].[dbo].[Words] ", conn);
                        cmd.ExecuteNonQuery();
                    }
                }



                // Logins are processed one after another on the same plugin instance. Each
                // Initialize call switches it to that login before the document calls.
                foreach (ScanToSimsServer.ServiceUtils.IndexingUserInfo user in lUserCollection)
                {
                    try
                    {
                        // The default entry reuses the outer username and password and passes null
                        // server and database name.
                        if (user.SIMSDBFriendlyName.Equals("DMSASIMSDBDefault"))
                        {
                            plugin.Instance.Initialize(username, password, null, null);
                        }
                        else
                        {
                            // Entries from connect.ini are skipped unless username, password,
                            // server and database name are all non-empty.
                            if (!string.IsNullOrEmpty(user.SIMSUsername) && !string.IsNullOrEmpty(user.SIMSPassword) && !string.IsNullOrEmpty(user.SIMSServer) && !string.IsNullOrEmpty(user.SIMSDBName))
                            {
                                plugin.Instance.Initialize(user.SIMSUsername, user.SIMSPassword, user.SIMSServer, user.SIMSDBName);
                            }
                            else
                            {
                                continue;
                            }
                        }

                        List<string> simsBridgeDocTypes = new List<string>();
                        simsBridgeDocTypes.Add("Students");
                        simsBridgeDocTypes.Add("Staff");
                        simsBridgeDocTypes.Add("Contacts");
                        simsBridgeDocTypes.Add("Agents");
                        simsBridgeDocTypes.Add("Applications");

                        #region Go Get Documents
                        // Each type name picks one plugin call, and its list is indexed under this
                        // login's SIMSDBFriendlyName. Types are processed in list order, from
                        // Students to Applications.
                        foreach (string docType in simsBridgeDocTypes)
                        {
                            if (docType == "Students")
                            {
                                List<SimsDocument> lStudentSummaryDocs = plugin.Instance.GetStudentDocumentsSummary();
                                UpdateIndexDatabase(lStudentSummaryDocs, user.SIMSDBFriendlyName);
                            }
                            else if (docType == "Staff")
                            {
                                List<SimsDocument> lStaffSummaryDocs = plugin.Instance.GetStaffDocumentsSummary();
                                UpdateIndexDatabase(lStaffSummaryDocs, user.SIMSDBFriendlyName);

                            }
                            else if (docType == "Contacts")
                            {
                                List<SimsDocument> lContactSummaryDocs = plugin.Instance.GetContactsDocuments();
                                UpdateIndexDatabase(lContactSummaryDocs, user.SIMSDBFriendlyName);

                            }
                            else if (docType == "Agents")
                            {
                                List<SimsDocument> lAgentsSummaryDocs = plugin.Instance.GetAgentsDocuments();
                                UpdateIndexDatabase(lAgentsSummaryDocs, user.SIMSDBFriendlyName);

                            }
                            else if (docType == "Applications")
                            {
                                List<SimsDocument> lApplicationSummaryDocs = plugin.Instance.GetApplicationsDocuments();
                                UpdateIndexDatabase(lApplicationSummaryDocs, user.SIMSDBFriendlyName);
                            }
                        }

                        #endregion
                    } //try inner
                    catch (Exception ex)
                    {
                        // A failure for one login is logged and the loop moves on to the next
                        // login. UpdateIndexDatabase catches its own errors, so this mostly sees
                        // Initialize or plugin failures.
                        ScanToSimsServer.ServiceUtils.ErrorLog("IndexingThread-ThreadTask Inner: " + ex.Message);
                    }
                }






                stopWatch.Stop();

                // Lowered only after every login has been processed. The catch below also lowers
                // it, so a failed run does not leave it set.
                IndexingThreadClass.IsUpdating = false;
                ScanToSimsServer.ServiceUtils.DebugLog(true, DateTime.Now.ToShortTimeString() + ": Completed Database Update. Elapsed: " + stopWatch.Elapsed.ToString());
            }
            catch (Exception ex)
            {
                IndexingThreadClass.IsUpdating = false;
                ScanToSimsServer.ServiceUtils.ErrorLog("IndexingThread-ThreadTask: " + ex.Message);
            }

        }

        /// <summary>
        /// Updates the database that holds the pure word matched documents for faster searching
        /// </summary>
        /// <param name="results">List of documents that need to be added or modified</param>
        public static void UpdateIndexDatabase(List<SimsDocument> results, string dbFriendlyName)
        {
            try
            {
                connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
                // The static db is assigned here and disposed when the block ends.
                using (db = new IndexingClassesDataContext(connectionString))
                {

                    foreach (var document in results)
                    {
                        LinkedDocument linqLinkedDoc = null;
                        // This existence check runs against the database for each document. A
                        // document already linked for this database is skipped entirely, so its
                        // note, words and person are not refreshed.
                        if (!db.LinkedDocuments.Any(doc => doc.doc_id == document.ID && doc.SIMSDBFriendlyName == dbFriendlyName))
                        {
                            linqLinkedDoc = new LinkedDocument();

                            // For example, a year-1 date is raised to 1 January 1753, the
                            // SqlDateTime minimum, before UpdateDocumentTable copies it.
                            if (document.LastModificationDate < System.Data.SqlTypes.SqlDateTime.MinValue) //WB-282                            
                                document.LastModificationDate = System.Data.SqlTypes.SqlDateTime.MinValue.Value;

                            // The document is filled before the person, and both set their parent
                            // reference on the same link object before it is queued.
                            UpdateDocumentTable(document, linqLinkedDoc, dbFriendlyName);
                            UpdatePersonTable(document.Person, linqLinkedDoc, dbFriendlyName);

                            db.LinkedDocuments.InsertOnSubmit(linqLinkedDoc);
                            // One submit writes the new Document, People, Word and LinkedWord rows
                            // and this link together.
                            db.SubmitChanges();
                        }
                        else
                        { continue; }


                    }

                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException == null)
                { ScanToSimsServer.ServiceUtils.ErrorLog("UpdateIndexDatabase: " + ex.Message + ex.StackTrace); }
                else
                {
                    ScanToSimsServer.ServiceUtils.ErrorLog("UpdateIndexDatabase: " + ex.Message + Environment.NewLine + ex.InnerException.ToString());
                }
            }
        }

        /// <summary>
        /// Updates the Words Table in the db with new word/doc id/person id information
        /// </summary>
        /// <param name="document">Translation from db to local class</param>
        /// <param name="note">The textual part of the document</param>
        /// <param name="summary">Summary passed down from SIMSBridge</param>
        private static void UpdateWordsTable(Document document, string note, string summary, string dbFriendlyName)
        {
            try
            {
                //add word locations
                string[] words = SentenceToSearchWords(note + " " + summary);

                foreach (string word in words)
                {
                    LinkedWord linkWord = null;

                    // Empty entries, which SentenceToSearchWords can return when the text contains
                    // consecutive spaces, are skipped.
                    if (!String.IsNullOrEmpty(word.Trim()))
                    {
                        // A LinkedWord is prepared only when the database has no link for this
                        // document and database. If none is prepared, a new word is still queued
                        // but gets no link.
                        if (!db.LinkedWords.Any(link => link.Document == document && link.SIMSDBFriendlyName == dbFriendlyName))
                        {
                            linkWord = new LinkedWord();
                            linkWord.Document = document; //set the link object reference to the doc table object that was added immedietly before call to this
                            linkWord.SIMSDBFriendlyName = dbFriendlyName;
                        }

                        //add teh word if it does not already exist
                        Word oldWord = db.Words.FirstOrDefault(w => w.word_text == word.Trim());
                        // The lookup uses the trimmed lowercase word against the database. A new
                        // word is queued with InsertOnSubmit and written by UpdateIndexDatabase's
                        // SubmitChanges.
                        if (oldWord == null) //checks to see if this word has been indexed before
                        {
                            Word newWord = new Word();
                            newWord.word_text = word.Trim();
                            db.Words.InsertOnSubmit(newWord);

                            if (linkWord != null)
                            {
                                linkWord.Word = newWord; //set the object reference to the newly created word
                                db.LinkedWords.InsertOnSubmit(linkWord);
                            }
                        }
                        else //the word already exists in db
                        {
                            if (linkWord != null)
                            {
                                linkWord.Word = oldWord; //set the object reference to the words table parent
                                db.LinkedWords.InsertOnSubmit(linkWord);
                            }
                        }
                    }
                    else
                    { continue; }
                }
            }
            catch (Exception ex)
            {
                // Errors are wrapped with the table's name so UpdateIndexDatabase's log shows
                // which step failed, with the original error as the inner exception.
                throw new Exception("Error Updating Words Table", ex);
            }
        }

        /// <summary>
        /// Updates the People Table in the db that holds the simple id and name associations
        /// </summary>
        /// <param name="person">Person object that contains Type, Name and ID information</param>
        private static void UpdatePersonTable(PersonBase person, LinkedDocument link, string dbFriendlyName)
        {
            try
            {
                // The lookup uses the composite key, so the same person id in another SIMS
                // database counts as a different person.
                People dbPerson = db.Peoples.FirstOrDefault(s => s.person_id == person.ID && s.SIMSDBFriendlyName == dbFriendlyName);

                if (dbPerson == null)
                {
                    // A new person copies every field, including empty ones, and is queued for the
                    // same submit as the link.
                    People newPerson = new People();
                    newPerson.person_id = person.ID;
                    newPerson.person_name = person.Name;
                    newPerson.student_status = person.Status;
                    newPerson.ApplicationID = person.ApplicationID;
                    newPerson.ApplicationStatus = person.ApplicationStatus;
                    newPerson.SIMSDBFriendlyName = dbFriendlyName;
                    link.People = newPerson;
                    db.Peoples.InsertOnSubmit(newPerson);
                }
                else
                {
                    // An existing person keeps its stored name. Status and application fields
                    // change only when the incoming value is non-empty or, for ApplicationID,
                    // greater than zero. For example, an ApplicationID of 0 leaves the stored
                    // value unchanged.
                    if (link != null)
                    {
                        link.People = dbPerson;

                        if (!String.IsNullOrEmpty(person.Status))
                        { link.People.student_status = person.Status; }

                        if (person.ApplicationID > 0)
                        { link.People.ApplicationID = person.ApplicationID; }

                        if (!String.IsNullOrEmpty(person.ApplicationStatus))
                        { link.People.ApplicationStatus = person.ApplicationStatus; }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error updating People Table", ex);
            }
        }

        /// <summary>
        /// Updates the Document Table in the db to hold all the document specific details
        /// </summary>
        /// <param name="doc">The current SimsDocument that will be indexed</param>
        private static void UpdateDocumentTable(SimsDocument doc, LinkedDocument link, string dbFriendlyName)
        {
            try
            {
                // Looks up by doc_id and SIMSDBFriendlyName. Only a miss creates a Document row
                // and indexes its words.
                Document dbDoucment = db.Documents.FirstOrDefault(d => d.doc_id == doc.ID && d.SIMSDBFriendlyName == dbFriendlyName);
                if (dbDoucment == null)
                {
                    Document newDoc = new Document();
                    newDoc.doc_id = doc.ID;
                    newDoc.doc_note = doc.Note;
                    newDoc.doc_summary = doc.Summary;
                    newDoc.doc_personType = doc.Person.Type;
                    newDoc.DocumentType = doc.DocumentType;
                    newDoc.DocumentStatus = doc.DocumentStatus;
                    newDoc.CreatedByID = doc.CreatedByID;
                    newDoc.LastModifiedDate = doc.LastModificationDate;
                    newDoc.AttachmentName = doc.AttachmentName;
                    newDoc.SIMSDBFriendlyName = dbFriendlyName;

                    link.Document = newDoc; //set the pointer in the LinkedDocument object
                    link.SIMSDBFriendlyName = dbFriendlyName;
                    db.Documents.InsertOnSubmit(newDoc);
                    // Words are indexed only for a newly created document. newDoc is passed so
                    // each LinkedWord references the same object that is queued for insert.
                    UpdateWordsTable(newDoc, doc.Note, doc.Summary, dbFriendlyName);
                }
                else
                {
                    // An existing document is only linked, and its stored note and summary are
                    // left as they are.
                    if (link != null)
                    {
                        link.Document = dbDoucment;
                        link.SIMSDBFriendlyName = dbFriendlyName;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error updating Document Table", ex);
            }
        }

        /// <summary>
        /// Separates the sentence into smaller search words for indexing
        /// </summary>
        /// <param name="sentence">The sentence made from document.Note, and Summary</param>
        /// <returns>A list of unique words that will be tied to the document</returns>
        private static string[] SentenceToSearchWords(string sentence)
        {
            // Example: "Pre-admission/Form, form" becomes "pre admission form form" after the
            // separator replacements, the punctuation filter and lowercasing, and Distinct then
            // yields pre, admission, form.
            try
            {
                //some delimiters to search on
                sentence = sentence.Replace('/', ' ');
                // '/', '-' and '\' are themselves punctuation, so they are turned into spaces
                // first. Otherwise the punctuation filter would drop them and glue the words
                // together, so "pre-admission" would become "preadmission".
                sentence = sentence.Replace('-', ' ');
                sentence = sentence.Replace('\\', ' ');

                var normalizedString =
                    (from c in sentence
                     where !Char.IsPunctuation(c) //filter out the punctuation
                     select c).ToArray();

                string stripped = new string(normalizedString);

                //convert to lower
                string lowerCased = stripped.ToLower();

                //split the string into smaller word strings
                string[] splitWords = lowerCased.Split((char[])null);

                //filter out duplicates by using distinct & Array
                return ((from s in splitWords
                         select s).Distinct().ToArray<string>());
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}
