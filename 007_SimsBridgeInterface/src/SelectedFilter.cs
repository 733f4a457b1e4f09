using System;

namespace SimsBridgeInterface
{
    /// <summary>
    /// One filter choice made by the user, passed to GetFilteredStudentList.
    /// </summary>
    public class SelectedFilter
    {
        /// <summary>
        /// Type of filter
        /// </summary>
        public FilterType FilterType { get; set; }
        /// <summary>
        /// Name of filter
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// For text, date and list types
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Only used if the type is a date
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Only used if the type is a date
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// For date types
        /// </summary>
        public FilterComparison Comparison { get; set; }

        /// <summary>
        /// The dates start at the widest possible range, so an unset bound never excludes anything.
        /// </summary>
        public SelectedFilter()
        {
            // MinValue as the start means "no lower limit" until a caller sets one.
            StartDate = DateTime.MinValue;
            // MaxValue as the end means "no upper limit" until a caller sets one.
            EndDate = DateTime.MaxValue;
        }
    }
}
