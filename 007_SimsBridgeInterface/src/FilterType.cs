using System;
using System.Collections.Generic;

namespace SimsBridgeInterface
{
    /// <summary>
    /// The advanced filter type
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Chooses which SelectedFilter fields are read: the dates for Date and Value for the rest.
        /// </summary>
        Date,
        String,
        Boolean,
        List,
        // Names the pages and the plug-in use for the members above.
        DateTime = Date, WholeList = List, Dropdown = List
    }
}
