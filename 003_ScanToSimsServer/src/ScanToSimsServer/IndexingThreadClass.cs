/*
 * Copies documents fetched from a SIMS database into a local LINQ to SQL index database, keyed by
 * document ID together with a friendly database name. UpdateIndexDatabase opens the context into
 * the static db field and, for each document not yet linked under that name, fills one new
 * LinkedDocument through UpdateDocumentTable and UpdatePersonTable, then inserts and submits it.
 * UpdateDocumentTable calls UpdateWordsTable for new documents, which splits note and summary text
 * with SentenceToSearchWords. The helpers read db and so work only while UpdateIndexDatabase has
 * it open. Their exceptions are wrapped and rethrown, then logged by UpdateIndexDatabase, which
 * ends the loop; documents already submitted stay saved.
 */
using SimsBridgeInterface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;
using System.Security.Permissions;

namespace ScanToSimsServer
{
    class IndexingThreadClass
    {
        private bool isQuickIndex;
        private static string connectionString;
        /// <summary>
        /// Shared by every helper; set and disposed by the using block in UpdateIndexDatabase, so
        /// it is disposed outside that call.
        /// </summary>
        private static IndexingClassesDataContext db;
        public static bool IsUpdating { get; set; }

        public IndexingThreadClass(bool IsQuickIndex)
        {
            isQuickIndex = IsQuickIndex;
        }

        public static void UpdateIndexDatabase(List<SimsDocument> results, string dbFriendlyName)
        {
            try
            {
                // The connection string is read from configuration on each call; if no entry with
                // this name exists, the indexer returns null and the resulting exception is caught
                // and logged below.
                connectionString = ConfigurationManager.ConnectionStrings["ScanToSIMSConnectionString"].ConnectionString;
                using (db = new IndexingClassesDataContext(connectionString))
                {
                    foreach (SimsDocument doc in results)
                    {
                        // The link table is the marker of work already done: a document whose ID
                        // and database name already have a link row is skipped entirely, so its
                        // person and words are not touched again.
                        if (!db.LinkedDocuments.Any(doc1 => doc1.doc_id == doc.ID && doc1.SIMSDBFriendlyName == dbFriendlyName))
                        {
                            LinkedDocument tempLink = new LinkedDocument();

                            // Order matters only in that each helper fills a different part of
                            // tempLink: the document (and database name) first, then the person
                            // taken from the same document.
                            UpdateDocumentTable(doc, tempLink, dbFriendlyName);
                            UpdatePersonTable(doc.Person, tempLink, dbFriendlyName);

                            db.LinkedDocuments.InsertOnSubmit(tempLink);
                            // Submitting per document writes the link together with the document,
                            // person and word rows queued by the helpers, so a later failure
                            // leaves earlier documents saved.
                            db.SubmitChanges();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Helper failures arrive wrapped with a table-specific message, so the inner
                // exception, logged in full here, carries the original error.
                if (ex.InnerException == null)
                {
                    WebsiteUtils.ErrorLog("UpdateIndexDatabase: " + ex.Message);
                }
                else
                {
                    WebsiteUtils.ErrorLog("UpdateIndexDatabase: " + ex.Message + Environment.NewLine + ex.InnerException.ToString());
                }
            }
        }

        /// <summary>
        /// Links a new document to each distinct word of its note and summary, adding any word not
        /// yet stored in the Words table.
        /// </summary>
        private static void UpdateWordsTable(Document document, string note, string summary, string dbFriendlyName)
        {
            try
            {
                string[] words = SentenceToSearchWords(note + " " + summary);
                foreach (string word1 in words)
                {
                    string word = word1.Trim();
                    if (!string.IsNullOrEmpty(word))
                    {
                        LinkedWord linkWord = null;

                        // Check for duplicates in LinkedWords
                        if (!db.LinkedWords.Any(link => link.Document == document && link.SIMSDBFriendlyName == dbFriendlyName))
                        {
                            linkWord = new LinkedWord();
                            linkWord.Document = document;
                            linkWord.SIMSDBFriendlyName = dbFriendlyName;
                        }

                        // Words are stored once by text alone, with no database name, so the same
                        // Word row serves documents from every database.
                        Word wordExist = db.Words.FirstOrDefault(w => w.word_text == word);

                        if (wordExist == null)
                        {
                          
                                Word newWord = new Word() { word_text = word };
                                db.Words.InsertOnSubmit(newWord);
                                if (linkWord != null)
                                {
                                    linkWord.Word = newWord;
                                    db.LinkedWords.InsertOnSubmit(linkWord);
                                }
                            
                        }
                        else
                        {
                            // The word already exists, but add to LinkedWord if provided
                            if (linkWord != null)
                            {
                                linkWord.Word = wordExist;
                                db.LinkedWords.InsertOnSubmit(linkWord);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error Updating Words Table", ex);
            }
        }



        /// <summary>
        /// Attaches the person for the link, creating a row when none exists for this person ID and
        /// database name. For an existing row, status, application ID and application status are
        /// overwritten only by non-empty values (ID greater than zero), so blank data from SIMS
        /// never clears stored values; the name is never updated.
        /// </summary>
        private static void UpdatePersonTable(PersonBase person, LinkedDocument link, string dbFriendlyName)
        {
            try
            {
                People p = db.Peoples.FirstOrDefault(s => s.person_id == person.ID && s.SIMSDBFriendlyName == dbFriendlyName);
                if (p == null)
                {

                    People newPerson = new People()
                    {
                        person_id = person.ID,
                        person_name = person.Name,
                        student_status = person.Status,
                        ApplicationID = person.ApplicationID,
                        ApplicationStatus = person.ApplicationStatus, 
                        SIMSDBFriendlyName = dbFriendlyName
                    };

                    link.People = newPerson;                   
                    db.Peoples.InsertOnSubmit(newPerson);
                }
                else
                {
                    if (link != null)
                    {
                        // Person already exists, but check for updates
                        link.People = p;
                        // Changes to the tracked existing row are saved by the SubmitChanges call
                        // in UpdateIndexDatabase.
                        if (!string.IsNullOrEmpty(person.Status))
                        {
                            link.People.student_status = person.Status;
                        }

                        if (person.ApplicationID > 0)
                        {
                            link.People.ApplicationID = person.ApplicationID;
                        }

                        if (!string.IsNullOrEmpty(person.ApplicationStatus))
                        {
                            link.People.ApplicationStatus = person.ApplicationStatus;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error updating People Table", ex);
            }

        }

        /// <summary>
        /// Sets the link's document, inserting a new Document row when none matches the ID and
        /// database name. Only a newly inserted document gets its words indexed; an existing one is
        /// reused as stored, with none of its fields refreshed.
        /// </summary>
        private static void UpdateDocumentTable(SimsDocument doc, LinkedDocument link, string dbFriendlyName)
        {
            try
            {
                Document existingDoc = db.Documents.FirstOrDefault(d => d.doc_id == doc.ID && d.SIMSDBFriendlyName == dbFriendlyName);
                if (existingDoc == null)
                {                   
                    Document newDoc = new Document()
                    {
                        doc_id = doc.ID,
                        doc_note = doc.Note,
                        doc_summary = doc.Summary,
                        doc_personType = doc.Person.Type,
                        DocumentType = doc.DocumentType,
                        DocumentStatus = doc.DocumentStatus,
                        CreatedByID = doc.CreatedByID,
                        LastModifiedDate = doc.LastModificationDate,
                        AttachmentName = doc.AttachmentName,
                        SIMSDBFriendlyName = dbFriendlyName
                    };
                    link.Document = newDoc;
                    // The database name is set on the link here, and also when an existing document
                    // is reused.
                    link.SIMSDBFriendlyName = dbFriendlyName;

                    db.Documents.InsertOnSubmit(newDoc);
                    UpdateWordsTable(newDoc, doc.Note, doc.Summary, dbFriendlyName);
                }
                else
                {
                    if (link != null)
                    {
                        // The stored row is linked as is; newer note, summary or status values in
                        // doc are not copied onto it.
                        link.Document = existingDoc;  // Document already exists, but link with the links table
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
        /// Slashes, hyphens and backslashes become spaces, so "A-B" gives two words. Other
        /// punctuation is dropped without a space, so "it's" becomes "its". Splitting on single
        /// whitespace characters leaves empty entries where they are doubled, and the caller skips these.
        /// </summary>
        private static string[] SentenceToSearchWords(string sentence)
        {
            try
            {
                //Remove Punctuation from sentences
                sentence = sentence.Replace('/', ' ');
                sentence = sentence.Replace('-', ' ');
                sentence = sentence.Replace('\\', ' ');
                sentence.ToCharArray();

                // For example "Report-card: it's fine" first becomes "Report card: it's fine",
                // then "Report card its fine".
                string cleanSentence = new string(sentence.Where(c => !char.IsPunctuation(c)).ToArray());

                // A null separator array splits on any whitespace character; lower-casing before
                // Distinct means "Fine" and "fine" count once, giving here "report", "card",
                // "its", "fine".
                string[] words = cleanSentence.ToLower().Split((char[])null).Distinct().ToArray();

                return words;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
