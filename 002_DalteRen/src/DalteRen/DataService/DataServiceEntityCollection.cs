/*
 * Abstract base for typed entity collections that carry a TotalCount alongside their items. The
 * items go to the EntityCollection base. TotalCount stays 0 unless the two-argument constructor or
 * the public setter supplies it, and nothing checks it against Count.
 */
using System.Collections.Generic;
using System.Diagnostics;

using GalsavanFramework;
using ValbeRia.Entities;

namespace DalteRen.DataService
{
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public abstract class DataServiceEntityCollection<T> : EntityCollection<T>
        where T : Entity
    {
        #region Private Properties
        //------------------------------
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return CSharp.DebuggerDisplay(GetType(), "Count = {0}, TotalCount = {1}", Count, TotalCount); }
        }
        #endregion

        #region Public Properties
        //--------------------------------------------------
        public int TotalCount
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        //--------------------------------------------------
        public DataServiceEntityCollection()
        {
        }

        public DataServiceEntityCollection(IEnumerable<T> entities)
            : base(entities)
        {
        }

        public DataServiceEntityCollection(IEnumerable<T> entities, int totalCount)
            : this(entities)
        {
            // Runs after base(entities) has filled the items, so both values are set when
            // construction ends.
            TotalCount = totalCount;
        }
        #endregion
    }
}
