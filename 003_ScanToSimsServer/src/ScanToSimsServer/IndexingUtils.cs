using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SimsBridgeInterface;
using System.Data.Linq;
using System.Data.SqlTypes;
using System.Configuration;


namespace ScanToSimsServer
{
    /// <summary>
    /// Some utility functions used during the indexing process.
    /// </summary>
    public static class IndexingUtils
    {
        #region String Splitting

        private static void AppendCharAsUnicode(StringBuilder builder, char c)
        {
            builder.Append(@"\u");
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0:x4}", (int)c);
        }

        /// <summary>
        /// Escapes the characters of a vberbatim C# string.
        /// This is needed to pass the contents of a string the the runtime generated JSON object.
        /// http://msdn.microsoft.com/en-us/library/141b942f(v=vs.71).aspx
        /// </summary>
        /// <param name="value"></param>
        /// <returns>The veberbatim C# string with certain char's escaped.</returns>
        public static string EscapeCharacters(string value)
        {
                // Null and empty input both give an empty string, never null.
                if (string.IsNullOrEmpty(value))
                {
                    return "";
                }
                
                StringBuilder b = new StringBuilder();
                // startOfSegment and countOfProcessedCharsInSegment track a run of characters that
                // need no escaping, so the run is copied with one Append when it ends.
                int startOfSegment = 0;
                int countOfProcessedCharsInSegment = 0;

                for(int i = 0; i < value.Length; i++)
                {
                    char c = value[i];
                    //Close the segment 
                    if (c == '\r' || c == '\t' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '\\' || c == '\n' || c == '\b' || c == '\f' || c < ' ')
                    {
                        if (b == null)
                        {
                            b = new StringBuilder(value.Length + 5);
                        }

                        if (countOfProcessedCharsInSegment > 0)
                        {
                            b.Append(value, startOfSegment, countOfProcessedCharsInSegment);
                        }

                        // The escaped character is never part of a run, so the next run starts
                        // just after it.
                        startOfSegment = (i + 1);
                        countOfProcessedCharsInSegment = 0;
                    }

                    switch (c)
                    {
                        case '\r':
                            b.Append(@"\r");
                            break;
                        case '\t':
                            b.Append(@"\t");
                            break;
                        case '\"':
                            b.Append("\\\"");
                            break;
                        case '\\':
                            b.Append(@"\\");
                            break;
                        case '\n':
                            b.Append(@"\n");
                            break;
                        case '\b':
                            b.Append(@"\b");
                            break;
                        case '\f':
                            b.Append(@"\f");
                            break;
                        case '\'':
                        case '<':
                        case '>':
                            AppendCharAsUnicode(b, c);
                            break;
                        default:
                            if (c < ' ')
                            {
                                AppendCharAsUnicode(b, c);
                            }
                            else
                            {
                                countOfProcessedCharsInSegment++;
                            }
                            break;
                    }
                }

                if (b == null)
                {
                    b.Append(value);
                }

                // Flushes the last run. For a"b, "a" is flushed at the quote and "b" is flushed
                // here.
                if (countOfProcessedCharsInSegment > 0)
                {
                    b.Append(value, startOfSegment, countOfProcessedCharsInSegment);
                }

                return b.ToString();
        }



        /// <summary>
        /// Splits a search sentence into an array of words to be searched for.
        /// Splits on space and punctuation characters.
        /// </summary>
        /// <param name="sentence">The sentence to split entered by the user.</param>
        /// <returns>An array of words to search for.</returns>
        public static string[] SentenceToSearchWords(string sentence)
        {
            try
            {
                // A null sentence throws NullReferenceException here.
                sentence.ToCharArray();

                // Punctuation is removed rather than used as a separator, so "don't" becomes
                // "dont".
                string clean = new string(sentence.Where(c => !char.IsPunctuation(c)).ToArray());

                // Lowercases, splits on single spaces only and drops duplicates. "Maths, maths
                // test" gives "maths", "", "test".
                return clean.ToLower().Split(' ').Distinct().ToArray();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Performs the basic search from the Website.
        /// </summary>
        /// <param name="searchWords">The words to search for.</param>
        /// <param name="person">StudentObject indicating person type to search for.</param>
        /// <param name="dbFriendlyName">The Database friendly name.</param>
        /// <returns>The list of requested Students.</returns>
        public static List<SearchResultsDisplay> PerformSearch(string searchWords, PersonType person, string dbFriendlyName)
        {
            try
            {
                List<SearchResultsDisplay> documentList = new List<SearchResultsDisplay>();

                // Empty or null search text throws rather than returning an empty list.
                if (!string.IsNullOrEmpty(searchWords))
                {
                    string[] searchWordArray = SentenceToSearchWords(searchWords);
                    
                    List<Document> initialDocuments = null;

                    using (IndexingClassesDataContext context = new IndexingClassesDataContext(connectionString))
                    {
                        foreach (var word in searchWordArray)
                        {
                            // Words are matched on their exact text. SingleOrDefault throws if two
                            // Words rows share the same text.
                            var searchedWord = context.Words.SingleOrDefault(w => w.word_text == word);
                            if (searchedWord != null)
                            {
                                // The first word seeds the set from the database, limited to this
                                // person type and database. Later words narrow it in memory, so a
                                // document must contain every word.
                                if (initialDocuments == null)
                                {
                                    initialDocuments = context.LinkedWords.Where(d => d.Document.doc_personType == person.ToString() && d.Document.SIMSDBFriendlyName == dbFriendlyName).Where(d => d.word_id == searchedWord.word_id && d.SIMSDBFriendlyName == dbFriendlyName).Select(d => d.Document).ToList();
                                }

                                else
                                {
                                    initialDocuments = initialDocuments.SelectMany(d => d.LinkedWords, (d, l) => new {d, l}).Where(c => c.l.word_id == searchedWord.word_id && c.l.SIMSDBFriendlyName == dbFriendlyName).Select(c => c.d).ToList();

                                    if (initialDocuments.Count == 0)
                                    {
                                        throw new Exception("No documents found with entered sequence of words. \"" + word + "\" was not found in results filtered by previous values."); 
                                    }
                                }
                            }

                            else
                            {
                                // A single word that is not in the Words table fails the whole
                                // search.
                                throw new Exception("No document notes/summaries found which contain the value: \"" + word + "\"");
                            }

                            if (initialDocuments.Count == 0)
                            {
                                throw new Exception("No documents containing word \"" + word + "\" found.");
                            }
                        }

                        foreach (var doc in initialDocuments)
                        {
                            try
                            {
                                // Single needs exactly one link for the document in this database.
                                // Zero or several links fail the whole search here, whereas the
                                // advanced search skips such a document.
                                SearchResultsDisplay result = context.LinkedDocuments.Where(s => s.doc_id == doc.doc_id && s.SIMSDBFriendlyName == dbFriendlyName && s.People.SIMSDBFriendlyName == dbFriendlyName).Select(s => new SearchResultsDisplay(s.People, doc)).Single();
                                documentList.Add(result);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("No documents found.", ex);
                            }
                        }
                    }
                }

                else
                {
                    throw new Exception("No search text entered");
                }

                return documentList;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Performs the search from the Website from an Advanced Search.
        /// </summary>
        /// <param name="searchWords">The words to search for.</param>
        /// <param name="person">StudentObject indicating person type to search for.</param>
        /// <param name="selectedStatus">The status to search by. Null or empty to search for all status's.</param>
        /// <param name="canSeeStudentSEN">Whether the user can see student SEN records.</param>
        /// <param name="canSeeStudentMedical">Whether the user can see student medical records.</param>
        /// <param name="lastModifiedFrom">The earlier bound for the last modified date. Null bound is MinValue.</param>
        /// <param name="lastModifiedTo">The later bound for the last modified date. Null bound is MaxValue.</param>
        /// <param name="dbFriendlyName">The Database friendly name.</param>
        /// <param name="docType">The document type to search by. NOTSPEC will search all types.</param>
        /// <param name="allDocTypes">All available document types</param>
        /// <returns>The list of requested documents.</returns>
        public static List<SearchResultsDisplay> PerformSearch(string searchWords, PersonType person, string selectedStatus, bool canSeeStudentSEN, bool canSeeStudentMedical, DateTime? lastModifiedFrom, DateTime? lastModifiedTo, string dbFriendlyName, string docType, Dictionary<string, string> allDocTypes)
        {
            try
            {
                List<SearchResultsDisplay> resultsList = new List<SearchResultsDisplay>();

                bool usingLastModifiedDate = false;

                // Either bound on its own turns on date filtering.
                if (lastModifiedFrom.HasValue || lastModifiedTo.HasValue)
                {
                    usingLastModifiedDate = true;
                }

                // At least one criterion is needed: text, a date bound or a specific type. docType
                // must not be null, because Equals is called on it.
                if (!string.IsNullOrEmpty(searchWords) || (usingLastModifiedDate) || (!docType.Equals("NOTSPEC")))
                {
                    List<Document> initialDocuments = null;

                    using (IndexingClassesDataContext context = new IndexingClassesDataContext(connectionString))
                    {
                        //Filter by last modify date
                        if (usingLastModifiedDate)
                        {
                            // Loads every document of this person type and database, then filters
                            // the dates in memory.
                            initialDocuments = context.Documents.Where(d => d.doc_personType == person.ToString() && d.SIMSDBFriendlyName == dbFriendlyName).ToList();

                            if (lastModifiedFrom.HasValue)
                            {
                                // Both bounds are inclusive. A null LastModifiedDate compares
                                // false, so undated documents drop out whenever a bound is set.
                                initialDocuments = initialDocuments.Where(doc => doc.LastModifiedDate >= lastModifiedFrom).ToList();
                            }

                            if (lastModifiedTo.HasValue)
                            {
                                initialDocuments = initialDocuments.Where(doc => doc.LastModifiedDate <= lastModifiedTo).ToList();
                            }

                            if (initialDocuments.Count == 0)
                            {
                                // Null marks an empty date result. With date filtering on, the
                                // text search below then does not run.
                                initialDocuments = null;
                            }
                        }
                        
                        //If a search text exists..
                        if (!string.IsNullOrEmpty(searchWords))
                        {
                            //Prevent null exception by checking if Where clause above returned documents.
                            if ((usingLastModifiedDate && initialDocuments != null) || !(usingLastModifiedDate))
                            {
                                bool cont = false;

                            //Search initially by any linked forename/surnames - if the search phrase contains more than  2 characters.
                            if (searchWords.Length > 2)
                            {
                                List<Document> filteredDocuments = new List<Document>();

                                    foreach (var p in context.Peoples.Where(p => p.person_name.Contains(searchWords)).ToList())
                                    {

                                        //If this is the starting search, or the last modified date has been applied, set new the filtered documents
                                        if (initialDocuments == null)
                                        {
                                            // The first matched person seeds the set. Without a
                                            // date filter, each further person's documents are
                                            // appended, so the result is a union across all
                                            // matched people.
                                            initialDocuments = context.LinkedDocuments.Where(d => d.Document.doc_personType == person.ToString() && d.Document.SIMSDBFriendlyName == dbFriendlyName).Where(d => d.student_id == p.person_id && d.SIMSDBFriendlyName == dbFriendlyName).Select(d => d.Document).ToList();
                                        }

                                        //if results are filtered by the date, collect the matching documents separately
                                        else if (usingLastModifiedDate)
                                        {
                                            // Under a date filter, only documents already in the
                                            // date-filtered set that link to this person are
                                            // collected.
                                            filteredDocuments.AddRange(initialDocuments.SelectMany(d => d.LinkedDocuments, (d, l) => new {d, l}).Where(c => c.l.student_id == p.person_id && c.l.SIMSDBFriendlyName == dbFriendlyName).Select(c => c.d).ToList());
                                        }

                                        else
                                        {
                                            initialDocuments.AddRange(context.LinkedDocuments.Where(d => d.Document.doc_personType == person.ToString() && d.Document.SIMSDBFriendlyName == dbFriendlyName).Where(d => d.student_id == p.person_id && d.SIMSDBFriendlyName == dbFriendlyName).Select(d => d.Document).ToList());
                                        }

                                        //If either there are not linked documents through a person search (when sorted by last modified date) or there are documents created through a person search, the returned list is okay to continue to be processed.
                                        if ((!usingLastModifiedDate && initialDocuments.Count > 0) || (usingLastModifiedDate && filteredDocuments.Count > 0))
                                        {
                                            cont = true;
                                        }
                                    }

                                    //replace the filtered documents only if some have been filled.
                                    if (filteredDocuments.Count > 0)
                                    {
                                        initialDocuments = filteredDocuments;
                                    }
                                }

                            //Only if the previous search did not generate any results, begin searching through the obj datatable
                            if (!cont)
                            {
                                //Search through the words database.
                                string[] searchWordArray = SentenceToSearchWords(searchWords);

                                foreach (var word in searchWordArray)
                                {
                                    var searchedWord = context.Words.SingleOrDefault(w => w.word_text == word);
                                    if (searchedWord != null)
                                    {
                                        if (initialDocuments == null)
                                        {
                                            // Same rule as the basic search: every word must
                                            // appear in each remaining document.
                                            initialDocuments = context.LinkedWords.Where(d => d.Document.doc_personType == person.ToString() && d.Document.SIMSDBFriendlyName == dbFriendlyName).Where(d => d.word_id == searchedWord.word_id && d.SIMSDBFriendlyName == dbFriendlyName).Select(d => d.Document).ToList();
                                        }

                                        else
                                        {
                                            initialDocuments = initialDocuments.SelectMany(d => d.LinkedWords, (d, l) => new { d, l }).Where(c => c.l.word_id == searchedWord.word_id && c.l.SIMSDBFriendlyName == dbFriendlyName).Select(c => c.d).ToList();

                                        if (initialDocuments.Count == 0)
                                        {
                                            throw new Exception("No documents found with entered sequence of words.");
                                        }
                                    }
                                    }

                                    else
                                    {
                                        // Any word not in the Words table ends the search with an
                                        // exception.
                                        throw new Exception("No document notes/summaries found which contain the search text");
                                    }
                                }
                            }
                        }
                        }

                        //If a document type search is desired.
                        if (!docType.Equals("NOTSPEC"))
                        {
                            //If no documents have been found so far, query by type; otherwise filter the existing results.
                            if (initialDocuments == null)
                            {
                                initialDocuments = context.Documents.Where(d => d.doc_personType == person.ToString() && d.SIMSDBFriendlyName == dbFriendlyName && d.DocumentType == docType).ToList();
                            }

                            else
                            {
                                // The stored type is trimmed before comparison; docType itself is
                                // not trimmed.
                                initialDocuments = initialDocuments.Where(doc => doc.DocumentType.Trim() == docType).ToList();
                            }
                        }


                        // The permission filters run after all searching, so they apply whichever
                        // route built the set.
                        if (initialDocuments != null)
                        {
                            //Filter out children SEN documents if the user cannot view them.
                            if (!canSeeStudentSEN)
                            {
                                // Any trimmed type code containing "SEN" is hidden. Medical hiding
                                // below matches only the exact code "STUDMED".
                                initialDocuments = initialDocuments.Where(doc => !doc.DocumentType.Trim().Contains("SEN")).ToList();
                            }

                            //Filter out children medical documents if the user cannot view them.
                            if (!canSeeStudentMedical)
                            {
                                initialDocuments = initialDocuments.Where(doc => doc.DocumentType.Trim() != "STUDMED").ToList();
                            }

                            foreach (var doc in initialDocuments)
                            {
                            
                                //If results must not be filter by student status..
                                if (string.IsNullOrEmpty(selectedStatus) || (selectedStatus == "Any") || (selectedStatus == "Current"))
                                {
                                    try
                                    {
                                        // A document with zero or several links in this database
                                        // makes Single throw, and the catch skips that document.
                                        SearchResultsDisplay result = context.LinkedDocuments.Where(s => s.doc_id == doc.doc_id && s.SIMSDBFriendlyName == dbFriendlyName && s.People.SIMSDBFriendlyName == dbFriendlyName).Select(s => new SearchResultsDisplay(s.People, doc)).Single();

                                        // allDocTypes must hold the trimmed code, or the
                                        // KeyNotFoundException skips the document. The setter
                                        // writes the display name into the underlying Document.
                                        result.DocumentType = allDocTypes[result.DocumentType.Trim()];
                                        // A date equal to SqlDateTime.MinValue (1 January 1753) is
                                        // shown as empty.
                                        result.LastModifiedDate = result.LastModifiedDate == (DateTime)SqlDateTime.MinValue ? null : result.LastModifiedDate;

                                        resultsList.Add(result);
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                }

                                //If results need to be filtered by student status....
                                else
                                {
                                    try
                                    {
                                        // The status is matched as a substring of the pupil's
                                        // student_status or the applicant's ApplicationStatus.
                                        SearchResultsDisplay result = context.LinkedDocuments.Where(s => s.doc_id == doc.doc_id && s.SIMSDBFriendlyName == dbFriendlyName && s.People.SIMSDBFriendlyName == dbFriendlyName).Where(s => s.People.student_status.Contains(selectedStatus) || s.People.ApplicationStatus.Contains(selectedStatus)).Select(s => new SearchResultsDisplay(s.People, doc)).Single();

                                        //Do not add the document if it already exists in the list - prevents double counting as documents are linked multiple times if multiple words are searched across the document.
                                        if (!resultsList.Contains(result))
                                        {
                                            result.DocumentType = allDocTypes[result.DocumentType.Trim()];
                                            result.LastModifiedDate = result.LastModifiedDate == (DateTime)SqlDateTime.MinValue ? null : result.LastModifiedDate;

                                            resultsList.Add(result);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }

                        else
                        {
                            // Reached when no criterion produced a document set.
                            throw new Exception("No documents found.");
                        }
                    }
                }

                else
                {
                    throw new Exception("No search text entered or last modified date selected");
                }

                return resultsList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Performs the search for a demo version
        /// </summary>
        /// <param name="searchText">The search text to query.</param>
        /// <param name="plugin">The SIMS API.</param>
        /// <returns>The list of search results.</returns>
        public static List<SearchResultsDisplay> PerformSearchDemoMode(string searchText, GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plugin)
        {
            // Created outside the try, so rows read before a failure are still returned.
            List<SearchResultsDisplay> results = new List<SearchResultsDisplay>();

            try
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    // The text is passed as a parameter. Any % or _ inside it still act as LIKE
                    // wildcards, and either Summary or Notes may match.
                    string sql = "SELECT * FROM DemoUploads WHERE Summary LIKE '%' + @searchText + '%' OR Notes LIKE '%' + @searchText + '%'";

                    System.Data.SqlClient.SqlConnection sql_Conn = new System.Data.SqlClient.SqlConnection(connectionString);

                    using (sql_Conn)
                    {
                        // Open the connection
                        sql_Conn.Open();

                        // Create your command object
                        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, sql_Conn);
                        cmd.Parameters.AddWithValue("@searchText", searchText);

                        // Access the data using a DataReader object:
                        System.Data.SqlClient.SqlDataReader sql_Reader = cmd.ExecuteReader();

                        while (sql_Reader.Read())
                        {
                            People person = new People();

                            // A PersonID that does not parse as a long throws, which ends reading
                            // through the outer catch.
                            person.person_id = long.Parse(sql_Reader["PersonID"].ToString());

                            try
                            {
                                // If the pupil lookup fails, person_name stays unset and the row
                                // is still added.
                                var studentInfo = plugin.Instance.GetPupilInformation((int)person.person_id);

                                person.person_name = studentInfo.Surname + ", " + studentInfo.Forename;
                            }

                            catch
                            {
                            }

                            Document doc = new Document();

                            doc.doc_id = long.Parse(sql_Reader["DemoUploadID"].ToString());
                            doc.doc_note = sql_Reader["Notes"].ToString();
                            doc.doc_summary = sql_Reader["Summary"].ToString();
                            doc.DocumentType = sql_Reader["DocumentType"].ToString();
                            doc.DocumentStatus = sql_Reader["DocumentStatus"].ToString();
                            doc.AttachmentName = System.IO.Path.GetFileName(sql_Reader["FilePath"].ToString());
                            doc.doc_personType = ((PersonType)(int)sql_Reader["PersonType"]).ToString();

                            SearchResultsDisplay result = new SearchResultsDisplay(person, doc);

                            results.Add(result);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors are logged, not thrown, so callers cannot tell a failure from no matches.
                WebsiteUtils.ErrorLog("IndexingUtils.PerformSearchDemoMode : " + ex.Message);
            }

            return results;
        }

        /// <summary>
        /// Deletes any documents in the index DB with the documentIDs specified
        /// </summary>
        /// <param name="documentIDs">The document ID's to delete from the index DB</param>
        /// <param name="dbFriendlyName">The Database friendly name.</param>
        public static void DeteleDocumentsFromIndex(List<int> documentIDs, string dbFriendlyName)
        {
            try
            {
                using (IndexingClassesDataContext context = new IndexingClassesDataContext(connectionString))
                {
                    foreach (int id in documentIDs)
                    {
                        // Only documents matching both the id and the database name are removed.
                        // Ids that are not found are ignored.
                        foreach (Document doc in context.Documents.Where(d => d.doc_id == id && d.SIMSDBFriendlyName == dbFriendlyName))
                            context.Documents.DeleteOnSubmit(doc);
                    }

                    // All deletions are sent in one SubmitChanges. Any exception is swallowed, so
                    // the caller never learns of a failure.
                    context.SubmitChanges();
                }
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Indexes an uploaded document (classwork/homework)
        /// </summary>
        /// <param name="plug">The SIMS API.</param>
        /// <param name="studentID">The attached users student ID</param>
        /// <param name="personType">The person type of the user.</param>
        /// <param name="notes">The notes of the document.</param>
        /// <param name="summary">The summary of the document.</param>
        /// <param name="simsDbFriendlyName">The Database friendly name.</param>
        public static void IndexAddedDocument(GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug, int studentID, PersonType personType, string notes, string summary, string simsDbFriendlyName)
        {
            //get the user's classwork/homework and find the one uploaded & index it
            try
            {
                // Fetches all of the pupil's documents, then picks the new one by exact note and
                // summary. Every document with the same note and summary is indexed.
                List<SimsDocument> docs = plug.Instance.GetSpecificUserDocs(studentID, personType);

                foreach (var d in docs)
                {
                    //Must conduct this check as initial upload is pending when method is called.
                    //Making the student status check later causes null pointer exc
                    if (d.Note == notes && d.Summary == summary)
                    {
                        IndexingThreadClass.UpdateIndexDatabase(new List<SimsDocument> { d }, simsDbFriendlyName);
                    }
                }
            }

            catch (Exception e)
            {
                // Failures are logged only; the upload itself is not affected.
                WebsiteUtils.ErrorLog("IndexingUtils.IndexAddedDocument : " + e.Message);
            }
        }

        /// <summary>
        /// Read when the class is first used. A missing "ScanToSIMSConnectionString" entry makes
        /// the first use of the class throw TypeInitializationException.
        /// </summary>
        private static string connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
    }
}
