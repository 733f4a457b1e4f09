using System.Collections.Generic;

namespace SimsBridgeInterface
{
    /// <summary>
    /// Describes one filter a caller may offer; the dictionaries start empty and are filled by
    /// whoever builds the filter.
    /// </summary>
    public class AdvancedFilter
    {
        /// <summary>
        /// The type of filter that this object represents
        /// </summary>
        public FilterType FilterType { get; set; }
        /// <summary>
        /// Possible filter values for the filter
        /// </summary>
        public SortedDictionary<string, string> PossibleValues { get; set; }
        /// <summary>
        /// Description for the filter
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Possible comparison options for the filter where the filter type is of Date type
        /// </summary>
        public SortedDictionary<string, string> ComparisonOptions { get; set; }
        /// <summary>
        /// Should we show the comparison option of "Current". This is for pastoral filters only
        /// </summary>
        public bool ShowComparisonCurrent { get; set; }

        /// <summary>
        /// Create an advanced filter
        /// </summary>
        public AdvancedFilter(string Description, FilterType FilterType, bool ShowComparsionCurrent=false)
        {
            // Both dictionaries are created here so callers can add entries without a null check;
            // SortedDictionary keeps keys in ordinal-free default string order for display.
            PossibleValues = new SortedDictionary<string, string>();
            ComparisonOptions = new SortedDictionary<string, string>();
            this.FilterType = FilterType;
            this.Description = Description;
            // Defaults to false, so the "Current" comparison is offered only when a caller asks
            // for it.
            this.ShowComparisonCurrent = ShowComparsionCurrent;
        }
    }
}
