/*
 * Holds one scanning batch's settings as public fields that any caller can read or overwrite;
 * either constructor creates it, and no value is validated.
 */
using System.Web;

namespace ScanToSimsServer
{
    /// <summary>
    /// A basic container for a scanning batch.
    /// </summary>
    public class Batch
    {
        /// <summary>
        /// Leaves every field at its default: null strings, false flags and a Mode of 0.
        /// </summary>
        public Batch()
        {
        }

        public Batch(string batchID, string summary, bool doubleSided, bool multipleDocsPerPerson, bool sameDocumentToAll, int mode, string notes)
        {
            BatchID = batchID;
            Summary = summary;
            DoubleSided = doubleSided;
            MultipleDocsPerPerson = multipleDocsPerPerson;
            SameDocumentToAll = sameDocumentToAll;
            Mode = mode;
            Notes = notes;
        }

        public string BatchID;
        public string Summary;
        public bool DoubleSided;
        public bool MultipleDocsPerPerson;
        public bool SameDocumentToAll;
        public int Mode;
        public string Notes;
    }
}
