namespace SimsBridgeInterface
{
    /// <summary>
    /// The status of the document that is being imported
    /// </summary>
    public enum DocumentStatus
    {
        /// <summary>
        /// The document is public
        /// </summary>
        Public = 0,
        /// <summary>
        /// The document is private
        /// </summary>
        Private = 1,
        /// <summary>
        /// The document is confidential
        /// </summary>
        Confidential = 2
    }
}
