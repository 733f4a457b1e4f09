using System;

namespace SimsBridgeInterface
{
    /// <summary>
    /// One document stored against a person, with its metadata.
    /// </summary>
    public class SimsDocument
    {
        /// <summary>
        /// The student person information that has been contacted
        /// </summary>
        public PersonBase Person { get; set; }
        /// <summary>
        /// The notes associated with the document
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// The summary for the document
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// The ID of the document (unique but only within the whole school)
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The document category e.g. Assessment, Character etc.
        /// </summary>
        public string DocumentType { get; set; }
        /// <summary>
        /// Is the document status
        /// </summary>
        public string DocumentStatus { get; set; }
        /// <summary>
        /// Is the User ID of the person that created the document
        /// </summary>
        public int CreatedByID { get; set; }
        /// <summary>
        /// Is the attachment name which is distinct from the source file name
        /// </summary>
        public string AttachmentName { get; set; }
        /// <summary>
        /// Set by import and export calls to report whether this document succeeded.
        /// </summary>
        public bool ImportExportResult { get; set; }
        public DateTime LastModificationDate { get; set; }
    }

    /// <summary>
    /// Basic person information
    /// </summary>
    public class PersonBase
    {
        /// <summary>
        /// The SIMS ID of the person (unique)
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The Name of the person
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The status of the person e.g. current
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// The type of person this is, so that it can be correctly imported
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// The person's application ID
        /// </summary>
        public int ApplicationID { get; set; }

        /// <summary>
        /// The person's application status
        /// </summary>
        public string ApplicationStatus { get; set; }

    }
}
