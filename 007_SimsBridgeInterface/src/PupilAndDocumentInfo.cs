/*
 * Pairs one pupil's details with that pupil's documents; both fields start non-null but callers
 * may reassign them.
 */
using System.Collections.Generic;

namespace SimsBridgeInterface
{
    public class PupilAndDocumentInfo
    {
        public PupilInformation pupilInfo;
        public List<SimsDocument> documentList;

        public PupilAndDocumentInfo()
        {
            pupilInfo = new PupilInformation();
            documentList = new List<SimsDocument>();
        }
    }
}
