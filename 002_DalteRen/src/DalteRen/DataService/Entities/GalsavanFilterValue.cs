/*
 * Models one filter value as a name with an integer count, plus a collection type; GalsavanFilter
 * holds these in its Values collection. Setters go through the base class Set helper.
 */
using System.Collections.Generic;
using System.Diagnostics;
using GalsavanFramework;
using GalsavanFramework.Text;
using ValbeRia.Entities;

namespace DalteRen.DataService.Entities
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class GalsavanFilterValue : Entity
    {
        private string _Name;
        /// <summary>
        /// Non-nullable int, so a value whose count was never set reads as 0, the same as a real
        /// count of zero.
        /// </summary>
        private int _Count;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // The summary shows the quoted name followed by the count.
                return CSharp.DebuggerDisplay<GalsavanFilterValue>(
                    "Name = {0}, Count = {1}",
                    Name.ToQuoted(), Count);
            }
        }


        public string Name
        {
            get { return _Name; }
            set { Set(ref _Name, value, nameof(Name)); }
        }

        public int Count
        {
            get { return _Count; }
            set { Set(ref _Count, value, nameof(Count)); }
        }
    }


    public sealed class GalsavanFilterValueCollection : DataServiceEntityCollection<GalsavanFilterValue>
    {
        public GalsavanFilterValueCollection()
        {
        }

        public GalsavanFilterValueCollection(IEnumerable<GalsavanFilterValue> filterValues)
            : base(filterValues)
        {
        }

        /// <summary>
        /// Forwards filterValues and totalCount to the base constructor unchanged.
        /// </summary>
        public GalsavanFilterValueCollection(IEnumerable<GalsavanFilterValue> filterValues, int totalCount)
            : base(filterValues, totalCount)
        {
        }
    }
}
