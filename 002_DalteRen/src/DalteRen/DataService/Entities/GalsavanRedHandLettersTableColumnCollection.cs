using System.Collections.Generic;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities;
   /// <summary>
    /// Represents a collection of <see cref="GalsavanRedHandLettersTableColumn"/>.
    /// </summary>
    public class GalsavanRedHandLettersTableColumnCollection : EntityCollection<GalsavanRedHandLettersTableColumn>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="GalsavanRedHandLettersTableColumnCollection"/> class.
        /// </summary>
        public GalsavanRedHandLettersTableColumnCollection()
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="GalsavanRedHandLettersTableColumnCollection"/> class.
        /// </summary>
        /// <param name="columns">
        /// A sequence of columns to populate the collection with.
        /// </param>
        public GalsavanRedHandLettersTableColumnCollection(IEnumerable<GalsavanRedHandLettersTableColumn> columns)
            : base(columns)
        { }
    }
