/*
 * Maps the search index tables to LINQ to SQL entity classes. Word, People and Document rows are
 * the parents, LinkedWord rows join words to documents, and LinkedDocument rows join people to
 * documents. People, Document and both link tables carry SIMSDBFriendlyName in their primary keys,
 * so rows from different SIMS databases that share an id stay apart. The link classes hold
 * EntityRef fields for their parent rows. IndexingThreadClass points those references at new or
 * existing parent objects before calling InsertOnSubmit, so the parents and the links are written
 * in the same SubmitChanges.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Diagnostics;
using System.Data.Linq.SqlClient;

namespace FileProcessService.AppCode
{
    #region Linq Additions

    [Table(Name = "Words")]
    [DebuggerDisplay("{word_text}")]
    public partial class Word
    {
        /// <summary>
        /// word_text alone is the primary key, so each distinct word is stored once for every
        /// document and every SIMS database. IndexingThreadClass lowercases words in
        /// SentenceToSearchWords and trims them before looking them up here.
        /// </summary>
        [Column(Storage = "_word_text", DbType = "NVarChar(60) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public string word_text
        {
            get;set;
        }

        /// <summary>
        /// Parent side of Word_LinkedWord: the link rows whose word_text equals this row's
        /// word_text.
        /// </summary>
        [Association(Name = "Word_LinkedWord", Storage = "_LinkedWords", OtherKey = "word_text")]
        public EntitySet<LinkedWord> link
        {
            get;set;
        }
    }

    [Table(Name = "People")]
    [DebuggerDisplay("{person_name}")]
    public partial class People
    {
        /// <summary>
        /// person_id is only half of the key. Together with SIMSDBFriendlyName below it identifies
        /// a person, so the same id coming from two SIMS databases gives two rows.
        /// </summary>
        [Column(Storage = "_person_id", DbType = "Int NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public int person_id
        {
            get;set;
        }

        [Column(Storage = "_person_name", DbType = "NVarChar(60)")]
        public string person_name { get; set; }

        /// <summary>
        /// Copied from the person's Status. For a row that already exists, UpdatePersonTable
        /// overwrites it only with a non-empty value.
        /// </summary>
        [Column(Storage = "_student_status", DbType = "NVarChar(40)")]
        public string student_status
        {
            get;set;
        }

        [Column(Storage = "_SIMSDBFriendlyName", DbType = "NVarChar(128) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public string SIMSDBFriendlyName
        {
            get;set;
        }

        /// <summary>
        /// Nullable. For a row that already exists, UpdatePersonTable replaces it only when the
        /// incoming ApplicationID is greater than zero.
        /// </summary>
        [Column(Storage = "_ApplicationID", DbType = "Int")]
        public int? ApplicationID
        {
            get;set;
        }

        [Column(Storage = "_ApplicationStatus", DbType = "NVarChar(40)")]
        public string ApplicationStatus
        {
            get;set;
        }

        /// <summary>
        /// Joins this person to LinkedDocument rows on both person_id and SIMSDBFriendlyName.
        /// </summary>
        [Association(Name = "People_LinkedWord", Storage = "_LinkedWords", OtherKey = "person_id,SIMSDBFriendlyName")]
        public EntitySet<LinkedDocument> link
        {
            get;set;
        }
    }

    [Table(Name = "Documents")]
    [DebuggerDisplay("{doc_note}")]
    public partial class Document
    {
        /// <summary>
        /// Together with SIMSDBFriendlyName this forms the key that UpdateDocumentTable looks up
        /// first. A document already indexed for a database is reused rather than inserted again.
        /// </summary>
        [Column(Storage = "_doc_id", DbType = "NVarChar(40) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public int doc_id
        {
            get;set;
        }

        /// <summary>
        /// doc_note and doc_summary are the text that UpdateWordsTable splits into index words, and
        /// only when the document row is first inserted.
        /// </summary>
        [Column(Storage = "_doc_note", DbType = "NVarChar(MAX)")]
        public string doc_note
        {
            get;set;
        }

        [Column(Storage = "_doc_summary", DbType = "NVarChar(MAX)")]
        public string doc_summary
        {
            get;set;
        }

        [Column(Storage = "_doc_personType", DbType = "NVarChar(40)")]
        public string doc_personType
        {
            get;set;
        }

        [Column(Storage = "_DocumentType", DbType = "NVarChar(60)")]
        public string DocumentType
        {
            get;set;
        }

        [Column(Storage = "_DocumentStatus", DbType = "NVarChar(60)")]
        public string DocumentStatus
        {
            get;set;
        }

        [Column(Storage = "_CreatedById", DbType = "Int")]
        public int? CreatedByID
        {
            get;set;
        }

        /// <summary>
        /// UpdateIndexDatabase raises any date earlier than SqlDateTime.MinValue to that minimum
        /// before the date is copied here.
        /// </summary>
        [Column(Storage = "_LastModifiedDate", DbType = "Date")]
        public DateTime? LastModifiedDate
        {
            get;set;
        }

        [Column(Storage = "_AttachmentName", DbType = "NVarChar(128)")]
        public string AttachmentName
        {
            get;set;
        }
        [Column(Storage = "_SIMSDBFriendlyName", DbType = "NVarChar(128) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public string SIMSDBFriendlyName
        {
            get;set;
        }

        /// <summary>
        /// Joins this document to LinkedDocument rows on both doc_id and SIMSDBFriendlyName.
        /// </summary>
        [Association(Name = "Document_LinkedWord", Storage = "_LinkedWords", OtherKey = "doc_id,SIMSDBFriendlyName")]
        public EntitySet<LinkedDocument> link
        {
            get;set;
        }
    }   


    //we need to have a concrete class for the many to many relationship in db (LinkedWords)
    [Table(Name = "LinkedWords")]
    [DebuggerDisplay("{doc_note}")]
    public partial class LinkedWord
    {
        // Private fields holding the relationships.
        internal EntityRef<Document> _doc;
        /// <summary>
        /// _doc and _word are the Storage targets named by the Document and Word associations
        /// below, and those properties read and write through their Entity.
        /// </summary>
        internal EntityRef<Word> _word;

        [Column(Storage = "_word_text", DbType = "NVarChar(60)")]
        public string word_text { get; set; }

        /// <summary>
        /// The key is doc_id, link_id and SIMSDBFriendlyName. word_text is not part of it, so each
        /// row gets its own identity from the generated link_id.
        /// </summary>
        [Column(Storage = "_doc_id", DbType = "NVarChar(40) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public int doc_id { get; set; }

        /// <summary>
        /// IsDbGenerated means the database assigns this value on insert, and the shown code never
        /// sets it.
        /// </summary>
        [Column(Storage = "_LinkID", DbType = "Int NOT NULL", IsPrimaryKey = true, IsDbGenerated = true, CanBeNull = false)]
        public int link_id { get; set; }

        [Column(Storage = "_SIMSDBFriendlyName", DbType = "NVarChar(128) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public string SIMSDBFriendlyName
        {
            get;
            set;
        }

        /// <summary>
        /// Both references start empty. UpdateWordsTable sets Document and Word before it queues
        /// the row.
        /// </summary>
        public LinkedWord()
        {
            _doc = default(EntityRef<Document>);
            _word = default(EntityRef<Word>);
        }

        [Association(Name = "Document_LinkedWord", Storage = "_doc", ThisKey = "doc_id,SIMSDBFriendlyName", OtherKey = "doc_id,SIMSDBFriendlyName", IsForeignKey = true)]
        public Document Document
        {
            get { return this._doc.Entity; }
            // Writes only when the new object differs from the current one, and null clears the
            // reference. The setter does not touch SIMSDBFriendlyName, so UpdateWordsTable sets
            // that property separately.
            set
            {
                if ((this._doc.Entity != value))
                {
                    if ((value != null))
                    {
                        this._doc.Entity = (Document)value;
                    }
                    else
                    {
                        this._doc.Entity = default(Document);
                    }
                }
            }
        }

        [Association(Name = "Word_LinkedWord", Storage = "_word", ThisKey = "word_text", OtherKey = "word_text", IsForeignKey = true)]
        public Word Word
        {
            get { return this._word.Entity; }
            // Same pattern as Document. UpdateWordsTable assigns either a Word created in the same
            // pass or the row it found in the database.
            set
            {
                if ((this._word.Entity != value))
                {
                    if ((value != null))
                    {
                        this._word.Entity = value;
                    }
                    else
                    {
                        this._word.Entity = default(Word);
                    }
                }
            }
        }

    }

    // helper class to manage relationships between the People table and Document table via the link
    [Table(Name = "LinkedDocuments")]
    [DebuggerDisplay("{doc_note}")]
    public partial class LinkedDocument
    {
        // Private fields holding the relationships.
        internal EntityRef<Document> _doc;
        internal EntityRef<People> _people;

        /// <summary>
        /// Both references start empty. UpdateDocumentTable and UpdatePersonTable fill them before
        /// UpdateIndexDatabase inserts the row.
        /// </summary>
        public LinkedDocument()
        {
            _doc = default(EntityRef<Document>);
            _people = default(EntityRef<People>);
        }

        /// <summary>
        /// person_id, doc_id, the generated link_id and SIMSDBFriendlyName together make up this
        /// row's key.
        /// </summary>
        [Column(Storage = "_person_id", DbType = "Int NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public int person_id { get; set; }

        [Column(Storage = "_doc_id", DbType = "NVarChar(40) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public int doc_id { get; set; }


        [Column(Storage = "_LinkID", DbType = "Int NOT NULL", IsPrimaryKey = true, IsDbGenerated = true, CanBeNull = false)]
        public int link_id { get; set; }

        [Column(Storage = "_SIMSDBFriendlyName", DbType = "NVarChar(128) NOT NULL", IsPrimaryKey = true, CanBeNull = false)]
        public string SIMSDBFriendlyName
        {
            get;
            set;
        }

        [Association(Name = "Document_LinkedWord", Storage = "_doc", ThisKey = "doc_id,SIMSDBFriendlyName", OtherKey = "doc_id,SIMSDBFriendlyName", IsForeignKey = true)]
        public Document Document
        {
            get { return this._doc.Entity; }
            // Only the entity reference is written here. UpdateDocumentTable assigns
            // SIMSDBFriendlyName next to this call.
            set
            {
                if ((this._doc.Entity != value))
                {
                    if ((value != null))
                    {
                        this._doc.Entity = (Document)value;
                    }
                    else
                    {
                        this._doc.Entity = default(Document);
                    }
                }
            }
        }


        [Association(Name = "People_LinkedWord", Storage = "_people", ThisKey = "person_id,SIMSDBFriendlyName", OtherKey = "person_id,SIMSDBFriendlyName", IsForeignKey = true)]
        public People People
        {
            get { return this._people.Entity; }
            // UpdatePersonTable assigns either a People object created in the same pass or the row
            // it found for this id and database.
            set
            {
                if ((this._people.Entity != value))
                {
                    if ((value != null))
                    {
                        this._people.Entity = value;
                    }
                    else
                    {
                        this._people.Entity = default(People);
                    }
                }
            }
        }
    }
    
    #endregion
}
