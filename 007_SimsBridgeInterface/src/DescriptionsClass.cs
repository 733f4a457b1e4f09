/*
 * Holds a pair of texts, a short and a full description, used as the dictionary values of the
 * house, year, registration group and tier tables.
 */
namespace SimsBridgeInterface
{
    public class DescriptionsClass
    {
        private string shortDescription;
        private string fullDescription;

        /// <summary>
        /// Both texts must be passed here; nothing checks them, so null or empty strings are stored
        /// exactly as given.
        /// </summary>
        public DescriptionsClass(string shortDescription, string fullDescription)
        {
            this.shortDescription = shortDescription;
            this.fullDescription = fullDescription;
        }

        public string ShortDescription
        {
            get
            {
                return shortDescription;
            }
            set
            {
                shortDescription = value;
            }
        }
        public string FullDescription
        {
            get
            {
                return fullDescription;
            }
            set
            {
                fullDescription = value;
            }
        }

        
    }
}
