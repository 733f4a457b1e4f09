/*
 * Wraps one People record and one Document record as a row for a search results grid, exposing
 * their fields as string or nullable date properties. Each getter reads through to the wrapped
 * objects when it is called, so later changes to either object appear in the row.
 */
using System;
using SimsBridgeInterface;

namespace ScanToSimsServer
{
    /// <summary>
    /// Object contains the results to display in the grid.
    /// </summary>
    public class SearchResultsDisplay
    {
        private People _person;

        private Document _document;

        /// <summary>
        /// Stores both arguments unchecked; a null argument surfaces as a NullReferenceException
        /// only when a property that reads it is used.
        /// </summary>
        public SearchResultsDisplay(People person, Document document)
        {
            _person = person;
            _document = document;
        }

        public string DocumentID
        {
            get
            {
                return _document.doc_id.ToString();
            }
        }

        public string DocumentSummary
        {
            get
            {
                return _document.doc_summary;
            }
        }

        public string DocumentNote
        {
            get
            {
                return _document.doc_note;
            }
        }

        public string StudentID
        {
            get
            {
                return _person.person_id.ToString();
            }
        }

        public string StudentName
        {
            get
            {
                return _person.person_name;
            }
        }

        public string DocumentType
        {
            get
            {
                return _document.DocumentType;
            }

            // The advanced PerformSearch overload uses this to swap the trimmed type code for its
            // display name from allDocTypes, which changes the wrapped Document as well.
            set
            {
                _document.DocumentType = value;
            }
        }

        public string DocumentStatus
        {
            get
            {
                return _document.DocumentStatus;
            }
        }

        public string CreatedByID
        {
            get
            {
                return _document.CreatedByID.ToString();
            }
        }

        public DateTime? LastModifiedDate
        {
            get
            {
                return _document.LastModifiedDate;
            }

            // The advanced search writes null here when the stored date equals
            // SqlDateTime.MinValue, so the grid shows no date instead of that minimum.
            set
            {
                _document.LastModifiedDate = value;
            }
        }

        public string AttachmentName
        {
            get
            {
                return _document.AttachmentName;
            }
        }

        public string ApplicationID
        {
            get
            {
                return _person.ApplicationID.ToString();
            }
        }

        public string DocumentPersonType
        {
            get
            {
                return _document.doc_personType;
            }
        }
    }
}
