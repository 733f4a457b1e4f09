namespace SimsBridgeInterface
{
    /// <summary>
    /// The advanced filter comparison object
    /// </summary>
    public enum FilterComparison
    {
        /// <summary>
        /// Equals and NotEquals apply to every filter type; Before, After and Between use the date
        /// fields of SelectedFilter.
        /// </summary>
        Equals,
        NotEquals,
        Before,
        After,
        Between,
        /// <summary>
        /// Offered only when AdvancedFilter.ShowComparisonCurrent is true.
        /// </summary>
        Current,
        // Names the pages and the plug-in use for the members above.
        EqualTo = Equals, IS = Equals, NotEqualTo = NotEquals, IS_NOT = NotEquals,
        GreaterThan = After, GreaterThen = After, AfterDate = After,
        LessThan = Before, LessThen = Before, BeforeDate = Before, BetweenDate = Between
    }
}
